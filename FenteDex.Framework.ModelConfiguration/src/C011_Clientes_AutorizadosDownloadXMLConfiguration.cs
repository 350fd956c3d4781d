/*
 * Maps C011_Clientes_AutorizadosDownloadXML onto the table of the same name for Entity Framework
 * Core and makes C011_Id its primary key, with no relationships or column mappings declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C011_Clientes_AutorizadosDownloadXMLConfiguration : IEntityTypeConfiguration<C011_Clientes_AutorizadosDownloadXML>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C011_Clientes_AutorizadosDownloadXMLConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C011_Clientes_AutorizadosDownloadXML> builder)
        {
            builder.ToTable("C011_Clientes_AutorizadosDownloadXML");

            // HasKey makes C011_Id the identity Entity Framework Core tracks, so two rows with the
            // same C011_Id cannot both be tracked by one context.
            builder.HasKey(o => o.C011_Id);
        }
    }
}
