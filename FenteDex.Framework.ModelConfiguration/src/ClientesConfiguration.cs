/*
 * Maps the Clientes entity to the Clientes table for Entity Framework Core. The key Codigo is
 * stored in the required column Código, limited to 6. SynchPS_Stamp is handed to the NotMapped
 * extension with the mode chosen at construction. Each child collection is tied back to the client
 * through its own foreign key property. EF Core calls Configure while it builds the model, so
 * changes here only take effect when the model is built again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class ClientesConfiguration : IEntityTypeConfiguration<Clientes>
    {
        /// <summary>
        /// Mode passed to the NotMapped extension; it is set once by the constructor and read only
        /// inside Configure.
        /// </summary>
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        /// <summary>
        /// There is no parameterless constructor, so an instance must be created with a mode and
        /// registered explicitly, for example through ApplyConfiguration.
        /// </summary>
        public ClientesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Clientes> builder)
        {
            builder.ToTable("Clientes");

            builder.HasKey(o => o.Codigo);

            // With HasMaxLength(6) a code of six characters such as 000123 fits and a seventh
            // character does not; IsRequired keeps the column non-nullable.
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(6).IsRequired();

            //EXTENSIONS
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);

            #region "DECLARAÇÃO - Propriedades IEnumerable e ICollection"

            // The foreign key property name differs per child type (IDCliente, Cliente_Id,
            // C013_IDCliente, Cliente, L035_IDCliente), and each must match the property declared
            // on that child's class; all of them reference Codigo.
            builder.HasMany(e => e.C001_Clientes_DiasDeFaturamento)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.IDCliente)
                ;
            builder.HasMany(e => e.C011_Clientes_AutorizadosDownloadXML)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente_Id)
                ;
            builder.HasMany(e => e.C013_CartoesFidelidade)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.C013_IDCliente)
                ;
            builder.HasMany(e => e.Clientes_Valores_Personalizados)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.Contas_a_Receber)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.Dependentes)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.Faturas)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.L035_PersonalizacaoDePrecoNoBico)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.L035_IDCliente)
                ;
            builder.HasMany(e => e.Movimentacoes_em_Cheques)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.IDCliente)
                ;
            builder.HasMany(e => e.Movimentacoes_em_Vendas)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.Movimentacoes_em_Vendas)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.Cliente)
                ;
            builder.HasMany(e => e.T018_BoletosEmitidos)
                .WithOne(e => e.Clientes)
                .HasForeignKey(e => e.IDCliente)
                ;
            #endregion
        }
    }
}
