/*
 * Maps Cargos onto the Cargos table, binds its key Codigo to the accented column Código, and
 * declares a one-to-many relationship in which Funcionarios entities point to a Cargos row through
 * their Cargo property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class CargosConfiguration : IEntityTypeConfiguration<Cargos>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public CargosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Cargos> builder)
        {
            builder.ToTable("Cargos");
            builder.HasKey(o => o.Codigo);

            // Without HasColumnName, Entity Framework Core would look for a column named Codigo,
            // which would not match the accented column name used here.
            builder.Property(p => p.Codigo)
                .HasColumnName("Código").IsRequired();

            builder
                .HasMany(e => e.Funcionarios)
                .WithOne(e => e.Cargos)
                .HasForeignKey(e => e.Cargo);
        }
    }
}
