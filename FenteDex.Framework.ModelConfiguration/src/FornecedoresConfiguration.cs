/*
 * Maps the Fornecedores entity for Entity Framework Core. Codigo is a required key of at most six
 * characters, stored in the column Código. Four one-to-many links let credit cards, fuel entries,
 * product entries and T016_NFeEntradaCAB rows each point back to their supplier.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class FornecedoresConfiguration : IEntityTypeConfiguration<Fornecedores>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public FornecedoresConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Fornecedores> builder)
    {
      //Fluent API
      builder.ToTable($"{"Fornecedores"}");
      builder.HasKey(o => o.Codigo);
      // HasMaxLength(6) caps the key at six characters in the model, and IsRequired means it must
      // always have a value.
      builder.Property(p => p.Codigo).HasColumnName($"{"Código"}").HasMaxLength(6).IsRequired();
      // The children name their foreign key differently (IDFornecedor, Fornecedor,
      // T016_IDFornecedor), so each chain states its property explicitly rather than relying on
      // convention.
      builder.HasMany(e => e.Cartoes_de_Credito).WithOne(e => e.Fornecedores).HasForeignKey(e => e.IDFornecedor); 
      builder.HasMany(e => e.Entradas_Combustiveis).WithOne(e => e.Fornecedores).HasForeignKey(e => e.Fornecedor); 
      builder.HasMany(e => e.Entradas_Produtos).WithOne(e => e.Fornecedores).HasForeignKey(e => e.Fornecedor); 
      builder.HasMany(e => e.T016_NFeEntradaCAB).WithOne(e => e.Fornecedores).HasForeignKey(e => e.T016_IDFornecedor); 
    }
  }
}
