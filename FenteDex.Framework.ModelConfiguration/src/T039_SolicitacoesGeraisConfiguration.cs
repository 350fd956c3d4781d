/*
 * Maps T039_SolicitacoesGerais to its table with the single-column key T039_ID and declares no
 * relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T039_SolicitacoesGeraisConfiguration : IEntityTypeConfiguration<T039_SolicitacoesGerais>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T039_SolicitacoesGeraisConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        /// <summary>
        /// EF Core calls Configure while building the model, not on each query, so the result is
        /// reused until the model is built again.
        /// </summary>
        public void Configure(EntityTypeBuilder<T039_SolicitacoesGerais> builder)
        {
            builder.ToTable("T039_SolicitacoesGerais");


            builder.HasKey(o => o.T039_ID);
        }
    }
}
