/*
 * Maps fuel-automation sale rows: Codigo is a required key mapped to Código, and three amounts use
 * the shared precision. The sync properties go to NotMapped as in the sales configuration. It also
 * declares a one-to-many link to reservation rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Movimentacoes_em_Vendas_AutomacaoConfiguration : IEntityTypeConfiguration<Movimentacoes_em_Vendas_Automacao>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Movimentacoes_em_Vendas_AutomacaoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Movimentacoes_em_Vendas_Automacao> builder)
        {
            builder.ToTable("Movimentações em Vendas - Automação");

            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();
            // These three amounts share the precision set by HasTotalPrecision, as the sales
            // amounts do.
            builder.Property(e => e.ValorPorLitro).HasTotalPrecision();
            builder.Property(e => e.ValorTotalDaVenda).HasTotalPrecision();
            builder.Property(e => e.ValorCusto).HasTotalPrecision();

            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);
            // Like the sales mapping, this call adds Update only for SynchExport_Stamp.
            builder.NotMapped(a => a.SynchExport_Stamp, eTypeLoadProperties, enum_NotMappedEFCore.Update);

            // One automation sale can own many L034_ReservaAbastecimento rows. No principal key is
            // named, so each row's IDMovAbastecimento must match this entity's Codigo.
            builder.HasMany(e => e.L034_ReservaAbastecimento)
                 .WithOne(e => e.Movimentacoes_em_Vendas_Automacao)
                 .HasForeignKey(e => e.IDMovAbastecimento);
        }
    }
}
