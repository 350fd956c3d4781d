/*
 * Maps S010_ReleasesChuncks to its table. The key is the pair S005_Id and S010_Id, with S010_Id
 * generated by the database. Each row stores two long positions and an optional binary data
 * column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S010Configuration : EntityTypeConfiguration<S010_ReleasesChuncks>
    {
        public S010Configuration()
        {
            this.ToTable("S010_ReleasesChuncks");
            // The key order is S005_Id, then S010_Id. EF6 DbSet.Find takes its composite key
            // values in that same order.
            this.HasKey(a => new { a.S005_Id, a.S010_Id });
            this.Property(a => a.S005_Id).HasColumnName("S005_Id").IsRequired();
            this.Property(a => a.S010_Id).HasColumnName("S010_Id").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.S010_Posicao).HasColumnName("S010_Posicao").IsRequired();
            // S010_Dados is nullable varbinary(max).
            this.Property(a => a.S010_Dados).HasColumnName("S010_Dados").HasColumnType("varbinary(max)").IsOptional();
            this.Property(a => a.S010_PosicaoChunck).HasColumnName("S010_PosicaoChunck").IsRequired();
        }
    }
}
