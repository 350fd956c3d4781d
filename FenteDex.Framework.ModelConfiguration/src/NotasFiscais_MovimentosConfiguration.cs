/*
 * Maps the NotasFiscais_Movimentos entity to its table keyed by Codigo. It sets the column
 * precision of its monetary values and links it to its items, requests, transporters and
 * referenced documents, and to one-to-one return, CTe and MDFe records. As in the client
 * configuration, the mode passed at construction is forwarded when the export stamp is mapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class NotasFiscais_MovimentosConfiguration : IEntityTypeConfiguration<NotasFiscais_Movimentos>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public NotasFiscais_MovimentosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<NotasFiscais_Movimentos> builder)
        {
            builder.ToTable("NotasFiscais_Movimentos");
            builder.HasKey(o => o.Codigo);
            // All twelve value properties go through the same HasTotalPrecision helper, so their
            // column types change together when it changes; a new monetary property needs the same
            // call to match.
            builder.Property(e => e.ValorBaseCalculoICMSRetido).HasTotalPrecision();
            builder.Property(e => e.ValorICMSRetido).HasTotalPrecision();
            builder.Property(e => e.ValorBaseDeCalculoDoICMS).HasTotalPrecision();
            builder.Property(e => e.ValorDoICMS).HasTotalPrecision();
            builder.Property(e => e.ValorFrete).HasTotalPrecision();
            builder.Property(e => e.ValorSeguro).HasTotalPrecision();
            builder.Property(e => e.ValorDesconto).HasTotalPrecision();
            builder.Property(e => e.ValorOutrasDespesasAcessorias).HasTotalPrecision();
            builder.Property(e => e.ValorIPI).HasTotalPrecision();
            builder.Property(e => e.ValorTotalDosProdutos).HasTotalPrecision();
            builder.Property(e => e.ValorTotalDaNota).HasTotalPrecision();
            builder.Property(e => e.ValorDePauta_VU).HasTotalPrecision();
            // Unlike the client mapping, this stamp is paired with SynchExport rather than
            // SynchPS.
            entity.NotMapped(builder, a => a.SynchExport_Stamp, typeLoad: eTypeLoadProperties, enum_NotMappedEFCore.SynchExport);




            // For one-to-one links EF Core cannot tell which side is dependent, so the generic
            // HasForeignKey names the type holding the key column that refers back to this
            // movement.
            builder.HasOne(e => e.T009_Nfe_Retornos).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey<T009_Nfe_Retornos>(e => e.T009_IDNF);
            builder.HasOne(e => e.T023_CTe).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey<T023_CTe>(e => e.IDNF);
            builder.HasOne(e => e.T024_MDFe).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey<T024_MDFe>(e => e.IDNF);

            builder.HasMany(e => e.NotasFiscais_Itens).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey(e => e.Codigo_NF);


            builder.HasMany(e => e.T008_Nfe_Solicitacoes).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey(e => e.T008_IDNF);

            // The three NFSaida collections each use a column named IDNF on their own table, so
            // the names do not clash.
            builder.HasMany(e => e.T013_NFSaida_Transportadores).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey(e => e.IDNF);
            builder.HasMany(e => e.T014_NFSaida_CFReferenciado).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey(e => e.IDNF);
            builder.HasMany(e => e.T015_NFSaida_NFReferenciada).WithOne(e => e.NotasFiscais_Movimentos).HasForeignKey(e => e.IDNF);
        }
    }
}
