/*
 * Maps the NotasFiscais_Clientes entity to its table with Codigo as key, and links each client to
 * its movement records and to CTe records where it appears as tomador, remetente, expedidor or
 * recebedor. The constructor's mode reaches the stamp mapping, so one class can give different
 * models.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class NotasFiscais_ClientesConfiguration : IEntityTypeConfiguration<NotasFiscais_Clientes>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public NotasFiscais_ClientesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<NotasFiscais_Clientes> builder)
        {
            builder.ToTable("NotasFiscais_Clientes");
            builder.HasKey(o => o.Codigo);
            // Passes the stored mode and SynchPS to entity.NotMapped with the stamp selector.
            entity.NotMapped(builder, a => a.SynchPS_Stamp, typeLoad: eTypeLoadProperties, enum_NotMappedEFCore.SynchPS);




            builder.HasMany(e => e.NotasFiscais_Movimentos).WithOne(e => e.NotasFiscais_Clientes).HasForeignKey(e => e.Codigo_Cliente);


            // T023_CTe refers to clients four times, so each role names its own navigation pair
            // and key; EF Core cannot pair several relationships between two types by convention.
            builder.HasMany(e => e.T023_CTe_Tomador).WithOne(e => e.NotasFiscais_Clientes_Tomador).HasForeignKey(e => e.T023_Tomador_IDEntidade);
            builder.HasMany(e => e.T023_CTe_Remetente).WithOne(e => e.NotasFiscais_Clientes_Remetente).HasForeignKey(e => e.T023_Remetente_IDEntidade);
            builder.HasMany(e => e.T023_CTe_Expedidor).WithOne(e => e.NotasFiscais_Clientes_Expedidor).HasForeignKey(e => e.T023_Expedidor_IDEntidade);
            builder.HasMany(e => e.T023_CTe_Recebedor).WithOne(e => e.NotasFiscais_Clientes_Recebedor).HasForeignKey(e => e.T023_Recebedor_IDEntidade);
        }
    }
}
