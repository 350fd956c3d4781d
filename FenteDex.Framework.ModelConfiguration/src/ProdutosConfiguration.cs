/*
 * Maps the product entity to the "Produtos" table, keyed by a code of up to 14 characters in the
 * "Código" column. The stored mode is passed to the NotMapped extension for both sync properties.
 * Configure then lists the one-to-many relationships in which other entities refer to a product
 * through a foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class ProdutosConfiguration : IEntityTypeConfiguration<Produtos>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public ProdutosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Produtos> builder)
        {
            builder.ToTable("Produtos");
            builder.HasKey(o => o.Codigo);

            // Unlike the account code, this column has no IsRequired call, but EF Core treats a
            // primary key as non-nullable anyway.
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(14);
            // Both monetary values get the precision set by the HasTotalPrecision extension.
            builder.Property(e => e.Valor_Venda).HasTotalPrecision();
            builder.Property(e => e.ValorDePauta).HasTotalPrecision();

            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties, enum_NotMappedEFCore.Default);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties, enum_NotMappedEFCore.Default);
            
            builder.HasMany(e => e.Clientes_Valores_Personalizados).WithOne(e => e.Produtos).HasForeignKey(e => e.Produto);
            // Foreign key names differ by dependent: Produto, IDProduto, L035_IDProduto, and
            // IDCombustivel for Tanques. Each must match the property on that entity.
            builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.Produtos).HasForeignKey(e => e.IDProduto);
            builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.Produtos).HasForeignKey(e => e.Produto);
            builder.HasMany(e => e.L021_MC_Leituras).WithOne(e => e.Produtos).HasForeignKey(e => e.IDProduto);
            builder.HasMany(e => e.L022_MC_Tanques).WithOne(e => e.Produtos).HasForeignKey(e => e.IDProduto);
            builder.HasMany(e => e.L035_PersonalizacaoDePrecoNoBico).WithOne(e => e.Produtos).HasForeignKey(e => e.L035_IDProduto);
            builder.HasMany(e => e.R001_ProdutosComercializados_CFOP).WithOne(e => e.Produtos).HasForeignKey(e => e.IDProduto);
            builder.HasMany(e => e.S013_Produtos_ControleDeAlteracoes).WithOne(e => e.Produtos).HasForeignKey(e => e.IDProduto);
            builder.HasMany(e => e.Saldo_em_Estoque_Produtos).WithOne(e => e.Produtos).HasForeignKey(e => e.Produto);
            builder.HasMany(e => e.Tanques).WithOne(e => e.Produtos).HasForeignKey(e => e.IDCombustivel);
        }
    }
}
