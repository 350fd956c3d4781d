/*
 * Maps T025_Boleto_Solicitacoes to its table with a three-column composite key and no
 * relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T025_Boleto_SolicitacoesConfiguration : IEntityTypeConfiguration<T025_Boleto_Solicitacoes>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T025_Boleto_SolicitacoesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T025_Boleto_Solicitacoes> builder)
        {
            builder.ToTable("T025_Boleto_Solicitacoes");


            // Uniqueness covers the whole triple in this order, so the same T018_ID may appear
            // again under another T025_Tipo or T025_Estacao; for example, (x, y, 7) and (z, y, 7)
            // are distinct rows.
            builder.HasKey(o => new { o.T025_Tipo, o.T025_Estacao, o.T018_ID });
        }
    }
}
