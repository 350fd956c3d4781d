/*
 * Maps T008_Nfe_Solicitacoes to its table with a three-part key.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T008_Nfe_SolicitacoesConfiguration : IEntityTypeConfiguration<T008_Nfe_Solicitacoes>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T008_Nfe_SolicitacoesConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T008_Nfe_Solicitacoes> builder)
        {
            builder.ToTable("T008_Nfe_Solicitacoes");

            // Only the full triple of T008_IDNF, T008_Tipo and T008_Estacao must be unique, and
            // the key columns follow that order. The same IDNF may appear again with a different
            // Tipo or Estacao.
            builder.HasKey(o => new { o.T008_IDNF, o.T008_Tipo, o.T008_Estacao});

        }
    }
}
