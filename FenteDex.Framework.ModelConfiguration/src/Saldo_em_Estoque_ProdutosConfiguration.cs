/*
 * Maps Saldo_em_Estoque_Produtos to its table, keyed on Codigo, and runs Valor_Venda through the
 * same precision helper used for the fuel stock table.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Saldo_em_Estoque_ProdutosConfiguration : IEntityTypeConfiguration<Saldo_em_Estoque_Produtos>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Saldo_em_Estoque_ProdutosConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Saldo_em_Estoque_Produtos> builder)
        {
            // The table name is given exactly, with its spaces and hyphen, because it cannot be
            // derived from the class name.
            builder.ToTable("Saldo em Estoque - Produtos");

            builder.HasKey(o => o.Codigo);

            // Changing the helper in the Extensions namespace changes this column and every other
            // column that calls it.
            builder.Property(e => e.Valor_Venda).HasTotalPrecision();
        }
    }
}
