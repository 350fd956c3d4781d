//Framework
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.Model.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Model.Configuration
{
    /// <summary>
    /// Maps the L021_MC_Leituras table, which is identified by a two-column key.
    /// </summary>
    public class L021_MC_LeiturasConfiguration : IEntityTypeConfiguration<L021_MC_Leituras>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }

        public L021_MC_LeiturasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<L021_MC_Leituras> builder)
        {
            builder.ToTable("L021_MC_Leituras");

            // A row is unique only by the pair of IDCaixa and L021_IDBico. The same IDCaixa can
            // appear with different L021_IDBico values, and the anonymous type's member order sets
            // the key's column order.
            builder.HasKey(o => new { o.IDCaixa, o.L021_IDBico });
        }
    }
}
