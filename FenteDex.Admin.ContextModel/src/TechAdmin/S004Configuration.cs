/*
 * Maps S004_Releases to its table and ties three dependent collections to it. Each dependent row
 * holds a required S004_Id foreign key. Deleting a release cascades to its L004_DownloadQueue,
 * S005_Releases_Anexos and S006_Releases_Excecoes rows. Through S005Configuration, the delete also
 * reaches those attachments' S010 chunk rows.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S004Configuration : EntityTypeConfiguration<S004_Releases>
    {
        public S004Configuration()
        {
            this.ToTable("S004_Releases");
            this.HasKey(a => a.S004_Id);
            // The key is a Guid. Unlike the int keys elsewhere in this folder, it has no
            // database-generated option here.
            this.Property(a => a.S004_Id).HasColumnName("S004_Id").IsRequired();
            this.Property(a => a.C006_Id).HasColumnName("C006_Id").IsRequired();
            // The caps of 30 and 15 match the StringLength attributes on the entity class.
            this.Property(a => a.S004_Nome).HasColumnName("S004_Nome").HasMaxLength(30).IsRequired();
            this.Property(a => a.S004_Versao).HasColumnName("S004_Versao").HasMaxLength(15).IsRequired();
            this.Property(a => a.S004_Build).HasColumnName("S004_Build").IsRequired();
            this.Property(a => a.S004_DataLiberacao).HasColumnName("S004_DataLiberacao").IsRequired();
            this.Property(a => a.S004_IdProduto).HasColumnName("S004_IdProduto").IsRequired();
            this.Property(a => a.S004_IsDesativado).HasColumnName("S004_IsDesativado").IsRequired();
            // WithRequired makes S004_Id a non-null foreign key on each dependent, so a dependent
            // cannot exist without its release. WillCascadeOnDelete(true) removes the dependents
            // when the release is deleted.
            this.HasMany(a => a.L004_DownloadQueue).WithRequired(a => a.S004_Releases).HasForeignKey(a => a.S004_Id).WillCascadeOnDelete(true);
            this.HasMany(a => a.S005_Releases_Anexos).WithRequired(a => a.S004_Releases).HasForeignKey(a => a.S004_Id).WillCascadeOnDelete(true);
            this.HasMany(a => a.S006_Releases_Excecoes).WithRequired(a => a.S004_Releases).HasForeignKey(a => a.S004_Id).WillCascadeOnDelete(true);
        }


    }
}
