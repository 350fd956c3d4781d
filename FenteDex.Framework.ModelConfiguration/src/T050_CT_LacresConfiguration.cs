/*
 * Maps the T050_CT_Lacres entity to a table of the same name with T050_ID as its primary key. Its
 * two links to T049_CT_Unidades are configured from the units side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T050_CT_LacresConfiguration : IEntityTypeConfiguration<T050_CT_Lacres>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T050_CT_LacresConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T050_CT_Lacres> builder)
        {
            // The explicit name keeps the table fixed even if the entity class or its DbSet is
            // renamed.
            builder.ToTable("T050_CT_Lacres");
            builder.HasKey(o => o.T050_ID);
        }

    }
}
