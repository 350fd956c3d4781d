/*
 * Maps the T014_NFSaida_CFReferenciado entity to the table of the same name and gives it the
 * single-column key T014_ID. The constructor argument is kept in eTypeLoadProperties.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T014_NFSaida_CFReferenciadoConfiguration : IEntityTypeConfiguration<T014_NFSaida_CFReferenciado>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        /// <summary>
        /// The constructor takes an argument, so an instance has to be created explicitly and
        /// passed to ModelBuilder.ApplyConfiguration.
        /// </summary>
        public T014_NFSaida_CFReferenciadoConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T014_NFSaida_CFReferenciado> builder)
        {
            builder.ToTable("T014_NFSaida_CFReferenciado");


            builder.HasKey(o => o.T014_ID);

        }
    }
}
