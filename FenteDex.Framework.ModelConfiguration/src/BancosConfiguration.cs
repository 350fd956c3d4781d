/*
 * Maps the Bancos entity to the Bancos table, keyed by Codigo. Codigo is stored in the required
 * Código column with at most three characters. It links one-to-many to Contas_Correntes rows
 * through their Banco property and to C006_BoletoCobranca_Carteiras rows through IDBanco.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class BancosConfiguration : IEntityTypeConfiguration<Bancos>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public BancosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Bancos> builder)
        {
            builder.ToTable("Bancos");
            builder.HasKey(o => o.Codigo);
            builder.Property(p => p.Codigo).HasColumnName("Código").HasMaxLength(3).IsRequired(true);
            builder.HasMany(e => e.Contas_Correntes).WithOne(e => e.Bancos).HasForeignKey(e => e.Banco);
            builder.HasMany(e => e.C006_BoletoCobranca_Carteiras).WithOne(e => e.Bancos).HasForeignKey(e => e.IDBanco);
        }
    }
}
