//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L035_PersonalizacaoDePrecoNoBico entity to its table with a single-column key. No
    /// relationships or column renames are configured in this class.
    /// </summary>
    public class L035_PersonalizacaoDePrecoNoBicoConfiguration : IEntityTypeConfiguration<L035_PersonalizacaoDePrecoNoBico>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L035_PersonalizacaoDePrecoNoBicoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L035_PersonalizacaoDePrecoNoBico> builder)
        {
            builder.ToTable("L035_PersonalizacaoDePrecoNoBico");

            // L035_ID is the only key column.
            builder.HasKey(o => o.L035_ID);
        }
    }
}
