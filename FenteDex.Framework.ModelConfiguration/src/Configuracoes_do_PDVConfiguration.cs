/*
 * Maps Configuracoes_do_PDV to the table Configurações do PDV with ID as primary key. No column
 * rename is given, so the key column keeps the property name ID by convention, and no
 * relationships are declared here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Extensions;

namespace FenteDex.Framework.Model.Configuration
{
    public class Configuracoes_do_PDVConfiguration : IEntityTypeConfiguration<Configuracoes_do_PDV>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public Configuracoes_do_PDVConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<Configuracoes_do_PDV> builder)
        {
            builder.ToTable("Configurações do PDV");

            builder.HasKey(o => o.ID);
        }
    }
}
