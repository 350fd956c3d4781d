/*
 * Maps T043_CT_Modal_InfAdicionais to its table with key T043_ID. Its link to T022_CT_Modal is
 * declared on the T022 side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T043_CT_Modal_InfAdicionaisConfiguration : IEntityTypeConfiguration<T043_CT_Modal_InfAdicionais>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T043_CT_Modal_InfAdicionaisConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T043_CT_Modal_InfAdicionais> builder)
        {
            builder.ToTable("T043_CT_Modal_InfAdicionais");


            // The T022_ID foreign key and its navigation are on this entity, but
            // T022_CT_ModalConfiguration sets them up, so no relationship call is repeated here.
            builder.HasKey(o => o.T043_ID);

        }
    }
}
