/*
 * Maps SubGrupos to its table, keyed on Codigo, and links each subgroup one-to-many to its
 * products.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class SubGruposConfiguration : IEntityTypeConfiguration<SubGrupos>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public SubGruposConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<SubGrupos> builder)
        {
            builder.ToTable("SubGrupos");

            builder.HasKey(o => o.Codigo);

            // The C# property Codigo is stored in a column whose name is spelled with an accent,
            // so the property name and the column name differ.
            builder.Property(p => p.Codigo).HasColumnName(@"Código").IsRequired();

            // Each product points back to one subgroup through its SubGrupo property, which acts
            // as the foreign key to Codigo.
            builder.HasMany(e => e.Produtos)
                .WithOne(e => e.SubGrupos)
                .HasForeignKey(e => e.SubGrupo);

        }
    }
}
