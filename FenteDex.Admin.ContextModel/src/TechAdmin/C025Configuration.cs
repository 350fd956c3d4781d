/*
 * Maps C025_Multas to its table and ties it to R002_C025_A001 rows, each of which must carry a
 * C025_ID. Because cascade delete is off, a C025 row that still has linked rows can't be deleted
 * until those rows are removed. Every column is non-null, including the observation, which is
 * stored as unbounded varchar(max) rather than a capped length.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C025Configuration : EntityTypeConfiguration<C025_Multas>
    {
        public C025Configuration()
        {
            // Propriedades
            ToTable("C025_Multas");

            HasKey(t => t.C025_ID);

            Property(t => t.C025_ID).HasColumnName("C025_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C003_ID).HasColumnName("C003_ID").IsRequired();
            Property(t => t.C021_ID).HasColumnName("C021_ID").IsRequired();
            Property(t => t.C025_Data_Autuacao).HasColumnName("C025_Data_Autuacao").IsRequired();
            Property(t => t.C025_Data_Movimento).HasColumnName("C025_Data_Movimento").IsRequired();
            Property(t => t.C025_Data_Vencimento).HasColumnName("C025_Data_Vencimento").IsRequired();
            Property(t => t.C025_IsConferido).HasColumnName("C025_IsConferido").IsRequired();
            Property(t => t.C025_Pontos).HasColumnName("C025_Pontos").IsRequired();
            // Precision 18 and scale 2 give decimal(18,2): up to 16 digits before the point and
            // two after, so a value such as 10.456 can't keep its third decimal place.
            Property(t => t.C025_Valor).HasColumnName("C025_Valor").IsRequired().HasPrecision(18, 2);
            Property(t => t.C025_Observacao).HasColumnName("C025_Observacao").IsRequired().HasColumnType("varchar(max)");
            Property(t => t.S025_ID).HasColumnName("S025_ID").IsRequired();

            // Relações
            this.HasMany(t => t.R002_C025_A001)
                .WithRequired(t => t.C025_Multas)
                .HasForeignKey(t => t.C025_ID).WillCascadeOnDelete(false);
        }
    }
}
