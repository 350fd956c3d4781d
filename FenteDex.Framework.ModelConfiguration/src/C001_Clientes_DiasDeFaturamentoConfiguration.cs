/*
 * Maps C001_Clientes_DiasDeFaturamento to its table of the same name, with a two-column key and no
 * further column rules.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class C001_Clientes_DiasDeFaturamentoConfiguration : IEntityTypeConfiguration<C001_Clientes_DiasDeFaturamento>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public C001_Clientes_DiasDeFaturamentoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            this.eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<C001_Clientes_DiasDeFaturamento> builder)
        {
            builder.ToTable("C001_Clientes_DiasDeFaturamento");
            // The key is composite, so one IDCliente may appear once per C001_Dia, and a repeated
            // pair is rejected as a duplicate key.
            builder.HasKey(o => new { o.C001_Dia, o.IDCliente });
        }
    }
}
