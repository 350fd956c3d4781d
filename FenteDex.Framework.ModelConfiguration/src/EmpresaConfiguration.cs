/*
 * Maps the Empresa entity for Entity Framework Core. It names the table, keys it on ID, and passes
 * SynchPS_Stamp with the constructor's stored mode to entity.NotMapped.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class EmpresaConfiguration : IEntityTypeConfiguration<Empresa>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public EmpresaConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Empresa> builder)
    {
      //Fluent API
      builder.ToTable($"{"Empresa"}");
      builder.HasKey(o => o.ID);
      // The stored mode goes to the helper with the selector, so each configuration instance can
      // request different handling of SynchPS_Stamp.
      entity.NotMapped(builder, a => a.SynchPS_Stamp, eTypeLoadProperties);
    }
  }
}
