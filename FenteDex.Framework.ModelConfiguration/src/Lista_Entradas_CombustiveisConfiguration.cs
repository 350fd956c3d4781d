//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L037_Lista_Entradas_Combustiveis entity to a table whose name has a space and an
    /// accent, renames one column, and passes two sync properties to the NotMapped extension.
    /// </summary>
    public class Lista_Entradas_CombustiveisConfiguration : IEntityTypeConfiguration<Lista_Entradas_Combustiveis>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Lista_Entradas_CombustiveisConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Lista_Entradas_Combustiveis> builder)
        {
            builder.ToTable("Lista Entradas Combustíveis");

            // Codigo is the key. Unlike Grupos, no accented column name is set for it here, so EF
            // Core's default column name applies.
            builder.HasKey(o => o.Codigo);

            // Only Codigo_Entrada is renamed, to its accented column name.
            builder.Property(p => p.Codigo_Entrada)
                .HasColumnName("Código_Entrada");

            // Whether these two sync properties stay in the model depends on the mode stored at
            // construction.
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);
        }
    }
}
