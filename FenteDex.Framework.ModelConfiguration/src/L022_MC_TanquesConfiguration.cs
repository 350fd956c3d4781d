//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L022_MC_Tanques table with a three-column key.
    /// </summary>
    public class L022_MC_TanquesConfiguration : IEntityTypeConfiguration<L022_MC_Tanques>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L022_MC_TanquesConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L022_MC_Tanques> builder)
        {
            builder.ToTable("L022_MC_Tanques");

            // A row is identified by IDCaixa, IDProduto and L022_IDTanque together. Two rows may
            // share any two of these values as long as the third differs.
            builder.HasKey(o => new { o.IDCaixa, o.IDProduto, o.L022_IDTanque });
        }
    }
}
