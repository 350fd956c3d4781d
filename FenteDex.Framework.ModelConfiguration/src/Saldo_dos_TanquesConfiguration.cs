/*
 * Maps Saldo_dos_Tanques to the table named Saldo dos Tanques, keyed on Codigo, and leaves every
 * other column to EF Core conventions.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class Saldo_dos_TanquesConfiguration : IEntityTypeConfiguration<Saldo_dos_Tanques>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Saldo_dos_TanquesConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Saldo_dos_Tanques> builder)
        {
            // The table name contains spaces, so it is given verbatim, and the provider quotes it
            // in generated SQL instead of deriving a name from the class.
            builder.ToTable("Saldo dos Tanques");

            builder.HasKey(o => o.Codigo);

        }
    }
}
