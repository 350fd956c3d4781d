/*
 * Maps T016_NFeEntradaCAB to its table with key T016_IDNF and makes it the principal of a
 * one-to-many relationship with T017_NFeEntradaITEMS.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T016_NFeEntradaCABConfiguration : IEntityTypeConfiguration<T016_NFeEntradaCAB>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T016_NFeEntradaCABConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T016_NFeEntradaCAB> builder)
        {
            builder.ToTable("T016_NFeEntradaCAB");


            builder.HasKey(o => o.T016_IDNF);

            // On the dependent, T016_IDNF is both this foreign key and the first column of its
            // composite key in T017_NFeEntradaITEMSConfiguration, so every item row carries its
            // header's id.
            builder.HasMany(e => e.T017_NFeEntradaITEMS)
                   .WithOne(e => e.T016_NFeEntradaCAB)
                   .HasForeignKey(e => e.T016_IDNF)
                   ;
        }
    }
}
