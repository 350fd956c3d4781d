/*
 * Configures Movimentacoes against the "Movimentações" table, keyed by Codigo. Most of the work
 * maps unaccented property names onto accented column names, so renaming either side means
 * updating the string here. It then declares eleven one-to-many relationships, each dependent
 * referring back through its IDCaixa property. SynchExport_Stamp goes to the NotMapped extension
 * with the constructor's load mode.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Common;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
   public class MovimentacoesConfiguration : IEntityTypeConfiguration<Movimentacoes>
   {
      private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

      public MovimentacoesConfiguration(enum_NotMappedEFCore typeLoadProperties)
      {
         this.eTypeLoadProperties = typeLoadProperties;
      }

      public void Configure(EntityTypeBuilder<Movimentacoes> builder)
      {
         builder.ToTable("Movimentações");
         builder.HasKey(o => o.Codigo);

         // propriedades da Classe
         builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();
         // Responsavel is the only property here with a length limit, 60. The Valor_ columns that
         // follow are only renamed, so their types and precision come from EF Core conventions.
         builder.Property(p => p.Responsavel).HasColumnName("Responsável").HasMaxLength(60);
         builder.Property(p => p.Valor_Cartoes).HasColumnName("Valor_Cartões");
         builder.Property(p => p.Valor_Combustiveis).HasColumnName("Valor_Combustíveis");
         builder.Property(p => p.Valor_Creditos).HasColumnName("Valor_Créditos");
         builder.Property(p => p.Valor_Depositos).HasColumnName("Valor_Depósitos");
         builder.Property(p => p.Valor_Descontos_Vendas_Automatico).HasColumnName("Valor_Descontos_Vendas_Automático");
         builder.Property(p => p.Valor_Devolucoes).HasColumnName("Valor_Devoluções");
         builder.Property(p => p.Valor_Diferenca_Caixa).HasColumnName("Valor_Diferença_Caixa");
         builder.Property(p => p.Valor_Diferenca_Devolucoes).HasColumnName("Valor_Diferença_Devoluções");
         builder.Property(p => p.Valor_Pagtos_Creditos).HasColumnName("Valor_Pagtos_Créditos");
         builder.Property(p => p.Valor_Requisicoes).HasColumnName("Valor_Requisições");
         builder.Property(p => p.Valor_Ticket_Alimentacao).HasColumnName("Valor_Ticket_Alimentação");
         builder.Property(p => p.Valor_Transferencias).HasColumnName("Valor_Transferências");
         builder.Property(p => p.Valor_Vendas_Creditos).HasColumnName("Valor_Vendas_Créditos");
         // The mode comes from the constructor, so how SynchExport_Stamp is handled depends on the
         // value supplied by whoever built this configuration.
         builder.NotMapped(a => a.SynchExport_Stamp, eTypeLoadProperties);

         // Each relationship uses IDCaixa as the foreign key and, with no principal key given,
         // points at Codigo. Every dependent class must carry a Movimentacoes navigation and an
         // IDCaixa property of a type compatible with Codigo.
         builder.HasMany(e => e.Codigos_de_Vendas).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.Contas_a_Receber).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.L021_MC_Leituras).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.L022_MC_Tanques).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.L030_MC_LivroCaixa).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         // This is the only place that links Movimentacoes_CancelamentosNaECF to Movimentacoes,
         // because that entity's own configuration maps just its key and SynchExport_Stamp.
         builder.HasMany(e => e.Movimentacoes_CancelamentosNaECF).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.Movimentacoes_em_Vendas).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.S009_MediaDeConsumoPorPlaca).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.T011_ImagemDosMeiosDePagtoUtilizados).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);
         builder.HasMany(e => e.T012_ImagemDosMeiosDeTrocoUtilizados).WithOne(e => e.Movimentacoes).HasForeignKey(e => e.IDCaixa);

      }

   }
}
