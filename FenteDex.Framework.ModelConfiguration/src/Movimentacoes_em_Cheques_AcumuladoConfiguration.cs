/*
 * Maps the accumulated check-movement table. Its primary key is the string CPF_CGC, not a numeric
 * code, and it has no NotMapped calls, so every property follows EF Core's default mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Movimentacoes_em_Cheques_AcumuladoConfiguration : IEntityTypeConfiguration<Movimentacoes_em_Cheques_Acumulado>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Movimentacoes_em_Cheques_AcumuladoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Movimentacoes_em_Cheques_Acumulado> builder)
        {
            builder.ToTable("Movimentações em Cheques - Acumulado");

            // A string key makes EF Core expect the application to supply the value, since it
            // generates no value for it on insert.
            builder.HasKey(o => o.CPF_CGC);

            // The key is required and capped at 18 characters, which also sets the size of the key
            // column EF Core uses when it creates the schema.
            builder.Property(p => p.CPF_CGC).HasMaxLength(18).IsRequired();
        }
    }
}
