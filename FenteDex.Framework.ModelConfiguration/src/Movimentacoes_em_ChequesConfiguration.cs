/*
 * Configures the check-movement entity the same way as the credit-card one: an accented table
 * name, Codigo as a required key mapped to Código, and the two sync properties passed to NotMapped
 * with the mode given at construction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Movimentacoes_em_ChequesConfiguration : IEntityTypeConfiguration<Movimentacoes_em_Cheques>
    {
        /// <summary>
        /// Mode forwarded to NotMapped. Pick it before the model is built, because EF Core caches
        /// the built model.
        /// </summary>
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Movimentacoes_em_ChequesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Movimentacoes_em_Cheques> builder)
        {
            builder.ToTable("Movimentações em Cheques");

            // Codigo is the sole key, so it must be unique for each row.
            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();

            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);
        }
    }
}
