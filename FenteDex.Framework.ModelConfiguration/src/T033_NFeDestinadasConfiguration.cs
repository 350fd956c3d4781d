/*
 * Maps T033_NFeDestinadas to its table with key T033_ID. It declares no relationships, so EF Core
 * conventions decide all column mappings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T033_NFeDestinadasConfiguration : IEntityTypeConfiguration<T033_NFeDestinadas>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T033_NFeDestinadasConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T033_NFeDestinadas> builder)
        {
            builder.ToTable("T033_NFeDestinadas");


            // The key is declared explicitly because T033_ID does not follow the Id or
            // type-name-plus-Id naming that EF Core infers keys from.
            builder.HasKey(o => o.T033_ID);
        }
    }
}
