/*
 * Maps C009_TabelasEFD_PISCOFINS onto its table with C009_ID as primary key and links it twice,
 * once to the dependents in Produtos_PIS and once to those in Produtos_COFINS.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C009_TabelasEFD_PISCOFINSConfiguration : IEntityTypeConfiguration<C009_TabelasEFD_PISCOFINS>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C009_TabelasEFD_PISCOFINSConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C009_TabelasEFD_PISCOFINS> builder)
        {
            builder.ToTable("C009_TabelasEFD_PISCOFINS");

            builder.HasKey(o => o.C009_ID);

            // The two relationships use different foreign keys, C009_ID_PIS and C009_ID_COFINS, so
            // one dependent row can point at one C009 entry for PIS and at a different one for
            // COFINS.
            builder.HasMany(e => e.Produtos_PIS).WithOne(e => e.C009_TabelasEFD_PIS).HasForeignKey(e => e.C009_ID_PIS);
            builder.HasMany(e => e.Produtos_COFINS).WithOne(e => e.C009_TabelasEFD_COFINS).HasForeignKey(e => e.C009_ID_COFINS);
        }
    }
}
