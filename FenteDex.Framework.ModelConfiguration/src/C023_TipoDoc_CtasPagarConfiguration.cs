/*
 * Maps C023_TipoDoc_CtasPagar onto its table with C023_ID as primary key and declares a
 * one-to-many relationship to the entities in Contas_a_Pagar.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C023_TipoDoc_CtasPagarConfiguration : IEntityTypeConfiguration<C023_TipoDoc_CtasPagar>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C023_TipoDoc_CtasPagarConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C023_TipoDoc_CtasPagar> builder)
        {
            builder.ToTable("C023_TipoDoc_CtasPagar");

            builder.HasKey(o => o.C023_ID);

            // Each Contas_a_Pagar element refers to its C023 row through a property also called
            // C023_ID, whose value must equal that row's key.
            builder.HasMany(e => e.Contas_a_Pagar).WithOne(e => e.C023_TipoDoc_CtasPagar).HasForeignKey(e => e.C023_ID);
        }
    }
}
