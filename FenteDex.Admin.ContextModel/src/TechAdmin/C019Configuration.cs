/*
 * Maps C019_Produtos to its table with a database-generated identity key and a required C018_ID
 * column. It also sets a required description of at most 60 characters, an optional barcode of at
 * most 14 characters, a required sale value and a required deactivation flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C019Configuration : EntityTypeConfiguration<C019_Produtos>
    {
        public C019Configuration()
        {
            ToTable("C019_Produtos");

            //chave primária
            HasKey(a => a.C019_ID);

            Property(a => a.C019_ID)
                .HasColumnName("C019_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            //Fk

            Property(a => a.C018_ID)
                .HasColumnName("C018_ID")
                .IsRequired();
            //campos


            Property(a => a.C019_Descricao)
                .HasColumnName("C019_Descricao")
                .HasMaxLength(60)
                .IsRequired();

            // Optional makes the column nullable, so a product can be saved with no barcode.
            Property(a => a.C019_CodigoBarra)
                .HasColumnName("C019_CodigoBarra")
                .HasMaxLength(14)
                .IsOptional();

            // Precision 18 with scale 2 leaves 16 digits before the point, so the largest value
            // that fits is 9999999999999999.99.
            Property(a => a.C019_ValorVenda)
                .HasColumnName("C019_ValorVenda")
                .HasPrecision(18, 2)
                .IsRequired();

            Property(a => a.C019_IsDesativado)
                .HasColumnName("C019_IsDesativado")
                .IsRequired();

        }
    }
}
