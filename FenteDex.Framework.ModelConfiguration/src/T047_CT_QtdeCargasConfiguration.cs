/*
 * Maps the T047_CT_QtdeCargas entity to a table of the same name, keyed by T047_ID, with no
 * relationships configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T047_CT_QtdeCargasConfiguration : IEntityTypeConfiguration<T047_CT_QtdeCargas>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T047_CT_QtdeCargasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T047_CT_QtdeCargas> builder)
        {
            // ToTable fixes the table name, so renaming the entity class or its DbSet leaves the
            // mapping unchanged.
            builder.ToTable("T047_CT_QtdeCargas");

            builder.HasKey(o => o.T047_ID);
        }

    }
}
