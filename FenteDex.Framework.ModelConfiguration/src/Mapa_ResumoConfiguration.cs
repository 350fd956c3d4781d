/*
 * Maps the Mapa_Resumo entity onto the "Mapa Resumo" table and renames its Codigo properties to
 * accented column names. It also passes SynchExport_Stamp to the NotMapped extension, together
 * with a load mode that the constructor stores.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Common;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
   public class Mapa_ResumoConfiguration : IEntityTypeConfiguration<Mapa_Resumo>
   {
      private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

      public Mapa_ResumoConfiguration(enum_NotMappedEFCore typeLoadProperties)
      {
         this.eTypeLoadProperties = typeLoadProperties;
      }

      public void Configure(EntityTypeBuilder<Mapa_Resumo> builder)
      {
         builder.ToTable("Mapa Resumo");
         // The key is CodigoPK, not Codigo, which is mapped below as a separate required column.
         builder.HasKey(o => o.CodigoPK);

         // propriedades da Classe
         builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();
         builder.Property(p => p.Codigo_ECF).HasColumnName("Código_ECF").IsRequired();

         builder.NotMapped(a => a.SynchExport_Stamp, eTypeLoadProperties);

      }

   }
}
