/*
 * Maps Entradas_Produtos for Entity Framework Core. Codigo is the required primary key, stored in
 * the column Código. A one-to-many link makes the rows in Lista_Entradas_Produtos point back to
 * their parent entry.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class Entradas_ProdutosConfiguration : IEntityTypeConfiguration<Entradas_Produtos>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public Entradas_ProdutosConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Entradas_Produtos> builder)
    {
      //Fluent API
      builder.ToTable($"{"Entradas Produtos"}");
      builder.HasKey(o => o.Codigo);
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").IsRequired();
      // Codigo_Entrada on each child row holds the parent's Codigo, and the child's
      // Entradas_Produtos navigation gives the way back to the parent.
      builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.Entradas_Produtos).HasForeignKey(e => e.Codigo_Entrada); 
    }
  }
}
