/*
 * Maps S019_CartaoTipoDF to its table with key S019_Id and links it one-to-many to
 * Cartoes_de_Credito rows, which hold S019_Id as their foreign key and point back through
 * S019_CartaoTipoDF.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S019_CartaoTipoDFConfiguration : IEntityTypeConfiguration<S019_CartaoTipoDF>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    public S019_CartaoTipoDFConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S019_CartaoTipoDF> builder)
    {
        builder.ToTable("S019_CartaoTipoDF");
        // The key is spelled S019_Id, with a lowercase d, and the dependent's foreign key uses
        // that same name.
        builder.HasKey(o => o.S019_Id);

        builder.HasMany(e => e.Cartoes_de_Credito).WithOne(e => e.S019_CartaoTipoDF).HasForeignKey(e => e.S019_Id);
    }
}
