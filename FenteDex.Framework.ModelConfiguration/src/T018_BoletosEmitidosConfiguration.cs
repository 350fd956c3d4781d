/*
 * Maps T018_BoletosEmitidos to the table of the same name with the single-column key T018_ID. No
 * relationships are declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T018_BoletosEmitidosConfiguration : IEntityTypeConfiguration<T018_BoletosEmitidos>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T018_BoletosEmitidosConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T018_BoletosEmitidos> builder)
        {
            builder.ToTable("T018_BoletosEmitidos");


            // T025_Boleto_Solicitacoes uses this same T018_ID as the last column of its
            // three-column composite key.
            builder.HasKey(o => o.T018_ID);
        }
    }
}
