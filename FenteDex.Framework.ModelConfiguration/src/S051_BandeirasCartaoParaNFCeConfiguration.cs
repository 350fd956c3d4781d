/*
 * Maps S051_BandeirasCartaoParaNFCe to its table with key S051_ID and links it one-to-many to
 * Cartoes_de_Credito rows. Those rows use S051_ID as their foreign key and navigate back through
 * S051_BandeirasCartaoParaNFCe.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S051_BandeirasCartaoParaNFCeConfiguration : IEntityTypeConfiguration<S051_BandeirasCartaoParaNFCe>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// Because the constructor takes an argument, this class has to be created and applied by hand.
    /// </summary>
    public S051_BandeirasCartaoParaNFCeConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S051_BandeirasCartaoParaNFCe> builder)
    {
        builder.ToTable("S051_BandeirasCartaoParaNFCe");
        builder.HasKey(o => o.S051_ID);

        builder.HasMany(e => e.Cartoes_de_Credito).WithOne(e => e.S051_BandeirasCartaoParaNFCe).HasForeignKey(e => e.S051_ID);
    }
}
