/*
 * Maps C022_Abastecimentos to its table with an identity key, three required integer keys for the
 * vehicle and two C003 rows, and a required date. It also maps two one-character code columns,
 * unit and total values with two decimals, a quantity with three decimals and an integer KM
 * column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C022Configuration : EntityTypeConfiguration<C022_Abastecimentos>
    {
        public C022Configuration()
        {
            ToTable("C022_Abastecimentos");

            //primary key
            HasKey(a => a.C022_ID);

            Property(a => a.C022_ID)
                .HasColumnName("C022_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();


            //FK
            Property(a => a.C021_ID)
                .HasColumnName("C021_ID")
                .IsRequired();

            // C003_ID_Funcionario and C003_ID_Posto are separate required columns that both hold
            // keys of C003 rows.
            Property(a => a.C003_ID_Funcionario)
                .HasColumnName("C003_ID_Funcionario")
                .IsRequired();

            Property(a => a.C003_ID_Posto)
                .HasColumnName("C003_ID_Posto")
                .IsRequired();




            Property(a => a.C022_Data_Movimento)
                .HasColumnName("C022_Data_Movimento")
                .IsRequired();

            // Length 1 holds a single-character code; longer strings fail Entity Framework
            // validation on save by default.
            Property(a => a.C022_Tipo_Abastecimento)
                .HasColumnName("C022_Tipo_Abastecimento")
                .HasMaxLength(1)
                .IsRequired();
            

            Property(a => a.C022_Combustivel)
                .HasColumnName("C022_Combustivel")
                .HasMaxLength(1)
                .IsRequired();
            

            Property(a => a.C022_Valor_Unitario)
                .HasColumnName("C022_Valor_Unitario")
                .HasPrecision(18, 2)
                .IsRequired();
           
            
            // Nothing here ties the total to unit value times quantity. For example, 40.125 units
            // at 5.79 give 232.32375, which this column holds only to two decimals, so any
            // rounding is up to the code that sets it.
            Property(a => a.C022_Valor_Total)
                .HasColumnName("C022_Valor_Total")
                .HasPrecision(18, 2)
                .IsRequired();
            

            // Scale 3 keeps quantities such as 40.125 exactly.
            Property(a => a.C022_Quantidade)
                .HasColumnName("C022_Quantidade")
                .HasPrecision(18, 3)
                .IsRequired();
            

            Property(a => a.C022_KM)
                .HasColumnName("C022_KM")
                .IsRequired();


        }
    }
}
