/*
 * Maps T030_IDGestao_FP to its table with the single-column key T030_ID. It adds no relationships
 * or column settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T030_IDGestao_FPConfiguration : IEntityTypeConfiguration<T030_IDGestao_FP>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T030_IDGestao_FPConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T030_IDGestao_FP> builder)
        {
            builder.ToTable("T030_IDGestao_FP");


            // Any column not configured here falls back to EF Core conventions for its name and
            // type.
            builder.HasKey(o => o.T030_ID);
        }
    }
}
