//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L030_MC_LivroCaixa entity to the table of the same name and sets only a primary
    /// key, with no relationships configured here.
    /// </summary>
    public class L030_MC_LivroCaixaConfiguration : IEntityTypeConfiguration<L030_MC_LivroCaixa>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L030_MC_LivroCaixaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L030_MC_LivroCaixa> builder)
        {
            builder.ToTable("L030_MC_LivroCaixa");

            // L030_ID alone identifies a row, so two rows with the same L030_ID conflict.
            builder.HasKey(o => o.L030_ID);
        }
    }
}
