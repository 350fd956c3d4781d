//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the Lista_Entradas_Produtos entity to a table whose name contains a space.
    /// </summary>
    public class Lista_Entradas_ProdutosConfiguration : IEntityTypeConfiguration<Lista_Entradas_Produtos>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Lista_Entradas_ProdutosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Lista_Entradas_Produtos> builder)
        {
            builder.ToTable("Lista Entradas Produtos");

            // Codigo is the primary key with no column rename, so EF Core's default column name
            // applies.
            builder.HasKey(o => o.Codigo);

            // The C# property has no accent but the column name does, so this mapping is needed
            // for reads and writes of Codigo_Entrada to reach the right column.
            builder.Property(p => p.Codigo_Entrada)
                .HasColumnName("Código_Entrada");
        }
    }
}
