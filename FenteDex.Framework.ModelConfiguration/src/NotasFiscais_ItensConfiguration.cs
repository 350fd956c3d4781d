/*
 * Maps NotasFiscais_Itens to its table with a key of Codigo_NF and Codigo_Venda, so a note holds
 * many items but each pair appears once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class NotasFiscais_ItensConfiguration : IEntityTypeConfiguration<NotasFiscais_Itens>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public NotasFiscais_ItensConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<NotasFiscais_Itens> builder)
        {
            builder.ToTable("NotasFiscais_Itens");
            // Codigo_NF is also the foreign key the movements configuration uses for items, so it
            // is both key part and link.
            builder.HasKey(o => new { o.Codigo_NF, o.Codigo_Venda });
        }
    }
}
