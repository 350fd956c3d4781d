/*
 * Maps S017_CST_IBSCBS to its table with key S017_ID and makes it the principal of seven
 * one-to-many relationships; in each one the dependent holds an S017 key as its foreign key and
 * has a navigation back to this entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S017_CST_IBSCBSConfiguration : IEntityTypeConfiguration<S017_CST_IBSCBS>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    public S017_CST_IBSCBSConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S017_CST_IBSCBS> builder)
    {
        builder.ToTable("S017_CST_IBSCBS");
        builder.HasKey(o => o.S017_ID);

        builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.S017_CST_IBSCBS).HasForeignKey(e => e.S017_ID);

        builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.S017_CST_IBSCBS).HasForeignKey(e => e.S017_ID);

        builder.HasMany(e => e.Movimentacoes_em_Vendas).WithOne(e => e.S017_CST_IBSCBS).HasForeignKey(e => e.S017_ID);

        // Products point here twice, through S017_ID_Entrada and S017_ID_Saida. Pairing each
        // collection with its own navigation and key keeps these as two separate relationships, so
        // a product can reference different rows for entry and exit.
        builder.HasMany(e => e.Produtos_Entrada).WithOne(e => e.S017_CST_IBSCBS_Entrada).HasForeignKey(e => e.S017_ID_Entrada);

        builder.HasMany(e => e.Produtos_Saida).WithOne(e => e.S017_CST_IBSCBS_Saida).HasForeignKey(e => e.S017_ID_Saida);

        builder.HasMany(e => e.T017_NFeEntradaITEMS).WithOne(e => e.S017_CST_IBSCBS).HasForeignKey(e => e.S017_ID);

        builder.HasMany(e => e.T023_CTe).WithOne(e => e.S017_CST_IBSCBS).HasForeignKey(e => e.S017_ID);
    }
}
