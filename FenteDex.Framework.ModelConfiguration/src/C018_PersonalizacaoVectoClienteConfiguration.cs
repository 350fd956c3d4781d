/*
 * Maps C018_PersonalizacaoVectoCliente onto its table with C018_ID as primary key and declares one
 * one-to-many relationship to the entities in Clientes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C018_PersonalizacaoVectoClienteConfiguration : IEntityTypeConfiguration<C018_PersonalizacaoVectoCliente>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C018_PersonalizacaoVectoClienteConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C018_PersonalizacaoVectoCliente> builder)
        {
            builder.ToTable("C018_PersonalizacaoVectoCliente");

            builder.HasKey(o => o.C018_ID);

            // The foreign key on the dependent side is also named C018_ID, so each Clientes
            // element belongs to the C018 row whose key equals its own C018_ID value.
            builder.HasMany(e => e.Clientes).WithOne(e => e.C018_PersonalizacaoVectoCliente).HasForeignKey(e => e.C018_ID);
        }
    }
}
