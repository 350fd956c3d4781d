/*
 * Maps Codigos_de_Vendas to the table Códigos de Vendas, keyed by Codigo in the required column
 * Código, and declares five one-to-many links from a sale code to its dependent rows. The mode
 * stored by the constructor is not read by any call in this configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Codigos_de_VendasConfiguration : IEntityTypeConfiguration<Codigos_de_Vendas>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Codigos_de_VendasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Codigos_de_Vendas> builder)
        {
            builder.ToTable("Códigos de Vendas");

            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();

            #region "DECLARAÇÃO - Propriedades IEnumerable e ICollection"

            // The inverse navigation is spelled Códigos_de_Vendas on some dependents and
            // Codigos_de_Vendas on others; each lambda must name the property exactly as declared
            // on that dependent class or the code does not compile.
            builder.HasMany(e => e.S009_MediaDeConsumoPorPlaca)
                .WithOne(e => e.Códigos_de_Vendas)
                .HasForeignKey(e => e.CodigoDeVenda)
                ;
            builder.HasMany(e => e.L030_MC_LivroCaixa)
                .WithOne(e => e.Codigos_de_Vendas)
                .HasForeignKey(e => e.IDVenda)
                ;
            // T011 and T012 both point at the sale through IDVenda, so one sale code links a sale
            // to both its payment rows and its change rows.
            builder.HasMany(e => e.T011_ImagemDosMeiosDePagtoUtilizados)
                .WithOne(e => e.Códigos_de_Vendas)
                .HasForeignKey(e => e.IDVenda)
                ;
            builder.HasMany(e => e.T012_ImagemDosMeiosDeTrocoUtilizados)
                .WithOne(e => e.Códigos_de_Vendas)
                .HasForeignKey(e => e.IDVenda)
                ;
            builder.HasMany(e => e.T036_Ticket)
                .WithOne(e => e.Codigos_de_Vendas)
                .HasForeignKey(e => e.T036_Codigo_venda)
                ;
            #endregion
        }
    }
}
