/*
 * Maps the T048_CT_DocumentosAnterior entity for Entity Framework Core: its table name, its
 * primary key and a one-to-many link to T015_NFSaida_NFReferenciada rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T048_CT_DocumentosAnteriorConfiguration : IEntityTypeConfiguration<T048_CT_DocumentosAnterior>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T048_CT_DocumentosAnteriorConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T048_CT_DocumentosAnterior> builder)
        {
            builder.ToTable("T048_CT_DocumentosAnterior");

            builder.HasKey(o => o.T048_ID);

            // The dependent T015_NFSaida_NFReferenciada carries T048_ID as its foreign key here.
            // It is also linked to T044_CT_Passagem in the same way, so it holds one foreign key
            // per parent.
            builder
                .HasMany(e => e.T015_NFSaida_NFReferenciada)
                .WithOne(e => e.T048_CT_DocumentosAnterior)
                .HasForeignKey(e => e.T048_ID);
        }

    }
}
