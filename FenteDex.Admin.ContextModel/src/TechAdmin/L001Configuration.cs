/*
 * Maps the host address entity to the L001_EntityHostAddress table through Entity Framework's
 * fluent configuration.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class L001Configuration : EntityTypeConfiguration<L001_EntityHostAddress> {
        public L001Configuration() {
            this.ToTable("L001_EntityHostAddress");

            // Keying on C003_Id alone allows at most one stored host address and timestamp per
            // entity.
            this.HasKey(a => a.C003_Id);
            this.Property(a => a.C003_Id).HasColumnName("C003_Id").IsRequired();
            this.Property(a => a.L001_HostAddress).HasColumnName("L001_HostAddress").HasMaxLength(100).IsRequired();
            this.Property(a => a.L001_Datetime).HasColumnName("L001_Datetime").IsRequired();
        }

    }
}
