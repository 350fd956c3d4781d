//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps tank meter unloading records, links each record to a tank, and passes two sync
    /// properties to the NotMapped extension.
    /// </summary>
    public class L023_Descarga_MedidorTanqueConfiguration : IEntityTypeConfiguration<L023_Descarga_MedidorTanque>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L023_Descarga_MedidorTanqueConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L023_Descarga_MedidorTanque> builder)
        {
            builder.ToTable("L023_Descarga_MedidorTanque");

            // L023_ID is the primary key.
            builder.HasKey(o => o.L023_ID);

            // L023_IDTanque is the foreign key to the tank, and the tank side exposes the inverse
            // collection L023_Descarga_MedidorTanque.
            builder.HasOne(e => e.Tanques)
                    .WithMany(e => e.L023_Descarga_MedidorTanque)
                    .HasForeignKey(e => e.L023_IDTanque);


            // For each of these two properties, the NotMapped extension decides from the mode
            // stored at construction whether it is kept out of the model.
            builder.NotMapped(a => a.SynchPS_Stamp, eTypeLoadProperties);
            builder.NotMapped(a => a.Synch_ID, eTypeLoadProperties);

        }
    }
}
