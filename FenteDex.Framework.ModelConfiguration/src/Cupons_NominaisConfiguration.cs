/*
 * Maps the Cupons_Nominais entity for Entity Framework Core. Configure names the table, makes
 * Codigo the required primary key stored in the column Código, and passes SynchPS_Stamp to
 * entity.NotMapped together with the mode the constructor stored.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class Cupons_NominaisConfiguration : IEntityTypeConfiguration<Cupons_Nominais>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public Cupons_NominaisConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Cupons_Nominais> builder)
    {
      //Fluent API
      builder.ToTable($"{"Cupons Nominais"}");
      builder.HasKey(o => o.Codigo);
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").IsRequired();
      // The selector goes to the helper along with the stored mode, so how SynchPS_Stamp is
      // handled can differ between configuration instances built with different modes.
      entity.NotMapped(builder, a => a.SynchPS_Stamp, eTypeLoadProperties);
    }
  }
}
