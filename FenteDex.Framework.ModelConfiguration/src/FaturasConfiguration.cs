/*
 * Maps the Faturas entity for Entity Framework Core. Codigo is the required primary key, stored in
 * the column Código. A one-to-many link ties each invoice to its Faturas_Itens rows.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class FaturasConfiguration : IEntityTypeConfiguration<Faturas>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public FaturasConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Faturas> builder)
    {
      //Fluent API
      builder.ToTable($"{"Faturas"}");
      builder.HasKey(o => o.Codigo);
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").IsRequired();
      // On each item the foreign key property is Fatura rather than an ID-style name, so it is
      // named explicitly here instead of being left to convention.
      builder.HasMany(e => e.Faturas_Itens).WithOne(e => e.Faturas).HasForeignKey(e => e.Fatura); 
    }
  }
}
