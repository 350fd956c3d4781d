/*
 * Maps the chart-of-accounts entity to the "Plano de Contas" table in Entity Framework Core, keyed
 * by a code of up to 12 characters in the "Código" column. The constructor stores a mode that is
 * later passed to the NotMapped extension for the sync stamp property, so one class can serve
 * different model setups. Configure then declares the one-to-many relationships in which other
 * entities refer to an account through a foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Plano_de_ContasConfiguration : IEntityTypeConfiguration<Plano_de_Contas>
    {
        /// <summary>
        /// Set only by the constructor and read in Configure, so the mode is fixed before EF Core
        /// builds the model.
        /// </summary>
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Plano_de_ContasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Plano_de_Contas> builder)
        {
            // The table name contains spaces and must match the database name exactly.
            builder.ToTable("Plano de Contas");
            builder.HasKey(o => o.Codigo);

            // The stored column name has an accent, so it differs from the property name; the
            // length of 12 and the required flag shape the key column.
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(12).IsRequired();

            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties, enum_NotMappedEFCore.Default);
            
            // Each call ties a collection on the account to one navigation on the dependent side,
            // whose named property holds the account code as the foreign key.
            builder.HasMany(e => e.Boletim_de_Caixa).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            // Fornecedores refers to accounts twice, through Plano_Conta and Plano_Conta_Servico;
            // naming each navigation pair explicitly keeps EF Core from mixing up the two
            // relationships.
            builder.HasMany(e => e.Fornecedores_Servico).WithOne(e => e.Plano_de_Contas_Servico).HasForeignKey(e => e.Plano_Conta_Servico);
            builder.HasMany(e => e.Fornecedores).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Funcionarios).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Cartoes_de_Credito_Juros).WithOne(e => e.Plano_de_Contas_Juros).HasForeignKey(e => e.Plano_Conta_Juros);
            builder.HasMany(e => e.Cartoes_de_Credito).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Contas_a_Pagar).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Contas_Correntes).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Contas_Correntes_Custodia).WithOne(e => e.Plano_de_Contas_Custodia).HasForeignKey(e => e.PC_Custodia);
            builder.HasMany(e => e.Grupos_Custo).WithOne(e => e.Plano_de_Contas_Custo).HasForeignKey(e => e.Plano_Conta_Custo);
            builder.HasMany(e => e.Grupos_Estoque).WithOne(e => e.Plano_de_Contas_Estoque).HasForeignKey(e => e.Plano_Conta_Estoque);
            builder.HasMany(e => e.Grupos_Venda).WithOne(e => e.Plano_de_Contas_Venda).HasForeignKey(e => e.Plano_Conta_Venda);
            builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito_Juros).WithOne(e => e.Plano_de_Contas_Juros).HasForeignKey(e => e.Plano_Conta_Juros);
            builder.HasMany(e => e.Movimentacoes_em_Cheques).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Lista_Entradas_Combustiveis).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Lista_Entradas_Produtos).WithOne(e => e.Plano_de_Contas).HasForeignKey(e => e.Plano_Conta);
            builder.HasMany(e => e.Tanques_Custo).WithOne(e => e.Plano_de_Contas_Custo).HasForeignKey(e => e.Plano_Conta_Custo);
            builder.HasMany(e => e.Tanques_Estoque).WithOne(e => e.Plano_de_Contas_Estoque).HasForeignKey(e => e.Plano_Conta_Estoque);
            builder.HasMany(e => e.Tanques_Venda).WithOne(e => e.Plano_de_Contas_Venda).HasForeignKey(e => e.Plano_Conta_Venda);
        }
    }
}
