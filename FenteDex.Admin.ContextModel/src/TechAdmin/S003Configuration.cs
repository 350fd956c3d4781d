/*
 * Maps S003_WSLicenseAuditoria to its table with the EF6 fluent API. The int key is generated by
 * the database. C003_ID, C006_ID and R007_ID are required ints, and so are a movement date-time,
 * an unbounded non-Unicode text column and a bool flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S003Configuration : EntityTypeConfiguration<S003_WSLicenseAuditoria>
    {
        public S003Configuration()
        {
            this.ToTable("S003_WSLicenseAuditoria");
            this.HasKey(a => a.S003_ID);
            // The database fills in S003_ID on insert; EF reads the value back after SaveChanges.
            this.Property(a => a.S003_ID).HasColumnName("S003_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            this.Property(a => a.R007_ID).HasColumnName("R007_ID").IsRequired();
            this.Property(a => a.S003_DataHora_Movimento).HasColumnName("S003_DataHora_Movimento").IsRequired();
            // varchar(max) keeps the text non-Unicode and without a length limit.
            this.Property(a => a.S003_Historico).HasColumnName("S003_Historico").HasColumnType("varchar(max)").IsRequired();
            this.Property(a => a.S003_IsError).HasColumnName("S003_IsError").IsRequired();
        }
    }
}
