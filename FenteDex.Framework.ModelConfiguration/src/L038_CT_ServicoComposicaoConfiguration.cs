//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L038_CT_ServicoComposicao entity to its table with a single-column primary key, and
    /// configures nothing else.
    /// </summary>
    public class L038_CT_ServicoComposicaoConfiguration : IEntityTypeConfiguration<L038_CT_ServicoComposicao>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L038_CT_ServicoComposicaoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L038_CT_ServicoComposicao> builder)
        {
            builder.ToTable("L038_CT_ServicoComposicao");

            // L038_ID identifies each row, and no relationships are declared from this side.
            builder.HasKey(o => o.L038_ID);
        }
    }
}
