//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps fiscal printers to a table whose name contains a space and defines ten one-to-many
    /// links from this entity to other tables.
    /// </summary>
    public class Impressoras_FiscaisConfiguration : IEntityTypeConfiguration<Impressoras_Fiscais>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Impressoras_FiscaisConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Impressoras_Fiscais> builder)
        {
            // The table name contains a space, so it must match exactly and cannot follow EF
            // Core's naming convention.
            builder.ToTable("Impressoras Fiscais");

            builder.HasKey(o => o.Codigo);

            // The property is renamed to the accented column name and marked required, so a row
            // cannot be saved with a null key.
            builder.Property(p => p.Codigo)
                .HasColumnName("Código")
                .IsRequired(true);

            // Each of the ten HasMany blocks that follow gives a child entity an
            // Impressoras_Fiscais navigation. The child's foreign key always refers to Codigo,
            // even though the foreign key names differ between children, for example IDECF, IDPDV,
            // Codigo_ECF and IdPdv.
            builder.HasMany(e => e.Codigos_de_Vendas)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            // This is the same link that the L034_ReservaAbastecimento entity sees from its own
            // side. Its key, IDPDV, is matched against the printer's Codigo.
            builder.HasMany(e => e.L034_ReservaAbastecimento)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDPDV);

            builder.HasMany(e => e.Mapa_Resumo)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.Codigo_ECF);

            builder.HasMany(e => e.Movimentacoes_em_Vendas)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IdPdv);

            builder.HasMany(e => e.Movimentacoes_CancelamentosNaECF)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            builder.HasMany(e => e.Movimentacoes_em_Vendas_Automacao)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            builder.HasMany(e => e.T002_BufferDaTelaPDV)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            builder.HasMany(e => e.T011_ImagemDosMeiosDePagtoUtilizados)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            builder.HasMany(e => e.T012_ImagemDosMeiosDeTrocoUtilizados)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);

            builder.HasMany(e => e.T014_NFSaida_CFReferenciado)
                   .WithOne(e => e.Impressoras_Fiscais)
                   .HasForeignKey(e => e.IDECF);
        }
    }
}
