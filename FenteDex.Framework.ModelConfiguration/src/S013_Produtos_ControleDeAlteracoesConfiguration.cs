/*
 * Maps the S013_Produtos_ControleDeAlteracoes entity to the table of the same name with S013_ID as
 * its single primary key; it declares no relationships or column settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S013_Produtos_ControleDeAlteracoesConfiguration : IEntityTypeConfiguration<S013_Produtos_ControleDeAlteracoes>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// A value must be passed in, so EF's assembly scan will not build this class; create it with
    /// new and apply it explicitly.
    /// </summary>
    public S013_Produtos_ControleDeAlteracoesConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S013_Produtos_ControleDeAlteracoes> builder)
    {
        builder.ToTable("S013_Produtos_ControleDeAlteracoes");
        builder.HasKey(o => o.S013_ID);
    }
}
