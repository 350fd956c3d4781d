/*
 * Maps the C003_UnidadesDeMedida entity onto its table for Entity Framework Core. Configure names
 * the table, makes C003_Unidade the primary key and declares five one-to-many relationships, and
 * each dependent points back through its own property named Unidade. The instance is built with an
 * enum_NotMappedEFCore value and then receives the entity builder while the model is built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C003_UnidadesDeMedidaConfiguration : IEntityTypeConfiguration<C003_UnidadesDeMedida>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C003_UnidadesDeMedidaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C003_UnidadesDeMedida> builder)
        {
            builder.ToTable("C003_UnidadesDeMedida");

            builder.HasKey(o => o.C003_Unidade);

            // A dependent row whose Unidade equals a C003_Unidade value is linked to that row and
            // appears in the matching collection, here Lista_Entradas_Combustiveis.
            builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.C003_UnidadesDeMedida).HasForeignKey(e => e.Unidade);
            builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.C003_UnidadesDeMedida).HasForeignKey(e => e.Unidade);
            builder.HasMany(e => e.Movimentacoes_em_Vendas).WithOne(e => e.C003_UnidadesDeMedida).HasForeignKey(e => e.Unidade);
            builder.HasMany(e => e.Produtos).WithOne(e => e.C003_UnidadesDeMedida).HasForeignKey(e => e.Unidade);
            builder.HasMany(e => e.Tanques).WithOne(e => e.C003_UnidadesDeMedida).HasForeignKey(e => e.Unidade);
        }
    }
}
