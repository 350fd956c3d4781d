/*
 * Maps C013_CartoesFidelidade onto the table of the same name for Entity Framework Core and makes
 * C013_ID its primary key, with no relationships declared; the enum_NotMappedEFCore value given to
 * the constructor is kept in a private property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Data.Entity.Infrastructure.Pluralization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C013_CartoesFidelidadeConfiguration : IEntityTypeConfiguration<C013_CartoesFidelidade>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public C013_CartoesFidelidadeConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C013_CartoesFidelidade> builder)
        {
            builder.ToTable("C013_CartoesFidelidade");

            builder.HasKey(o => o.C013_ID);
        }
    }
}
