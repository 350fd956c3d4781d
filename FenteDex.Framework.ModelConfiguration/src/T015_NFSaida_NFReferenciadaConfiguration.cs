/*
 * Maps T015_NFSaida_NFReferenciada to its table with key T015_ID and makes it the principal of two
 * one-to-many relationships. Rows of T046_CT_ProdutosPerigosos and T049_CT_Unidades point back to
 * it through their own T015_ID property and their T015_NFSaida_NFReferenciada navigation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T015_NFSaida_NFReferenciadaConfiguration : IEntityTypeConfiguration<T015_NFSaida_NFReferenciada>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T015_NFSaida_NFReferenciadaConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T015_NFSaida_NFReferenciada> builder)
        {
            builder.ToTable("T015_NFSaida_NFReferenciada");


            builder.HasKey(o => o.T015_ID);

            // T046_CT_ProdutosPerigosos is also a dependent of T023_CTe in T023_CTeConfiguration,
            // so each of its rows carries two separate foreign keys.
            builder.HasMany(e => e.T046_CT_ProdutosPerigosos)
                   .WithOne(e => e.T015_NFSaida_NFReferenciada)
                   .HasForeignKey(e => e.T015_ID)
                   ;
            builder.HasMany(e => e.T049_CT_Unidades)
                   .WithOne(e => e.T015_NFSaida_NFReferenciada)
                   .HasForeignKey(e => e.T015_ID)
                   ;
        }
    }
}
