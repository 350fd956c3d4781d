/*
 * Maps Descontos_Automaticos_em_Combustiveis_no_PDV for Entity Framework Core. It names the table
 * and uses Produto as the primary key, and it configures no other column or relationship.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class Descontos_Automaticos_em_Combustiveis_no_PDVConfiguration : IEntityTypeConfiguration<Descontos_Automaticos_em_Combustiveis_no_PDV>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public Descontos_Automaticos_em_Combustiveis_no_PDVConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Descontos_Automaticos_em_Combustiveis_no_PDV> builder)
    {
      //Fluent API
      builder.ToTable($"{"Descontos Automáticos em Combustíveis no PDV"}");
      // Because Produto is the key, the table can hold at most one row per Produto value, and EF
      // Core identifies tracked entities by that value.
      builder.HasKey(o => o.Produto);
    }
  }
}
