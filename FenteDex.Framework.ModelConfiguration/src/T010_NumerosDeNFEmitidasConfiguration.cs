/*
 * Maps T010_NumerosDeNFEmitidas to its table with a composite key.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T010_NumerosDeNFEmitidasConfiguration : IEntityTypeConfiguration<T010_NumerosDeNFEmitidas>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T010_NumerosDeNFEmitidasConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T010_NumerosDeNFEmitidas> builder)
        {
            builder.ToTable("T010_NumerosDeNFEmitidas");

            // T010_ID alone is not unique. For example, ID 5 may appear once with IDModelo 1 and
            // again with IDModelo 2, because only the pair must differ.
            builder.HasKey(o => new { o.T010_ID, o.IDModelo });

        }
    }
}
