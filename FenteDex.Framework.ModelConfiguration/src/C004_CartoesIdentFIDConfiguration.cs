/*
 * Maps C004_CartoesIdentFID onto the table of the same name for Entity Framework Core and makes
 * C004_ID its primary key; this configuration declares no relationships and no column mappings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C004_CartoesIdentFIDConfiguration : IEntityTypeConfiguration<C004_CartoesIdentFID>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C004_CartoesIdentFIDConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C004_CartoesIdentFID> builder)
        {
            builder.ToTable("C004_CartoesIdentFID");

            builder.HasKey(o => o.C004_ID);
        }
    }
}
