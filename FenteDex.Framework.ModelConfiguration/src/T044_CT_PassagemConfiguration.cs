/*
 * Maps the T044_CT_Passagem entity for Entity Framework Core: its table name, its primary key and
 * a one-to-many link to T015_NFSaida_NFReferenciada.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T044_CT_PassagemConfiguration : IEntityTypeConfiguration<T044_CT_Passagem>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T044_CT_PassagemConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T044_CT_Passagem> builder)
        {
            builder.ToTable("T044_CT_Passagem");

            builder.HasKey(o => o.T044_ID);

            // Naming both navigations makes EF Core treat them as one relationship, with the
            // T044_ID column on the T015 side holding the parent key.
            builder
                .HasMany(e => e.T015_NFSaida_NFReferenciada)
                .WithOne(e => e.T044_CT_Passagem)
                .HasForeignKey(e => e.T044_ID);
        }

    }
}
