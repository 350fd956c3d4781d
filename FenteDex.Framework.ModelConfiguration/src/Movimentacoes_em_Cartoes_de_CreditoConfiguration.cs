/*
 * Maps the credit-card movement entity onto its table, whose name has accents and spaces, with
 * Codigo as a required primary key stored in the column Código. The two sync properties go to the
 * NotMapped extension with the mode fixed at construction, so each instance applies one mode to
 * every model it configures.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Movimentacoes_em_Cartoes_de_CreditoConfiguration : IEntityTypeConfiguration<Movimentacoes_em_Cartoes_de_Credito>
    {
        /// <summary>
        /// Set once in the constructor and read only by the NotMapped calls in Configure.
        /// </summary>
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Movimentacoes_em_Cartoes_de_CreditoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Movimentacoes_em_Cartoes_de_Credito> builder)
        {
            builder.ToTable("Movimentações em Cartões de Crédito");

            builder.HasKey(o => o.Codigo);

            // Without HasColumnName, EF Core would look for a column named after the property,
            // Codigo, not the accented Código.
            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();

            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);
        }
    }
}
