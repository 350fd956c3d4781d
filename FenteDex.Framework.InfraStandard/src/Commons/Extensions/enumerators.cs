using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static class enumerators
    {
        private static T GetAttribute<T>(Enum value) where T : Attribute
        {
            var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            return member?.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Description attribute first, then Display name, then the Enums display text; with none,
        /// the member name (values with no member, such as undefined numbers, give ToString).
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            return GetAttribute<DescriptionAttribute>(value)?.Description
                ?? GetAttribute<DisplayAttribute>(value)?.Name
                ?? GetAttribute<EnumsAttribute>(value)?.display
                ?? value.ToString();
        }

        public static string GetDescription(this Enum value) => GetEnumDescription(value);

        /// <summary>The display text of the member's DLLVersionAtt (SAT manufacturers).</summary>
        public static string GetDisplay_DllVersionAtt(this Enum value) => GetAttribute<DLLVersionAtt>(value)?.Display;

        /// <summary>
        /// The display text of PosAtt or Enums, else the description.
        /// </summary>
        public static string GetAtt_Display(this Enum value)
        {
            return GetAttribute<PosAtt>(value)?.Display
                ?? GetAttribute<EnumsAttribute>(value)?.display
                ?? GetEnumDescription(value);
        }

        /// <summary>
        /// Bytes of the logo named by the member's Enums caminhoImagem, read from this assembly's
        /// embedded resources; null when the member has no image or the resource is not shipped.
        /// </summary>
        public static byte[] GetImage(this Enum value)
        {
            var name = GetAttribute<EnumsAttribute>(value)?.caminhoImagem;
            if (string.IsNullOrEmpty(name))
                return null;

            using (var stream = typeof(enumerators).Assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                    return null;
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Keys are the enum values cast to int, values their descriptions.
        /// </summary>
        public static IDictionary<int, string> ValuesToDictionary(this Type t)
        {
            if (!t.IsEnum)
                throw new ArgumentException("Type argument T is not an enum: " + t.Name);

            return Enum.GetValues(t).Cast<Enum>()
                .GroupBy(v => Convert.ToInt32(v))
                .ToDictionary(g => g.Key, g => g.First().GetEnumDescription());
        }

        /// <summary>
        /// The member whose description (or name) is the given text, ignoring case.
        /// </summary>
        public static T GetValueFromDescription<T>(this string description) where T : struct
        {
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(value.GetEnumDescription(), description, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(value.ToString(), description, StringComparison.OrdinalIgnoreCase))
                    return (T)(object)value;
            }
            throw new ArgumentException($"Não encontrado: {description}", nameof(description));
        }

        /// <summary>
        /// True only for a Nullable&lt;T&gt; property (int?, DateTime?...), not for other generics.
        /// </summary>
        public static bool IsNullableProperty(this PropertyInfo property)
        {
            return Nullable.GetUnderlyingType(property.PropertyType) != null;
        }
    }
}
