/*
 * Maps the T046_CT_ProdutosPerigosos entity to a table of the same name with T046_ID as its
 * primary key, and configures no relationships here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T046_CT_ProdutosPerigososConfiguration : IEntityTypeConfiguration<T046_CT_ProdutosPerigosos>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public T046_CT_ProdutosPerigososConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T046_CT_ProdutosPerigosos> builder)
        {
            builder.ToTable("T046_CT_ProdutosPerigosos");

            // T046_ID alone identifies a row, so EF Core will not track two instances with the
            // same value.
            builder.HasKey(o => o.T046_ID);
        }

    }
}
