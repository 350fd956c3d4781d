//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the Grupos entity to its table and sets up the three one-to-many links that point back
    /// to a group.
    /// </summary>
    public class GruposConfiguration : IEntityTypeConfiguration<Grupos>
    {
        /// <summary>
        /// Set once by the constructor and passed to each NotMapped call in Configure.
        /// </summary>
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public GruposConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Grupos> builder)
        {
            builder.ToTable("Grupos");

            builder.HasKey(o => o.Codigo);

            // The C# property has no accent but the column name does, so this mapping is what lets
            // generated SQL find the column.
            builder.Property(p => p.Codigo)
                .HasColumnName("Código")
                .IsRequired(true);

            // The NotMapped extension decides whether SynchPS_Stamp stays in the model, based on
            // the mode stored at construction.
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);

            // With no principal key given, each foreign key below refers to the primary key
            // Codigo.
            builder.HasMany(e => e.Clientes_Valores_Personalizados)
                   .WithOne(e => e.Grupos)
                   .HasForeignKey(e => e.IDGrupoProduto);

            builder.HasMany(e => e.Produtos)
                   .WithOne(e => e.Grupos)
                   .HasForeignKey(e => e.Grupo);

            builder.HasMany(e => e.SubGrupos)
                   .WithOne(e => e.Grupos)
                   .HasForeignKey(e => e.Grupo);
        }
    }
}
