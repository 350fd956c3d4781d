/*
 * Holds extension helpers for entity configurations. Four of them set fixed SQL decimal column
 * types, and NotMapped drops a property from the model depending on the load mode a configuration
 * was built with.
 */
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Extensions
{
    public static class entity
    {
        public static PropertyBuilder<TProperty> HasQuantityPrecision<TProperty>(this PropertyBuilder<TProperty> value)
        {
            // Precision 18 with scale 6 allows up to 12 digits before the decimal point and 6
            // after it.
            return value.HasColumnType(string.Concat("decimal(", 18, ",", 6, ")"));
        }

        public static PropertyBuilder<TProperty> HasTotalPrecision<TProperty>(this PropertyBuilder<TProperty> value)
        {
            // Precision 19 with scale 4 allows 15 integer digits and 4 decimals.
            return value.HasColumnType(string.Concat("decimal(", 19, ",", 4, ")"));
        }

        public static PropertyBuilder<TProperty> HasUnitPrecision<TProperty>(this PropertyBuilder<TProperty> value)
        {
            // Scale 14 of precision 19 leaves only 5 integer digits, so values of 100000 or more
            // do not fit.
            return value.HasColumnType(string.Concat("decimal(", 19, ",", 14, ")"));
        }

        public static PropertyBuilder<TProperty> HasPercentualPrecision<TProperty>(this PropertyBuilder<TProperty> value)
        {
            return value.HasColumnType(string.Concat("decimal(", 18, ",", 4, ")"));
        }

        /// <summary>
        /// The property stays mapped only when typeLoad equals eType (Default when not given). In
        /// every other mode it is ignored.
        /// </summary>
        public static EntityTypeBuilder<TProperty> NotMapped<TProperty>(this EntityTypeBuilder<TProperty> value, Expression<Func<TProperty, object>> prop, enum_NotMappedEFCore typeLoad, enum_NotMappedEFCore eType = enum_NotMappedEFCore.Default) where TProperty : class
        {
            // Boletim_de_Caixa passes isToSynchronize as eType, so a configuration built with
            // Default reaches Ignore and drops the property.
            if (typeLoad == eType) return value;

            return value.Ignore(prop);
        }
    }
}
