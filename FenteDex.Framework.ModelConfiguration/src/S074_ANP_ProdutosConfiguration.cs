/*
 * Maps S074_ANP_Produtos to its table with S074_ID as the primary key and configures no
 * relationships or columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S074_ANP_ProdutosConfiguration : IEntityTypeConfiguration<S074_ANP_Produtos>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    /// <summary>
    /// Without a parameterless constructor, this class is applied only when a caller creates it.
    /// </summary>
    public S074_ANP_ProdutosConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S074_ANP_Produtos> builder)
    {
        builder.ToTable("S074_ANP_Produtos");
        builder.HasKey(o => o.S074_ID);
    }
}
