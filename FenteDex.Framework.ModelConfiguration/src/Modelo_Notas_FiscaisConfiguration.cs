/*
 * Configures Modelo_Notas_Fiscais against the "Modelo - Notas Fiscais" table, keyed by Codigo with
 * a six-character limit. It then declares three one-to-many relationships from it to its dependent
 * collections.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Common;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
   public class Modelo_Notas_FiscaisConfiguration : IEntityTypeConfiguration<Modelo_Notas_Fiscais>
   {
      private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

      public Modelo_Notas_FiscaisConfiguration(enum_NotMappedEFCore typeLoadProperties)
      {
         this.eTypeLoadProperties = typeLoadProperties;
      }

      public void Configure(EntityTypeBuilder<Modelo_Notas_Fiscais> builder)
      {

         // Nome da Tabela
         builder.ToTable("Modelo - Notas Fiscais");

         // primeira key da tabela
         builder.HasKey(o => o.Codigo);

         // campos da tabela principal
         builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(6);

         // Unlike the other two dependents, NotasFiscais_Movimentos links through Codigo_Modelo
         // rather than IDModelo, yet all three still reference the key Codigo.
         builder.HasMany(e => e.NotasFiscais_Movimentos).WithOne(e => e.Modelo_Notas_Fiscais).HasForeignKey(e => e.Codigo_Modelo);
         builder.HasMany(e => e.T006_CupomNominalPorMovimento).WithOne(e => e.Modelo_Notas_Fiscais).HasForeignKey(e => e.IDModelo);
         builder.HasMany(e => e.T010_NumerosDeNFEmitidas).WithOne(e => e.Modelo_Notas_Fiscais).HasForeignKey(e => e.IDModelo);

      }

   }
}
