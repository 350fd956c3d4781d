/*
 * Maps C027_Automacoes onto its table with C027_ID as primary key and declares two one-to-many
 * relationships, one to the entities in Bombas and one to those in Tanques.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C027_AutomacoesConfiguration : IEntityTypeConfiguration<C027_Automacoes>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C027_AutomacoesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C027_Automacoes> builder)
        {
            builder.ToTable("C027_Automacoes");

            builder.HasKey(o => o.C027_ID);

            // Both dependent types reference this entity through a property named C027_ID, and
            // each is paired with its own C027_Automacoes navigation, so the two relationships
            // stay independent.
            builder.HasMany(e => e.Bombas).WithOne(e => e.C027_Automacoes).HasForeignKey(e => e.C027_ID);
            builder.HasMany(e => e.Tanques).WithOne(e => e.C027_Automacoes).HasForeignKey(e => e.C027_ID);
        }
    }
}
