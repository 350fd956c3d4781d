/*
 * Maps the T051_CT_Seguro entity to a table of the same name, keyed by T051_ID, with no
 * relationships configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T051_CT_SeguroConfiguration : IEntityTypeConfiguration<T051_CT_Seguro>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T051_CT_SeguroConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T051_CT_Seguro> builder)
        {
            builder.ToTable("T051_CT_Seguro");

            // T051_ID alone identifies a row, so EF Core will not track two instances with the
            // same value.
            builder.HasKey(o => o.T051_ID);
        }

    }
}
