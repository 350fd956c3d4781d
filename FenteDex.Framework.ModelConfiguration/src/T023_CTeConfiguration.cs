/*
 * Maps T023_CTe to its table with key T023_ID and makes it the principal of four one-to-many
 * relationships, each dependent carrying a T023_ID foreign key. T023_CTe is itself a dependent of
 * T022_CT_Modal.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T023_CTeConfiguration : IEntityTypeConfiguration<T023_CTe>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T023_CTeConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T023_CTe> builder)
        {
            builder.ToTable("T023_CTe");


            builder.HasKey(o => o.T023_ID);

            builder.HasMany(e => e.L038_CT_ServicoComposicao)
                   .WithOne(e => e.T023_CTe)
                   .HasForeignKey(e => e.T023_ID)
                   ;
            // T044_CT_Passagem is also a dependent of T024_MDFe, so its rows hold both T023_ID and
            // T024_ID.
            builder.HasMany(e => e.T044_CT_Passagem)
                   .WithOne(e => e.T023_CTe)
                   .HasForeignKey(e => e.T023_ID)
                   ;
            // T046_CT_ProdutosPerigosos is shared the same way with T015_NFSaida_NFReferenciada.
            builder.HasMany(e => e.T046_CT_ProdutosPerigosos)
                   .WithOne(e => e.T023_CTe)
                   .HasForeignKey(e => e.T023_ID)
                   ;
            builder.HasMany(e => e.T047_CT_QtdeCargas)
                   .WithOne(e => e.T023_CTe)
                   .HasForeignKey(e => e.T023_ID)
                   ;
        }
    }
}
