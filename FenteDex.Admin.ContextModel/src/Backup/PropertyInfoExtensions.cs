/*
 * Reflection helpers that read data annotations on entity properties. They report the column name
 * and whether a property is a data member, a key or database-generated, and they return any
 * ModelPropertyAttribute on it. IsAutoIncrement combines the key and generation checks to decide
 * whether the database supplies a key's value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace FenteDex.Admin.ContextModel.Backup
{
    public static class PropertyInfoExtensions
    {
        public static string ColumnName(this PropertyInfo columnobject)
        {
            // Falls back to the CLR property name when there is no [Column] attribute. A [Column]
            // that sets only Order has a null Name, which is returned as it is.
            ColumnAttribute attr = columnobject.GetCustomAttributes<ColumnAttribute>().FirstOrDefault();
            
            if (attr != null)
                return attr.Name;
            else
                return columnobject.Name;
        }

        public static bool IsDbColumn(this PropertyInfo columnobject)
        {
            // A property counts as a database column only when it carries [DataMember].
            return columnobject.GetCustomAttributes<DataMemberAttribute>().Any();
        }

        public static bool IsKey(this PropertyInfo columnobject)
        {
            return IsDbColumnPK(columnobject);
        }

        public static bool IsDbColumnPK(this PropertyInfo columnobject)
        {
            return Attribute.GetCustomAttribute(columnobject, typeof(KeyAttribute)) is KeyAttribute;
        }

        public static bool IsAutoIncrement(this PropertyInfo columnobject)
        {
            // Checks run in this order. A non-key is never auto-increment. An explicit
            // [DatabaseGenerated] decides next, with Identity or Computed counting as generated
            // and None as not. Only keys without that attribute fall through to the numeric-type
            // test.
            var genatt = columnobject.GetDatabaseGeneratedAttribute();

            if (!IsKey(columnobject))
                return false;

            if (genatt != null)
                return genatt.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity || genatt.DatabaseGeneratedOption == DatabaseGeneratedOption.Computed;

            // Any non-numeric key without [DatabaseGenerated], such as a string, returns false.
            if (columnobject.PropertyType.IsNumericType())
                return columnobject.PropertyType.GetNumericTypeKind() == 2;

            return false;
        }

        public static DatabaseGeneratedAttribute GetDatabaseGeneratedAttribute(this PropertyInfo columnobject)
        {
            return Attribute.GetCustomAttribute(columnobject, typeof(DatabaseGeneratedAttribute)) as DatabaseGeneratedAttribute;
        }

        public static bool IsDbColmunIdentity(this PropertyInfo columnobject)
        {
            // True for any [DatabaseGenerated], including DatabaseGeneratedOption.None, unlike
            // IsAutoIncrement.
            return Attribute.GetCustomAttribute(columnobject, typeof(DatabaseGeneratedAttribute)) is DatabaseGeneratedAttribute;
        }

        public static ModelPropertyAttribute GetModelProperty(this PropertyInfo columnobject)
        {
            // Returns null when the property has no ModelPropertyAttribute.
            return (ModelPropertyAttribute)columnobject.GetCustomAttribute(typeof(ModelPropertyAttribute));
        }
    }
}
