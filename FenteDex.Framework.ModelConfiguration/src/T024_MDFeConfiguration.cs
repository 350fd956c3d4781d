/*
 * Maps T024_MDFe to its table with key T024_ID and makes it the principal of one-to-many
 * relationships with T044_CT_Passagem and T051_CT_Seguro through their T024_ID property. T024_MDFe
 * itself depends on T022_CT_Modal.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T024_MDFeConfiguration : IEntityTypeConfiguration<T024_MDFe>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T024_MDFeConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T024_MDFe> builder)
        {
            builder.ToTable("T024_MDFe");


            builder.HasKey(o => o.T024_ID);

            // EF Core reads these lambdas when it builds the model, so renaming the T024_MDFe
            // navigation or T024_ID on T044_CT_Passagem requires changing them here.
            builder.HasMany(e => e.T044_CT_Passagem)
                   .WithOne(e => e.T024_MDFe)
                   .HasForeignKey(e => e.T024_ID)
                   ;
            builder.HasMany(e => e.T051_CT_Seguro)
                   .WithOne(e => e.T024_MDFe)
                   .HasForeignKey(e => e.T024_ID)
                   ;
        }
    }
}
