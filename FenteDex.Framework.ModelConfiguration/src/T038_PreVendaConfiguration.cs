/*
 * Maps T038_PreVenda to the table of the same name with key T038_ID. No relationships or property
 * settings are added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T038_PreVendaConfiguration : IEntityTypeConfiguration<T038_PreVenda>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T038_PreVendaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T038_PreVenda> builder)
        {
            builder.ToTable("T038_PreVenda");


            // This is a single-column key, so every row needs a distinct T038_ID, and EF Core
            // tracks loaded entities by this value.
            builder.HasKey(o => o.T038_ID);
        }
    }
}
