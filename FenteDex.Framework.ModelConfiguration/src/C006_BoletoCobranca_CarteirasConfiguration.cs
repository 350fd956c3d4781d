/*
 * Maps C006_BoletoCobranca_Carteiras onto the table of the same name for Entity Framework Core and
 * makes C006_ID its primary key; the constructor keeps the enum_NotMappedEFCore value it receives,
 * and Configure sets only the table and key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C006_BoletoCobranca_CarteirasConfiguration : IEntityTypeConfiguration<C006_BoletoCobranca_Carteiras>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C006_BoletoCobranca_CarteirasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C006_BoletoCobranca_Carteiras> builder)
        {
            builder.ToTable("C006_BoletoCobranca_Carteiras");

            builder.HasKey(o => o.C006_ID);
        }
    }
}
