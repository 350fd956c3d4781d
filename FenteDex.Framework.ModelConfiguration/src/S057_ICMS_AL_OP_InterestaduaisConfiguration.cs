/*
 * Maps S057_ICMS_AL_OP_Interestaduais to the table of the same name with S057_ID as its primary
 * key; nothing else is configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S057_ICMS_AL_OP_InterestaduaisConfiguration : IEntityTypeConfiguration<S057_ICMS_AL_OP_Interestaduais>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// The value must be given at construction, so EF's assembly scan skips this class.
    /// </summary>
    public S057_ICMS_AL_OP_InterestaduaisConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S057_ICMS_AL_OP_Interestaduais> builder)
    {
        builder.ToTable("S057_ICMS_AL_OP_Interestaduais");
        builder.HasKey(o => o.S057_ID);
    }
}
