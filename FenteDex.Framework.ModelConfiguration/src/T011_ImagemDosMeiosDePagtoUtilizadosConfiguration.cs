/*
 * Maps T011_ImagemDosMeiosDePagtoUtilizados to its table, keyed on T011_ID. It applies the shared
 * precision helper to T011_Valor and passes two properties, together with the stored mode, to the
 * NotMapped extension. It is the only configuration here whose Configure reads that mode.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class T011_ImagemDosMeiosDePagtoUtilizadosConfiguration : IEntityTypeConfiguration<T011_ImagemDosMeiosDePagtoUtilizados>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T011_ImagemDosMeiosDePagtoUtilizadosConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T011_ImagemDosMeiosDePagtoUtilizados> builder)
        {
            builder.ToTable("T011_ImagemDosMeiosDePagtoUtilizados");

            builder.HasKey(o => o.T011_ID);

            builder.Property(e => e.T011_Valor).HasTotalPrecision();
// SynchPS_Stamp and Synch_ID both go through the same extension with eTypeLoadProperties, so
// changing the mode passed to the constructor changes how both are handled.
builder.NotMapped<InfraStandard.Model.T011_ImagemDosMeiosDePagtoUtilizados>(a => a.SynchPS_Stamp, eTypeLoadProperties);
builder.NotMapped<InfraStandard.Model.T011_ImagemDosMeiosDePagtoUtilizados>(a => a.Synch_ID, eTypeLoadProperties);

        }
    }
}
