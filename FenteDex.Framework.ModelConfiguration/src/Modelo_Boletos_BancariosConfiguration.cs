/*
 * Configures Modelo_Boletos_Bancarios against the "Modelo - Boletos Bancários" table, keyed by a
 * required Codigo of at most six characters. It then declares three one-to-many relationships in
 * which the dependent rows point back to it through their IDModelo property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Common;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
   public class Modelo_Boletos_BancariosConfiguration : IEntityTypeConfiguration<Modelo_Boletos_Bancarios>
   {
      private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

      public Modelo_Boletos_BancariosConfiguration(enum_NotMappedEFCore typeLoadProperties)
      {
         this.eTypeLoadProperties = typeLoadProperties;
      }

      public void Configure(EntityTypeBuilder<Modelo_Boletos_Bancarios> builder)
      {

         // Nome da Tabela
         builder.ToTable("Modelo - Boletos Bancários");

         // primeira key da tabela
         builder.HasKey(o => o.Codigo);

         // campos da tabela principal
         builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(6).IsRequired();

         // No principal key is named, so each IDModelo references the configured key Codigo. Each
         // dependent's IDModelo must therefore have a type compatible with that length-limited
         // key. Each dependent entity must also expose a Modelo_Boletos_Bancarios navigation for
         // WithOne to bind to.
         builder.HasMany(e => e.T018_BoletosEmitidos).WithOne(e => e.Modelo_Boletos_Bancarios).HasForeignKey(e => e.IDModelo);
         builder.HasMany(e => e.T001_NumerosDeBoletoEmitido).WithOne(e => e.Modelo_Boletos_Bancarios).HasForeignKey(e => e.IDModelo);
         builder.HasMany(e => e.T004_RemessaDeBoletoEmitido).WithOne(e => e.Modelo_Boletos_Bancarios).HasForeignKey(e => e.IDModelo);

      }

   }
}
