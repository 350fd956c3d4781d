/*
 * Maps S005_Releases_Anexos to its table. The key is a database-generated int, and each row needs
 * a parent S004_Id. The row can carry an optional binary payload along with name, size, hash and
 * parameter columns. S010_ReleasesChuncks rows hang off it and are deleted with it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S005Configuration : EntityTypeConfiguration<S005_Releases_Anexos>
    {
        public S005Configuration()
        {
            this.ToTable("S005_Releases_Anexos");
            this.HasKey(a => a.S005_Id);
            this.Property(a => a.S005_Id).HasColumnName("S005_Id").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.S004_Id).HasColumnName("S004_Id").IsRequired();
            // S005_Tipo is capped at 3 characters.
            this.Property(a => a.S005_Tipo).HasColumnName("S005_Tipo").HasMaxLength(3).IsRequired();
            // The varbinary(max) payload is optional, so a row can exist with S005_Anexo null.
            this.Property(a => a.S005_Anexo).HasColumnName("S005_Anexo").HasColumnType("varbinary(max)").IsOptional();
            this.Property(a => a.S005_Nome).HasColumnName("S005_Nome").HasMaxLength(100).IsRequired();
            this.Property(a => a.S005_Tamanho).HasColumnName("S005_Tamanho").IsRequired();
            this.Property(a => a.S005_Hash).HasColumnName("S005_Hash").HasMaxLength(80).IsRequired();
            this.Property(a => a.S005_Parametros).HasColumnName("S005_Parametros").HasColumnType("varchar(max)").IsRequired();
            this.Property(a => a.S005_TamanhoChunck).HasColumnName("S005_TamanhoChunck").IsRequired();
            // Deleting an S005 row cascades to its S010 rows. Together with the cascade from S004,
            // removing a release clears its attachments and their chunks.
            this.HasMany(a => a.S010_ReleasesChuncks).WithRequired(a => a.S005_Releases_Anexos).HasForeignKey(a => a.S005_Id).WillCascadeOnDelete(true);
        }
    }
}
