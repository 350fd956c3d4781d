/*
 * Entity Framework 6 context for release packages, stored in the "upd" schema. A release owns many
 * attachments, and an attachment owns many data chunks. Both links are required and cascade on
 * delete, so removing a release removes its attachments and their chunks.
 */
namespace FenteDex.Update.Client.Model
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;

    public class DbModel : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF read the connection string named UpdateModel from the
        /// application config rather than treat the text as a database name.
        /// </summary>
        public DbModel(): base("name=UpdateModel") { }

        public virtual DbSet<S001_Release> S001_Releases { get; set; }

        public virtual DbSet<S002_ReleasesAttachment> S002_Releases_Attachments { get; set; }
        public virtual DbSet<S003_ReleaseChuncks> S003_ReleaseChuncks { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The fluent mapping adds the "upd" schema, which the class-level Table attributes do
            // not give.
            modelBuilder.Entity<S001_Release>().ToTable("S001_Releases", "upd");
            modelBuilder.Entity<S002_ReleasesAttachment>().ToTable("S002_Releases_Attachments", "upd");
            modelBuilder.Entity<S003_ReleaseChuncks>().ToTable("S003_ReleaseChuncks", "upd");

            modelBuilder.Entity<S001_Release>()
                .HasMany(e => e.S002_Releases_Attachments)
                .WithRequired(e => e.S001_Release)
                .WillCascadeOnDelete(true);

            // IsUnicode(false) maps the column as varchar rather than nvarchar, so stored text is
            // limited to the database code page.
            modelBuilder.Entity<S001_Release>()
                .Property(e => e.S001_Version)
                .IsUnicode(false);

            // Passing null clears any explicit generation setting, so EF's conventions decide
            // whether the database generates this key part.
            modelBuilder.Entity<S002_ReleasesAttachment>()
                .Property(e => e.S002_Id)
                .HasDatabaseGeneratedOption(null);

            modelBuilder.Entity<S002_ReleasesAttachment>()
                .HasMany(e => e.S003_ReleaseChuncks)
                .WithRequired(e => e.S002_ReleasesAttachment)
                .WillCascadeOnDelete(true);

            modelBuilder.Entity<S002_ReleasesAttachment>()
                .Property(e => e.S002_Name)
                .IsUnicode(false);

            modelBuilder.Entity<S002_ReleasesAttachment>()
                .Property(e => e.S002_AttachmentMD5)
                .IsUnicode(false);

            modelBuilder.Entity<S002_ReleasesAttachment>()
                .Property(e => e.S002_CommandLine)
                .IsUnicode(false);
        }
    }
}
