/*
 * Maps Entradas_Combustiveis for Entity Framework Core. Codigo is the required primary key, stored
 * in the column Código. A one-to-many link makes the rows in Lista_Entradas_Combustiveis point
 * back to their parent entry.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class Entradas_CombustiveisConfiguration : IEntityTypeConfiguration<Entradas_Combustiveis>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public Entradas_CombustiveisConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Entradas_Combustiveis> builder)
    {
      //Fluent API
      builder.ToTable($"{"Entradas Combustíveis"}");
      builder.HasKey(o => o.Codigo);
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").IsRequired();
      // Each child row's Codigo_Entrada holds the parent's Codigo, so the foreign key refers to
      // the key column that was renamed to Código just above.
      builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.Entradas_Combustiveis).HasForeignKey(e => e.Codigo_Entrada); 
    }
  }
}
