/*
 * Maps S065_PrintClientSetup to the table of the same name and uses S065_ID as its primary key,
 * with no relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S065_PrintClientSetupConfiguration : IEntityTypeConfiguration<S065_PrintClientSetup>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// Takes a required argument, so the configuration must be created and applied explicitly.
    /// </summary>
    public S065_PrintClientSetupConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S065_PrintClientSetup> builder)
    {
        builder.ToTable("S065_PrintClientSetup");
        builder.HasKey(o => o.S065_ID);
    }
}
