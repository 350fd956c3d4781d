/*
 * Maps S018_CT_IBSCBS to its table with key S018_ID and sets the decimal size of its two reduction
 * percentages. It also makes the entity the principal of seven one-to-many relationships whose
 * dependents carry S018 foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S018_CT_IBSCBSConfiguration : IEntityTypeConfiguration<S018_CT_IBSCBS>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    public S018_CT_IBSCBSConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S018_CT_IBSCBS> builder)
    {
        builder.ToTable("S018_CT_IBSCBS");
        builder.HasKey(o => o.S018_ID);

        // Precision 10 with scale 2 allows eight digits before the point and two after, so
        // 99999999.99 is the largest value, and a value such as 12.345 does not keep its third
        // decimal place.
        builder
            .Property(x => x.S018_PercentualReducaoCBS)
            .HasPrecision(10, 2);

        builder
            .Property(x => x.S018_PercentualReducaoIBS)
            .HasPrecision(10, 2);

        builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.S018_CT_IBSCBS).HasForeignKey(e => e.S018_ID);

        builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.S018_CT_IBSCBS).HasForeignKey(e => e.S018_ID);

        builder.HasMany(e => e.Movimentacoes_em_Vendas).WithOne(e => e.S018_CT_IBSCBS).HasForeignKey(e => e.S018_ID);

        // The entry and exit links on products use separate keys and navigations, which makes them
        // two independent relationships to this same table.
        builder.HasMany(e => e.Produtos_Entrada).WithOne(e => e.S018_CT_IBSCBS_Entrada).HasForeignKey(e => e.S018_ID_Entrada);

        builder.HasMany(e => e.Produtos_Saida).WithOne(e => e.S018_CT_IBSCBS_Saida).HasForeignKey(e => e.S018_ID_Saida);

        builder.HasMany(e => e.T017_NFeEntradaITEMS).WithOne(e => e.S018_CT_IBSCBS).HasForeignKey(e => e.S018_ID);

        builder.HasMany(e => e.T023_CTe).WithOne(e => e.S018_CT_IBSCBS).HasForeignKey(e => e.S018_ID);
    }
}
