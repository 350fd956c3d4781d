/*
 * Maps Boletim_de_Caixa to the "Boletim de Caixa" table, with Codigo as the required key in the
 * Código column. Whether the two synchronization properties belong to the model is decided by the
 * mode passed to the constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Boletim_de_CaixaConfiguration : IEntityTypeConfiguration<Boletim_de_Caixa>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public Boletim_de_CaixaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<Boletim_de_Caixa> builder)
        {
            builder.ToTable("Boletim de Caixa");
            builder.HasKey(o => o.Codigo);
            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired(true);

            // Both properties stay mapped only when this configuration was built with
            // isToSynchronize; with any other mode NotMapped ignores them, so they are neither
            // read nor written.
            builder.NotMapped(a => a.SynchPS_Stamp, this.eTypeLoadProperties, enum_NotMappedEFCore.isToSynchronize);
            builder.NotMapped(a => a.Synch_ID, this.eTypeLoadProperties, enum_NotMappedEFCore.isToSynchronize);
        }
    }
}
