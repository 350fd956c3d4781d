/*
 * Maps the CFOP entity to its table, keyed by S010_ID, and makes it the principal of six
 * one-to-many links to collections of dependent rows.
 */
using System.Text.Json;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;
public class S010_CFOPConfiguration : IEntityTypeConfiguration<S010_CFOP>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
    public S010_CFOPConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
        eTypeLoadProperties = typeLoadProperties;
        }
    public void Configure(EntityTypeBuilder<S010_CFOP> builder)
        {
        builder.ToTable("S010_CFOP");
        builder.HasKey(o => new {o.S010_ID });
        // No principal key is named, so these CFOP columns reference S010_ID. An entry with CFOP =
        // 5 links to the S010_CFOP row whose S010_ID is 5.
        builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.CFOP);
        builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.CFOP);
        // The other four dependents name their foreign key S010_ID, the same name as the principal
        // key.
        builder.HasMany(e => e.Movimentacoes_em_Vendas).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.S010_ID);
        builder.HasMany(e => e.NotasFiscais_Movimentos).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.S010_ID);
        builder.HasMany(e => e.R001_ProdutosComercializados_CFOP).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.S010_ID);
        builder.HasMany(e => e.T006_CupomNominalPorMovimento).WithOne(e => e.S010_CFOP).HasForeignKey(e => e.S010_ID);
        }
    }
