/*
 * Maps enum values to display text, taking a Description attribute first, then a Display
 * attribute's Name, then the value's own name; ValuesToDictionary applies that to every value of
 * an enum type, keyed by the numeric value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;


namespace FenteDex.Framework.Infra.Extensions
{
  public static class EnumExtensions
  {
    public static IDictionary<int, System.String> ValuesToDictionary(this Type t)
    {
      if (!t.IsEnum)
      {
        throw new ArgumentException("Type argument T is not an enum: " + t.Name);
      }

      return Enum.GetValues(t)
              .Cast<object>()
              .ToDictionary(v => (int)v, v => GetEnumDescription((Enum)Enum.ToObject(t, v)));
    }

    public static String GetStringValue(this Enum enumerationValue) => GetEnumDescription(enumerationValue);

    public static String GetEnumDescription(this Enum enumerationValue)
    {
      System.Type type = enumerationValue.GetType();

      if (!type.IsEnum)
      {
        throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
      }

      MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());

      // No member matches a value that is not a single named one, such as a cast of 99, so its
      // ToString text is returned.
      if (memberInfo.Length == 0)
      {
        return enumerationValue.ToString();
      }

      object[] attrs1 = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
      object[] attrs2 = memberInfo[0].GetCustomAttributes(typeof(DisplayAttribute), false);

      if (attrs1.Length > 0)
      {
        return ((DescriptionAttribute)attrs1[0]).Description;
      }
      else if (attrs2.Length > 0)
      {
        return ((DisplayAttribute)attrs2[0]).Name;
      }

      return enumerationValue.ToString();
    }
  }
}
