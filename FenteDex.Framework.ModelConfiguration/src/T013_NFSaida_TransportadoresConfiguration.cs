/*
 * Maps T013_NFSaida_Transportadores to its table, keyed on T013_ID. No column or relationship is
 * configured beyond that.
 */
#nullable disable
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace FenteDex.Framework.Model.Configuration
{
    public class T013_NFSaida_TransportadoresConfiguration : IEntityTypeConfiguration<T013_NFSaida_Transportadores>
    {
        private InfraStandard.Commons.Enumerators.enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        /// <summary>
        /// The constructor takes the same mode parameter as its sibling configurations, so all of
        /// them can be created the same way when the model is assembled.
        /// </summary>
        public T013_NFSaida_TransportadoresConfiguration(InfraStandard.Commons.Enumerators.enum_NotMappedEFCore typeLoadProperties)
        {
            eTypeLoadProperties = typeLoadProperties;
        }
        public void Configure(EntityTypeBuilder<T013_NFSaida_Transportadores> builder)
        {
            builder.ToTable("T013_NFSaida_Transportadores");

            builder.HasKey(o => o.T013_ID);

        }
    }
}
