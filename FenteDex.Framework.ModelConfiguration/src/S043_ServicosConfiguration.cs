/*
 * Maps S043_Servicos to its table with key S043_Id. Three boolean flags get a database default of
 * false, so a row inserted without those columns starts with every flag off.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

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
        // The services' own INSERTs (035 and 032 ServiceInfo) leave these flags to the database default.
        builder.Property(o => o.S043_IsSefazNFeDisponivel).HasDefaultValue(false);
        // When EF inserts a row whose flag is false, it leaves the column out because false is the
        // CLR default. The column default then stores the same false value.
        builder.Property(o => o.S043_IsSefazNFCeDisponivel).HasDefaultValue(false);
        builder.Property(o => o.S043_IsCertificadoVencido).HasDefaultValue(false);
    }
}
