/*
 * Maps Saldo_em_Estoque_Combustiveis to its table, keyed on Codigo, and applies the shared
 * precision helper to Valor_Venda.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Saldo_em_Estoque_CombustiveisConfiguration : IEntityTypeConfiguration<Saldo_em_Estoque_Combustiveis>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Saldo_em_Estoque_CombustiveisConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Saldo_em_Estoque_Combustiveis> builder)
        {
            // The name has spaces, a hyphen and an accented character, so it must match the
            // database exactly, and the provider quotes it in SQL.
            builder.ToTable("Saldo em Estoque - Combustíveis");

            builder.HasKey(o => o.Codigo);

            // HasTotalPrecision comes from the Extensions namespace, so the store type of
            // Valor_Venda is decided there and not here.
            builder.Property(e => e.Valor_Venda).HasTotalPrecision();
        }
    }
}
