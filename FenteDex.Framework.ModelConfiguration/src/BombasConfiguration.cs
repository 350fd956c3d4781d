/*
 * Maps Bombas to the Bombas table, keyed by Codigo in the required Código column of at most three
 * characters. Each Bombas row links one-to-many to Movimentacoes_em_Vendas_Automacao rows, whose
 * Bomba property holds the foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class BombasConfiguration : IEntityTypeConfiguration<Bombas>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public BombasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Bombas> builder)
        {
            builder.ToTable("Bombas");
            builder.HasKey(o => o.Codigo);
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(3).IsRequired(true);
            builder.HasMany(e => e.Movimentacoes_em_Vendas_Automacao).WithOne(e => e.Bombas).HasForeignKey(e => e.Bomba);
        }
    }
}
