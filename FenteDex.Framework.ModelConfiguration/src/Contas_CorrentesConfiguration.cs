/*
 * Maps Contas_Correntes to the table Contas Correntes, keyed by Codigo in column Código. It links
 * an account to its credit cards, bank slip models, and card and cheque movements, each through a
 * Conta_Corrente foreign key on the child.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Contas_CorrentesConfiguration : IEntityTypeConfiguration<Contas_Correntes>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Contas_CorrentesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Contas_Correntes> builder)
        {
            builder.ToTable("Contas Correntes");

            builder.HasKey(o => o.Codigo);

            // HasMaxLength(3) caps the account code at three characters, so 001 fits but 1001 does
            // not; each child's Conta_Corrente holds one of these codes.
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(3).IsRequired();

            #region "DECLARAÇÃO - Propriedades IEnumerable e ICollection"

            builder.HasMany(e => e.Cartoes_de_Credito)
                .WithOne(e => e.Contas_Correntes)
                .HasForeignKey(e => e.Conta_Corrente)
                ;
            builder.HasMany(e => e.Modelo_Boletos_Bancarios)
                .WithOne(e => e.Contas_Correntes)
                .HasForeignKey(e => e.Conta_Corrente)
                ;
            builder.HasMany(e => e.Movimentacoes_em_Cartoes_de_Credito)
                .WithOne(e => e.Contas_Correntes)
                .HasForeignKey(e => e.Conta_Corrente)
                ;
            // Movimentacoes_em_Cheques is also linked to Clientes through IDCliente, so a cheque
            // movement row carries two foreign keys.
            builder.HasMany(e => e.Movimentacoes_em_Cheques)
                .WithOne(e => e.Contas_Correntes)
                .HasForeignKey(e => e.Conta_Corrente)
                ;
            #endregion
        }
    }
}
