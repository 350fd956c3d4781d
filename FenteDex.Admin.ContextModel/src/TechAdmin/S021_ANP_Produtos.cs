/*
 * Maps the S021_ANP_Produtos table. Its key is composite, over S021_ID and S021_Nome, so the same
 * ID may appear more than once if the names differ. All six columns are required.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S021_ANP_Produtos
    {
        public string S021_ID { get; set; }
        public string S021_Nome { get; set; }
        public string S021_UnidadeGrandeza { get; set; }
        public string S021_UnidadeMedida { get; set; }
        /// <summary>
        /// Stored as a plain int, with no range set by this mapping.
        /// </summary>
        public int S021_pBio { get; set; }
        public Decimal S021_AdRemICMS { get; set; }
    }

    internal class S021Configuration : EntityTypeConfiguration<S021_ANP_Produtos>
    {
        public S021Configuration()
        {
            ToTable("S021_ANP_Produtos");

            // The key order is S021_ID then S021_Nome. Lookups by key must supply both values in
            // this order.
            HasKey(a => new { a.S021_ID, a.S021_Nome });

            Property(a => a.S021_ID)
                .HasColumnName(@"S021_ID")
                .HasMaxLength(9)
                .IsRequired();

            Property(a => a.S021_Nome)
                .HasColumnName(@"S021_Nome")
                .HasMaxLength(95)
                .IsRequired();

            Property(a => a.S021_UnidadeGrandeza)
                .HasColumnName(@"S021_UnidadeGrandeza")
                .HasMaxLength(25)
                .IsRequired();

            Property(a => a.S021_UnidadeMedida)
                .HasColumnName(@"S021_UnidadeMedida")
                .HasMaxLength(5)
                .IsRequired();

            Property(a => a.S021_pBio)
                .HasColumnName(@"S021_pBio")
                .IsRequired();

            // With precision 14 and scale 4, a value has up to 10 digits before the point and 4
            // after. For example, 1234567890.1234 fits, while a fifth decimal place cannot be
            // stored as given.
            Property(a => a.S021_AdRemICMS)
                .HasColumnName(@"S021_AdRemICMS")
                .HasPrecision(14, 4)
                .IsRequired();
        }
    }
}
