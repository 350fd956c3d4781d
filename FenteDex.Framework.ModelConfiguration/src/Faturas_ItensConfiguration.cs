/*
 * Maps Faturas_Itens for Entity Framework Core by naming the table and making Codigo its required
 * primary key in the column Código.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class Faturas_ItensConfiguration : IEntityTypeConfiguration<Faturas_Itens>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public Faturas_ItensConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Faturas_Itens> builder)
    {
      //Fluent API
      builder.ToTable($"{"Faturas - Ítens"}");
      builder.HasKey(o => o.Codigo);
      // Without HasColumnName, EF Core would expect a column called Codigo. IsRequired keeps the
      // key non-nullable in the model.
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").IsRequired();
    }
  }
}
