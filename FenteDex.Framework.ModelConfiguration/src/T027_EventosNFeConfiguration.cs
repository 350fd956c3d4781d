/*
 * Maps T027_EventosNFe to the table of the same name and sets its primary key. No relationships
 * are configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T027_EventosNFeConfiguration : IEntityTypeConfiguration<T027_EventosNFe>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T027_EventosNFeConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T027_EventosNFe> builder)
        {
            builder.ToTable("T027_EventosNFe");


            // The key property is T027_Id with a lowercase d, unlike the _ID suffix used
            // elsewhere, and the lambda must match the entity's property name exactly.
            builder.HasKey(o => o.T027_Id);
        }
    }
}
