/*
 * Maps Clientes_Valores_Personalizados to a table whose name has spaces and a dash, which EF Core
 * quotes as an identifier, with Codigo as the required key in column Código; its link to Clientes
 * is configured from the Clientes side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Clientes_Valores_PersonalizadosConfiguration : IEntityTypeConfiguration<Clientes_Valores_Personalizados>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Clientes_Valores_PersonalizadosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Clientes_Valores_Personalizados> builder)
        {
            builder.ToTable("Clientes - Valores Personalizados");

            builder.HasKey(o => o.Codigo);

            // No length limit is set on this key, unlike the client code.
            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();

        }
    }
}
