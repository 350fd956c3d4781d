/*
 * Maps sale movement items: each row is keyed by Codigo and has product, document, fiscal and tax
 * fields. Most properties get an accented column name, and a few get a length limit. Each tax and
 * amount field goes through the shared HasTotalPrecision extension. Three sync properties then go
 * to NotMapped. Two of them take only the mode from the constructor, and SynchExport_Stamp also
 * takes Update.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Movimentacoes_em_VendasConfiguration : IEntityTypeConfiguration<Movimentacoes_em_Vendas>
    {
        /// <summary>
        /// The mode the constructor receives. All three NotMapped calls below read it.
        /// </summary>
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Movimentacoes_em_VendasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Movimentacoes_em_Vendas> builder)
        {
            builder.ToTable("Movimentações em Vendas");

            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();
            // IdPdv and IdVenda map to Código_ECF and Código_Venda. Their names differ entirely
            // from their columns, not just by an accent, so searching the schema by property name
            // will not find them.
            builder.Property(p => p.IdPdv).HasColumnName("Código_ECF");
            // Apart from the key, this is the only property marked required. Its 14-character
            // limit also sizes the column when EF Core creates the schema.
            builder.Property(p => p.Codigo_Produto).HasColumnName("Código_Produto").HasMaxLength(14).IsRequired();
            builder.Property(p => p.IdVenda).HasColumnName("Código_Venda");
            builder.Property(p => p.Descricao).HasColumnName("Descrição").HasMaxLength(60);
            // Capped at 6 characters, so it holds a short code, not a name.
            builder.Property(p => p.Funcionario).HasColumnName("Funcionário").HasMaxLength(6);
            builder.Property(p => p.Numero_Cupom_Fiscal).HasColumnName("Número_Cupom_Fiscal");
            builder.Property(p => p.Numero_Documento).HasColumnName("Número_Documento");
            builder.Property(p => p.Transferencia).HasColumnName("Transferência");
            builder.Property(p => p.Numero_NF).HasColumnName("Número_NF");
            builder.Property(p => p.Automacao).HasColumnName("Automação");
            builder.Property(p => p.Codigo_Item).HasColumnName("Código_Ítem");
            // Limited to 2 characters.
            builder.Property(p => p.Situacao_Tributaria).HasColumnName("Situação_Tributária").HasMaxLength(2);
            builder.Property(p => p.Aliquota).HasColumnName("Alíquota");
            // Each amount from here through ValorIrrf calls HasTotalPrecision with no arguments,
            // so they all share whatever precision the extension applies. Give a new amount
            // property the same call so its column matches.
            builder.Property(e => e.ValorCOFINS).HasTotalPrecision();
            builder.Property(e => e.ValorPIS).HasTotalPrecision();
            builder.Property(e => e.BaseDeCalculo_ICMS).HasTotalPrecision();
            builder.Property(e => e.BaseDeCalculo_ICMS_ST).HasTotalPrecision();
            builder.Property(e => e.BaseDeCalculo_PIS).HasTotalPrecision();
            builder.Property(e => e.BaseDeCalculo_COFINS).HasTotalPrecision();
            builder.Property(e => e.Valor_ICMS).HasTotalPrecision();
            builder.Property(e => e.Valor_ICMS_ST).HasTotalPrecision();
            builder.Property(e => e.Valor_IPI).HasTotalPrecision();
            builder.Property(e => e.ValorDePauta).HasTotalPrecision();
            builder.Property(e => e.BC_IPI).HasTotalPrecision();
            builder.Property(e => e.VL_Frete).HasTotalPrecision();
            builder.Property(e => e.VL_Seguro).HasTotalPrecision();
            builder.Property(e => e.VL_Outras).HasTotalPrecision();
            builder.Property(e => e.ValorUnitarioClienteEspecial).HasTotalPrecision();
            builder.Property(e => e.ValorTotalImpostos).HasTotalPrecision();
            builder.Property(e => e.ValorTotalImpostos_Federal).HasTotalPrecision();
            builder.Property(e => e.ValorTotalImpostos_Estadual).HasTotalPrecision();
            builder.Property(e => e.ValorTotalImpostos_Municipal).HasTotalPrecision();
            builder.Property(e => e.ValorTotalImpostos_Importacao).HasTotalPrecision();
            builder.Property(e => e.ValorUnitarioTerceiro).HasTotalPrecision();
            builder.Property(e => e.AliquotaIrrf).HasTotalPrecision();
            builder.Property(e => e.ValorIrrf).HasTotalPrecision();

            // These two calls pass only the constructor's mode, the same as in the other movement
            // configurations.
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);
            // This call adds enum_NotMappedEFCore.Update as a third argument, so the extension
            // gets an extra mode for SynchExport_Stamp alone. The automation configuration uses
            // the same form.
            builder.NotMapped(a => a.SynchExport_Stamp, eTypeLoadProperties, enum_NotMappedEFCore.Update);
        }
    }
}
