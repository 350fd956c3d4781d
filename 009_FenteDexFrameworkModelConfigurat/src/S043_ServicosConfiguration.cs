using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

/// <summary>
/// Maps the services table to a fixed table name with a single-column key.
/// </summary>
public class S043_ServicosConfiguration : IEntityTypeConfiguration<S043_Servicos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    public S043_ServicosConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S043_Servicos> builder)
    {
        builder.ToTable("S043_Servicos");
        builder.HasKey(o => o.S043_Id);
    }
}
