/*
 * Maps T006_CupomNominalPorMovimento to its table, keyed on T006_ID, and makes it the principal of
 * three one-to-many relationships.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T006_CupomNominalPorMovimentoConfiguration : IEntityTypeConfiguration<T006_CupomNominalPorMovimento>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T006_CupomNominalPorMovimentoConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T006_CupomNominalPorMovimento> builder)
        {
            builder.ToTable("T006_CupomNominalPorMovimento");

            builder.HasKey(o => o.T006_ID);

            // Movimentacoes_em_Cartoes_de_Credito, Movimentacoes_em_Cheques and Contas_a_Receber
            // each carry a T006_ID foreign key and a navigation back to the cupom. The three
            // relationships are configured independently, so adding or removing one leaves the
            // others unchanged.
            builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito)
                .WithOne(e => e.T006_CupomNominalPorMovimento)
                .HasForeignKey(e => e.T006_ID);

            builder.HasMany(e => e.Movimentacoes_em_Cheques)
                .WithOne(e => e.T006_CupomNominalPorMovimento)
                .HasForeignKey(e => e.T006_ID);

            // Because each dependent type has its own T006_ID, EF Core can load all three
            // collections for one cupom by matching that single key value.
            builder.HasMany(e => e.Contas_a_Receber)
                .WithOne(e => e.T006_CupomNominalPorMovimento)
                .HasForeignKey(e => e.T006_ID);

        }
    }
}
