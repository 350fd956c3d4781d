/*
 * Maps T002_BufferDaTelaPDV to its table and keys it on T002_ID. Everything else about the
 * entity's columns is left to EF Core conventions when the model is built.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T002_BufferDaTelaPDVConfiguration : IEntityTypeConfiguration<T002_BufferDaTelaPDV>
    {
        /// <summary>
        /// Mode chosen by whoever constructs this configuration.
        /// </summary>
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T002_BufferDaTelaPDVConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T002_BufferDaTelaPDV> builder)
        {
            builder.ToTable("T002_BufferDaTelaPDV");

            builder.HasKey(o => o.T002_ID);

        }
    }
}
