/*
 * Maps T022_CT_Modal to its table with key T022_ID and makes it the principal of four one-to-many
 * relationships. T023_CTe, T024_MDFe, T043_CT_Modal_InfAdicionais and T052_CT_Veiculos each hold a
 * T022_ID foreign key and a T022_CT_Modal navigation back to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T022_CT_ModalConfiguration : IEntityTypeConfiguration<T022_CT_Modal>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T022_CT_ModalConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T022_CT_Modal> builder)
        {
            builder.ToTable("T022_CT_Modal");


            builder.HasKey(o => o.T022_ID);

            // Each WithOne names the inverse navigation, so EF Core pairs both ends into one
            // relationship instead of inferring a second, separate one.
            builder.HasMany(e => e.T023_CTe)
                   .WithOne(e => e.T022_CT_Modal)
                   .HasForeignKey(e => e.T022_ID)
                   ;
            builder.HasMany(e => e.T024_MDFe)
                   .WithOne(e => e.T022_CT_Modal)
                   .HasForeignKey(e => e.T022_ID)
                   ;
            builder.HasMany(e => e.T043_CT_Modal_InfAdicionais)
                   .WithOne(e => e.T022_CT_Modal)
                   .HasForeignKey(e => e.T022_ID)
                   ;
            builder.HasMany(e => e.T052_CT_Veiculos)
                   .WithOne(e => e.T022_CT_Modal)
                   .HasForeignKey(e => e.T022_ID)
                   ;
        }
    }
}
