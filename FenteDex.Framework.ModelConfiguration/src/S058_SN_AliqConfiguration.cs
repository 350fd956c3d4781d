/*
 * Maps S058_SN_Aliq to its table with S058_ID as the single primary key and declares nothing more.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S058_SN_AliqConfiguration : IEntityTypeConfiguration<S058_SN_Aliq>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// Callers must construct this with a value, since no parameterless constructor exists.
    /// </summary>
    public S058_SN_AliqConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S058_SN_Aliq> builder)
    {
        builder.ToTable("S058_SN_Aliq");
        builder.HasKey(o => o.S058_ID);
    }
}
