/*
 * Maps Contas_a_Receber to the table Contas a Receber, keyed by the required column Código. Its
 * rows are children of Clientes through their Cliente foreign key, as declared in the Clientes
 * configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Contas_a_ReceberConfiguration : IEntityTypeConfiguration<Contas_a_Receber>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Contas_a_ReceberConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Contas_a_Receber> builder)
        {
            builder.ToTable("Contas a Receber");

            builder.HasKey(o => o.Codigo);

            builder.Property(p => p.Codigo).HasColumnName("Código").IsRequired();

            //EXTENSIONS
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            // This is the same pair of properties as in Contas_a_Pagar, each handed to the
            // NotMapped extension with the mode stored at construction.
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);

        }
    }
}
