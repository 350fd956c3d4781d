/*
 * Maps S084_SysCfg to its table with a composite key built from S084_Owner and S084_Resource.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class S084_SysCfgConfiguration : IEntityTypeConfiguration<S084_SysCfg>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public S084_SysCfgConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<S084_SysCfg> builder)
        {
            builder.ToTable("S084_SysCfg");

            // The key columns follow the order in the anonymous type, Owner first and then
            // Resource. Two rows may share an owner as long as the resource differs, because only
            // the pair must be unique.
            builder.HasKey(o => new { o.S084_Owner, o.S084_Resource});

        }
    }
}
