/*
 * Gives Entity Framework 6 model configuration shared by the contexts. Named decimal precision
 * presets all keep 18 total digits and vary only the scale. One model-builder method applies the
 * base conventions and column types. Each method returns the object it was given, so calls can be
 * chained.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Configuration;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public static class EntityConfigurationExtensions
    {
        /// <summary>
        /// Scale 15 of 18 digits leaves three integer digits, so stored values must stay below 1000
        /// in magnitude.
        /// </summary>
        public static DecimalPropertyConfiguration HasMaxScale(this DecimalPropertyConfiguration value)
        {
            return value.HasPrecision(18, 15);
        }

        public static DecimalPropertyConfiguration HasPercentualPrecision(this DecimalPropertyConfiguration value)
        {
            return value.HasPrecision(18, 4);
        }

        public static DecimalPropertyConfiguration HasQuantityPrecision(this DecimalPropertyConfiguration value)
        {
            return value.HasPrecision(18, 6);
        }

        public static DecimalPropertyConfiguration HasTotalPrecision(this DecimalPropertyConfiguration value)
        {
            // Scale 3 leaves 15 integer digits. For example, 1234.5678 is stored as 1234.568.
            return value.HasPrecision(18, 3);
        }

        public static DecimalPropertyConfiguration HasUnitPrecision(this DecimalPropertyConfiguration value)
        {
            return value.HasPrecision(18, 9);
        }

        /// <summary>
        /// Call this from OnModelCreating before entity-specific mappings, so that later
        /// per-property settings can override these defaults. With pluralizing removed, table names
        /// match class names as written.
        /// </summary>
        public static DbModelBuilder OnModelCreatingBasicStandard(this DbModelBuilder value)
        {
            value.Conventions.Remove<PluralizingTableNameConvention>();

            // Maps every string property to non-Unicode varchar unless a mapping overrides it.
            value.Properties<string>().Configure(c => c.HasColumnType("varchar"));

            // datetime2 accepts DateTime.MinValue, which the older datetime type rejects, so unset
            // DateTime properties still save.
            value.Properties<DateTime>().Configure(c => c.HasColumnType("DateTime2"));

            value.Properties<TimeSpan>().Configure(c => c.HasColumnType("Time"));
            
            // With this convention removed, deleting an entity does not cascade to its
            // many-to-many join rows. Those links must be removed first.
            value.Conventions.Remove<ManyToManyCascadeDeleteConvention>();

            return value;
        }
    }
}
