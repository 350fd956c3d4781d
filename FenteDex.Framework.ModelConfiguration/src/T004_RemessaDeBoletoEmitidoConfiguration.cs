/*
 * Maps T004_RemessaDeBoletoEmitido to its table, keyed on T004_ID, and relates it one-to-many to
 * T025_Boleto_Solicitacoes.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T004_RemessaDeBoletoEmitidoConfiguration : IEntityTypeConfiguration<T004_RemessaDeBoletoEmitido>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T004_RemessaDeBoletoEmitidoConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T004_RemessaDeBoletoEmitido> builder)
        {
            builder.ToTable("T004_RemessaDeBoletoEmitido");

            builder.HasKey(o => o.T004_ID);

            // Each T025_Boleto_Solicitacoes row refers to at most one remessa through its own
            // T004_ID property. The foreign key has the same name as the principal key, but it
            // lives on the dependent.
            builder.HasMany(e => e.T025_Boleto_Solicitacoes)
                .WithOne(e => e.T004_RemessaDeBoletoEmitido)
                .HasForeignKey(e => e.T004_ID);

        }
    }
}
