/*
 * Maps a Type to a numeric kind by its TypeCode, after unwrapping Nullable. IsNumericType is true
 * whenever that kind is nonzero, so the two methods cannot disagree.
 */
using System;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// Numeric kinds of a type, as PropertyInfoExtensions.IsAutoIncrement reads them:
    /// 0 not numeric, 1 floating point or char, 2 signed integer, 3 unsigned integer.
    /// </summary>
    public static class TypeExtensions
    {
        public static bool IsNumericType(this Type type) => GetNumericTypeKind(type) != 0;

        public static int GetNumericTypeKind(this Type type)
        {
            // Unwraps Nullable<T> first, so int? gives 2 just as int does, and decimal? gives 1.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Enums return 0 even though GetTypeCode reports their underlying integer code;
            // without this check an int-based enum would give 2.
            if (type.IsEnum) return 0;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Char:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return 1;
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return 2;
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return 3;
                // Boolean, DateTime, String, Object and every other code land here as not numeric.
                default:
                    return 0;
            }
        }
    }
}
