/*
 * Maps T009_Nfe_Retornos to its table, keyed on T009_IDNF alone.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T009_Nfe_RetornosConfiguration : IEntityTypeConfiguration<T009_Nfe_Retornos>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T009_Nfe_RetornosConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T009_Nfe_Retornos> builder)
        {
            builder.ToTable("T009_Nfe_Retornos");

            // T008_Nfe_Solicitacoes keys on IDNF plus Tipo and Estacao, but this table allows only
            // one row for each T009_IDNF value.
            builder.HasKey(o => o.T009_IDNF);

        }
    }
}
