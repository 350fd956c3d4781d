//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps tank meter inventory readings to their table and links each reading to one tank.
    /// </summary>
    public class L015_Inventario_MedidorTanqueConfiguration : IEntityTypeConfiguration<L015_Inventario_MedidorTanque>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L015_Inventario_MedidorTanqueConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L015_Inventario_MedidorTanque> builder)
        {
            builder.ToTable("L015_Inventario_MedidorTanque");

            // L015_ID is the single-column primary key. No column rename is set here.
            builder.HasKey(o => o.L015_ID);

            // The relationship is set from the dependent side. L015_IDTanque holds the tank key,
            // and the tank exposes the matching collection L015_Inventario_MedidorTanque.
            builder.HasOne(e => e.Tanques)
                    .WithMany(e => e.L015_Inventario_MedidorTanque)
                    .HasForeignKey(e => e.L015_IDTanque);
        }
    }
}
