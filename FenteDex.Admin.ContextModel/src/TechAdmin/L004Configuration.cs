/*
 * Maps the download queue entity to its table, with a three-part key and required columns.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class L004Configuration : EntityTypeConfiguration<L004_DownloadQueue> {
        public L004Configuration() {
            this.ToTable("L004_DownloadQueue");

            // The composite key admits one queue row per entity, release and station, so queuing
            // the same release twice for one station collides on the key.
            this.HasKey(a => new { a.C003_Id, a.S004_Id, a.L004_Estacao });
            this.Property(a => a.C003_Id).HasColumnName("C003_Id").IsRequired();
            this.Property(a => a.S004_Id).HasColumnName("S004_Id").IsRequired();
            this.Property(a => a.L004_HostAddress).HasColumnName("L004_HostAddress").HasMaxLength(100).IsRequired();
            this.Property(a => a.L004_Datetime).HasColumnName("L004_Datetime").IsRequired();
            this.Property(a => a.S010_Posicao).HasColumnName("S010_Posicao").IsRequired();
        }
    }
}
