/*
 * Maps T036_Ticket to its table with key T036_ID and no relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T036_TicketConfiguration : IEntityTypeConfiguration<T036_Ticket>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        /// <summary>
        /// The argument is stored in eTypeLoadProperties, so callers must supply an
        /// enum_NotMappedEFCore value when they register this configuration.
        /// </summary>
        public T036_TicketConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T036_Ticket> builder)
        {
            builder.ToTable("T036_Ticket");


            builder.HasKey(o => o.T036_ID);
        }
    }
}
