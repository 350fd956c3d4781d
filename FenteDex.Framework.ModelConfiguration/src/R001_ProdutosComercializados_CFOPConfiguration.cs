/*
 * Maps the R001_ProdutosComercializados_CFOP entity to a table of the same name with R001_ID as
 * the primary key and leaves the other columns to EF Core conventions. Its link to Produtos is
 * declared from the product side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class R001_ProdutosComercializados_CFOPConfiguration : IEntityTypeConfiguration<R001_ProdutosComercializados_CFOP>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public R001_ProdutosComercializados_CFOPConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<R001_ProdutosComercializados_CFOP> builder)
        {
            builder.ToTable("R001_ProdutosComercializados_CFOP");
            builder.HasKey(o => o.R001_ID);
        }
    }
}
