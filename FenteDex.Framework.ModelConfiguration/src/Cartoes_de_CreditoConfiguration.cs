/*
 * Maps Cartoes_de_Credito onto the table Cartões de Crédito, binds its key Codigo to the column
 * Código, and declares two one-to-many relationships: Movimentacoes_em_Cartoes_de_Credito entities
 * reference it through Cartão and R011_Cartao_TEF entities through ID_Cartao.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class Cartoes_de_CreditoConfiguration : IEntityTypeConfiguration<Cartoes_de_Credito>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Cartoes_de_CreditoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Cartoes_de_Credito> builder)
        {
            // The table name has spaces and accented letters and differs from the class name, so
            // it is given explicitly; Entity Framework Core delimits it when generating SQL.
            builder.ToTable("Cartões de Crédito");
            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo)
                .HasColumnName("Código").IsRequired();

            builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito)
                .WithOne(e => e.Cartoes_de_Credito)
                .HasForeignKey(e => e.Cartão);

            builder.HasMany(e => e.R011_Cartao_TEF)
                .WithOne(e => e.Cartoes_de_Credito)
                .HasForeignKey(e => e.ID_Cartao);
        }
    }
}
