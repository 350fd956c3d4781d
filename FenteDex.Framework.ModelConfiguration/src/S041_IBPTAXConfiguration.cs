/*
 * Maps S041_IBPTAX to its own table with S041_ID as the primary key; no relationships or column
 * settings are declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S041_IBPTAXConfiguration : IEntityTypeConfiguration<S041_IBPTAX>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// There is no parameterless constructor, so the caller must create this configuration and
    /// supply the value.
    /// </summary>
    public S041_IBPTAXConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S041_IBPTAX> builder)
    {
        builder.ToTable("S041_IBPTAX");
        builder.HasKey(o => o.S041_ID);
    }
}
