/*
 * Maps T001_NumerosDeBoletoEmitido to its table with T001_ID as the single-column key. No column,
 * length or relationship is set beyond that, so EF Core conventions decide them, and the
 * constructor only keeps the mode it is given.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T001_NumerosDeBoletoEmitidoConfiguration : IEntityTypeConfiguration<T001_NumerosDeBoletoEmitido>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T001_NumerosDeBoletoEmitidoConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T001_NumerosDeBoletoEmitido> builder)
        {
            builder.ToTable("T001_NumerosDeBoletoEmitido");

            builder.HasKey(o => o.T001_ID);

        }
    }
}
