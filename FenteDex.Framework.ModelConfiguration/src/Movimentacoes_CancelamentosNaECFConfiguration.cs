/*
 * Configures Movimentacoes_CancelamentosNaECF with its table name and IDCancelamentoECF key, and
 * passes SynchExport_Stamp with the constructor's load mode to the NotMapped extension. Its link
 * to Movimentacoes is declared in MovimentacoesConfiguration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Common;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
   public class Movimentacoes_CancelamentosNaECFConfiguration : IEntityTypeConfiguration<Movimentacoes_CancelamentosNaECF>
   {
      private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

      public Movimentacoes_CancelamentosNaECFConfiguration(enum_NotMappedEFCore typeLoadProperties)
      {
         this.eTypeLoadProperties = typeLoadProperties;
      }

      public void Configure(EntityTypeBuilder<Movimentacoes_CancelamentosNaECF> builder)
      {

         // Nome da Tabela
         builder.ToTable("Movimentacoes_CancelamentosNaECF");

         // primeira key da tabela
         builder.HasKey(o => o.IDCancelamentoECF);

         builder.NotMapped(a => a.SynchExport_Stamp, eTypeLoadProperties);

      }

   }
}
