//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps reservation records to the L034_ReservaAbastecimento table. Their link to fiscal
    /// printers is configured from the printer side in Impressoras_FiscaisConfiguration.
    /// </summary>
    public class L034_ReservaAbastecimentoConfiguration : IEntityTypeConfiguration<L034_ReservaAbastecimento>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L034_ReservaAbastecimentoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L034_ReservaAbastecimento> builder)
        {
            builder.ToTable("L034_ReservaAbastecimento");

            // L034_ID is the primary key. The IDPDV foreign key is set only on the printer side.
            builder.HasKey(o => o.L034_ID);
        }
    }
}
