/*
 * Maps the Dependentes entity for Entity Framework Core. Configure names the table, keys it on ID
 * and declares three one-to-many relationships, and in each one the child rows point back through
 * their IDDependente property. The constructor only stores the mode it receives.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
  public class DependentesConfiguration : IEntityTypeConfiguration<Dependentes>
    {

        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

  public DependentesConfiguration(enum_NotMappedEFCore typeLoadProperties)
  { 
      eTypeLoadProperties = typeLoadProperties; 
  }
    public void Configure(EntityTypeBuilder<Dependentes> builder)
    {
      //Fluent API
      builder.ToTable($"{"Dependentes"}");
      builder.HasKey(o => o.ID);
      // Each HasMany/WithOne/HasForeignKey chain pairs a collection here with the child's
      // Dependentes navigation, and IDDependente on the child holds this row's ID.
      builder.HasMany(e => e.C013_CartoesFidelidade).WithOne(e => e.Dependentes).HasForeignKey(e => e.IDDependente); 
      builder.HasMany(e => e.Contas_a_Receber).WithOne(e => e.Dependentes).HasForeignKey(e => e.IDDependente); 
      builder.HasMany(e => e.T006_CupomNominalPorMovimento).WithOne(e => e.Dependentes).HasForeignKey(e => e.IDDependente); 
    }
  }
}
