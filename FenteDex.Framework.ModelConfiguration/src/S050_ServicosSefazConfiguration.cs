/*
 * Maps S050_ServicosSefaz to its table using a four-part composite key and no other settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration;

public class S050_ServicosSefazConfiguration : IEntityTypeConfiguration<S050_ServicosSefaz>
{
    private enum_NotMappedEFCore eTypeLoadProperties { get; set; }

    public S050_ServicosSefazConfiguration(enum_NotMappedEFCore typeLoadProperties)
    {
        eTypeLoadProperties = typeLoadProperties;
    }

    public void Configure(EntityTypeBuilder<S050_ServicosSefaz> builder)
    {
        builder.ToTable("S050_ServicosSefaz");
        // UF, Modelo, Ambiente and Servico together identify a row. Rows that share the first
        // three values but differ in Servico are distinct, and a lookup by key passes the values
        // in this order.
        builder.HasKey(o => new { o.S050_UF, o.S050_Modelo, o.S050_Ambiente, o.S050_Servico });
    }
}
