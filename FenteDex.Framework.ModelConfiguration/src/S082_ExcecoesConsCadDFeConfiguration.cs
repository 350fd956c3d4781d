/*
 * Maps S082_ExcecoesConsCadDFe to its table and keys it on S082_CPFCNPJ, so EF Core tracks at most
 * one row per value of that column. No other column is configured here, so the rest follow EF Core
 * conventions.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class S082_ExcecoesConsCadDFeConfiguration : IEntityTypeConfiguration<S082_ExcecoesConsCadDFe>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public S082_ExcecoesConsCadDFeConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<S082_ExcecoesConsCadDFe> builder)
        {
            builder.ToTable("S082_ExcecoesConsCadDFe");

            builder.HasKey(o => o.S082_CPFCNPJ);

        }
    }
}
