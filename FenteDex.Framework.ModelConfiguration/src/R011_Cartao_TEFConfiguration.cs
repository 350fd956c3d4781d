/*
 * Maps the R011_Cartao_TEF entity to the table of the same name, keyed by R011_ID. Column names
 * and types follow EF Core conventions because Configure sets nothing else.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class R011_Cartao_TEFConfiguration : IEntityTypeConfiguration<R011_Cartao_TEF>
    {
        private enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public R011_Cartao_TEFConfiguration(enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<R011_Cartao_TEF> builder)
        {
            builder.ToTable("R011_Cartao_TEF");
            builder.HasKey(o => o.R011_ID);
        }
    }
}
