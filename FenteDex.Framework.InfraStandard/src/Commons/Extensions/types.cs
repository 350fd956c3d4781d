/*
 * Reflection helpers that read attributes and generic shape from a Type. The public methods return
 * one field of a WebServiceAtt or of the first WalletAttribute found. When the attribute is absent
 * they fall back to the type name, None or an empty string. The internal helpers detect Nullable<>
 * and ICollection<> types, unwrap nullables to build display names, and choose an XML root element
 * name.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions;

public static class types
    {
        /// <summary>
        /// Método de extensão para recuperar o nome do WebServiceAtr
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetAtt_WebService(this System.Type type)
        {
            var att = (WebServiceAtt)System.Attribute.GetCustomAttribute(type, typeof(WebServiceAtt));

            if (att == null)
                return type.Name;
            else
                return att.WebService;
        }

        public static enum_DW_Services GetAtr_Service(this Type value)
        {
            // Passing true also searches base classes. If several WalletAttribute instances apply,
            // FirstOrDefault takes whichever comes first, and that order is not guaranteed.
            var att = value.GetCustomAttributes(typeof(WalletAttribute), true).FirstOrDefault() as WalletAttribute;

            return att != null ? att.servico : enum_DW_Services.None;
        }

        public static enum_Verbs GetAtr_Verb(this Type value)
        {
            var att = value.GetCustomAttributes(typeof(WalletAttribute), true).FirstOrDefault() as WalletAttribute;
            return att != null ? att.verb : enum_Verbs.None;
        }

        public static string GetAtr_Scope(this Type value)
        {
            var att = value.GetCustomAttributes(typeof(WalletAttribute), true).FirstOrDefault() as WalletAttribute;
            // A missing attribute yields string.Empty, not null.
            return att != null ? att.scope : string.Empty;
        }

        public static string GetAtr_Parameters(this Type value)
        {
            var att = value.GetCustomAttributes(typeof(WalletAttribute), true).FirstOrDefault() as WalletAttribute;
            return att != null ? att.prametersUrl : string.Empty;
        }

        /// <summary>
        /// Matches only types built from ICollection&lt;&gt; itself. For example,
        /// ICollection&lt;int&gt; gives true, but List&lt;int&gt; gives false because its generic
        /// definition is List&lt;&gt;.
        /// </summary>
        internal static bool IsCollectionType(this Type type)
        {
            return type.IsGenericType &&
                type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.ICollection<>);
        }

        internal static bool IsNullableType(this Type type)
        {
            return type.IsGenericType &&
                type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        internal static Type GetNonNullableType(this Type type)
        {
            // Example: int? (Nullable<int>) returns int, while int or string comes back unchanged.
            if (IsNullableType(type))
                return type.GetGenericArguments()[0];
            return type;
        }

        internal static string GetTypeName(this Type type)
        {
            Type nonNullableType = GetNonNullableType(type);
            string name = nonNullableType.Name;

            // Trace: for int?, the unwrapped type Int32 differs from type, so the result is
            // "Int32?". For plain int the result is "Int32".
            if (type != nonNullableType)
                name += "?";

            return name;
        }

        internal static string ToNameRootClass(this Type serializedObjectType)
        {
            var attribute = System.Attribute.GetCustomAttribute(serializedObjectType, typeof(XmlRootAttribute)) as XmlRootAttribute;
            if (attribute == null)
            {
                return serializedObjectType.Name;
            }

            // An [XmlRoot] with no element name falls through to the type name, the same as having
            // no attribute.
            if (!string.IsNullOrEmpty(attribute.ElementName))
            {
                return attribute.ElementName;
            }

            return serializedObjectType.Name;
        }
    }
