/*
 * Maps T012_ImagemDosMeiosDeTrocoUtilizados to its table, keyed on T012_ID, and sets T012_Valor
 * through the shared precision helper.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class T012_ImagemDosMeiosDeTrocoUtilizadosConfiguration : IEntityTypeConfiguration<T012_ImagemDosMeiosDeTrocoUtilizados>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T012_ImagemDosMeiosDeTrocoUtilizadosConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T012_ImagemDosMeiosDeTrocoUtilizados> builder)
        {
            builder.ToTable("T012_ImagemDosMeiosDeTrocoUtilizados");

            builder.HasKey(o => o.T012_ID);

            // No property here goes through NotMapped, unlike in
            // T011_ImagemDosMeiosDePagtoUtilizados, so the remaining properties follow EF Core
            // conventions.
            builder.Property(e => e.T012_Valor).HasTotalPrecision();
        }
    }
}
