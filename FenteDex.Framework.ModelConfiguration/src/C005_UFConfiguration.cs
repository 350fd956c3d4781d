/*
 * Maps C005_UF onto its table with C005_Sigla as primary key and declares three one-to-many
 * relationships: C002_Municipios through C002_UF, and two further collections through the
 * S057_UF_Origem and S057_UF_Destino properties.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C005_UFConfiguration : IEntityTypeConfiguration<C005_UF>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C005_UFConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C005_UF> builder)
        {
            builder.ToTable("C005_UF");

            builder.HasKey(o => o.C005_Sigla);

            builder.HasMany(e => e.C002_Municipios).WithOne(e => e.C005_UF).HasForeignKey(e => e.C002_UF);
            // Pairing each collection with its own inverse navigation and foreign key keeps origin
            // and destination as two separate relationships, so a dependent row can reference one
            // C005_UF as origin and another as destination.
            builder.HasMany(e => e.S057_ICMS_AL_OP_Interestaduais_Origem).WithOne(e => e.C005_UF_Origem).HasForeignKey(e => e.S057_UF_Origem);
            builder.HasMany(e => e.S057_ICMS_AL_OP_Interestaduais_Destino).WithOne(e => e.C005_UF_Destino).HasForeignKey(e => e.S057_UF_Destino);
        }
    }
}
