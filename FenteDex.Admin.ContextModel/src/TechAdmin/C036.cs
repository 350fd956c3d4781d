/*
 * Defines C036_CarteirasBanco, a generated-key row that ties a portfolio string of up to ten
 * characters to one C034 bank by its code. The bank side of the link is configured in
 * C034Configuration.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C036_CarteirasBanco
    {
        public int C036_ID { get; set; }
        public string C034_IDBanco { get; set; }
        public string C036_Carteira { get; set; }

        public virtual C034_Bancos C034_Bancos { get; set; }

        /// <summary>
        /// Returns the portfolio text, so list controls show it directly.
        /// </summary>
        public override string ToString() => C036_Carteira;
    }

    internal class C036Configuration : EntityTypeConfiguration<C036_CarteirasBanco>
    {
        public C036Configuration()
        {
            ToTable("C036_CarteirasBanco");
            HasKey(a => a.C036_ID);

            Property(a => a.C036_ID).HasColumnName("C036_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            // Same three-character limit as C034_ID, which it must match.
            Property(a => a.C034_IDBanco).HasColumnName("C034_IDBanco").HasMaxLength(3).IsRequired();
            Property(a => a.C036_Carteira).HasColumnName("C036_Carteira").HasMaxLength(10).IsRequired();
        }
    }
}
