/*
 * Maps T017_NFeEntradaITEMS to its table and gives it a two-column key. The relationship to its
 * header is declared on the header side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.Model.Configuration
{
    public class T017_NFeEntradaITEMSConfiguration : IEntityTypeConfiguration<T017_NFeEntradaITEMS>
    {
        enum_NotMappedEFCore eTypeLoadProperties { get; set; }
        public T017_NFeEntradaITEMSConfiguration(enum_NotMappedEFCore typeLoadProperties)
        { 
            eTypeLoadProperties = typeLoadProperties;
        }

        public void Configure(EntityTypeBuilder<T017_NFeEntradaITEMS> builder)
        {
            builder.ToTable("T017_NFeEntradaITEMS");


            // Key column order follows the anonymous type, T016_IDNF then T017_nItem, so item
            // numbers may repeat across headers; for example, header 10 with items 1 and 2 gives
            // keys (10,1) and (10,2).
            builder.HasKey(o => new { o.T016_IDNF, o.T017_nItem });

        }
    }
}
