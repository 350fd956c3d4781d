/*
 * Maps release telemetry rows to L005_ReleaseTelemetry, with a seven-part composite key and
 * required columns except the end time.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class L005Configuration : EntityTypeConfiguration<L005_ReleaseTelemetry> {
        public L005Configuration() {
            this.ToTable("L005_ReleaseTelemetry");

            // Each row is identified by entity, product, version, build, release date, attachment
            // and station together; inserting another row with all seven values equal violates the
            // key.
            this.HasKey(a => new { a.C003_Id, a.L005_IdProduto, a.L005_VersaoProduto, a.L005_BuildProduto, a.L005_DataLiberacao, a.L005_Attachment, a.L005_Estacao });
            this.Property(a => a.C003_Id).HasColumnName("C003_Id").IsRequired();
            this.Property(a => a.L005_IdProduto).HasColumnName("L005_IdProduto").IsRequired();
            this.Property(a => a.L005_VersaoProduto).HasColumnName("L005_VersaoProduto").HasMaxLength(15).IsRequired();
            this.Property(a => a.L005_BuildProduto).HasColumnName("L005_BuildProduto").IsRequired();
            this.Property(a => a.L005_DataLiberacao).HasColumnName("L005_DataLiberacao").IsRequired();
            this.Property(a => a.L005_Attachment).HasColumnName("L005_Attachment").HasMaxLength(128).IsRequired();
            this.Property(a => a.L005_Attachment).HasColumnName("L005_Attachment").IsRequired();
            this.Property(a => a.L005_Inicio).HasColumnName("L005_Inicio").IsRequired();
            this.Property(a => a.L005_ContadorDeReinicios).HasColumnName("L005_ContadorDeReinicios").IsRequired();
            // Only the end time is optional, matching the nullable property, so a row can exist
            // before an end is recorded.
            this.Property(a => a.L005_Fim).HasColumnName("L005_Fim").IsOptional();
        }
    }
}
