/*
 * Maps Configuracoes_do_PDV_Automacao to its accented table name, keyed by Codigo, with no
 * relationships or extension calls.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Configuracoes_do_PDV_AutomacaoConfiguration : IEntityTypeConfiguration<Configuracoes_do_PDV_Automacao>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Configuracoes_do_PDV_AutomacaoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Configuracoes_do_PDV_Automacao> builder)
        {
            builder.ToTable("Configurações do PDV - Automação");

            // Without HasColumnName the key column is named Codigo by convention, not Código as in
            // the sibling configurations, and nothing here marks it required or limits its length.
            builder.HasKey(o => o.Codigo);

        }
    }
}
