/*
 * Maps S006_Releases_Excecoes to its table. It has a database-generated int key, a required
 * S004_Id tying each row to a release, an unbounded non-Unicode text column and a required int
 * type column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S006Configuration : EntityTypeConfiguration<S006_Releases_Excecoes>
    {
        public S006Configuration()
        {
            this.ToTable("S006_Releases_Excecoes");
            this.HasKey(a => a.S006_Id);
            // The database assigns S006_Id on insert.
            this.Property(a => a.S006_Id).HasColumnName("S006_Id").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.S004_Id).HasColumnName("S004_Id").IsRequired();
            this.Property(a => a.S006_Excecao).HasColumnName("S006_Excecao").HasColumnType("varchar(max)").IsRequired();
            // S006_Tipo is a plain int column, so no enum mapping is configured for it.
            this.Property(a => a.S006_Tipo).HasColumnName("S006_Tipo").IsRequired();
        }
    }
}
