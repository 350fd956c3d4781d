/*
 * Maps the link between entities and addresses to its table.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class R001Configuration : EntityTypeConfiguration<R001_Enderecos_EntidadesDeRelacimentos> {
        public R001Configuration() {
            this.ToTable("R001_Enderecos_EntidadesDeRelacimentos");
            
            // Keying on entity plus the billing flag allows at most two rows per entity: one
            // billing address and one other.
            this.HasKey(a => new { a.C003_ID, a.R001_IsEnderecoCobranca});
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.R001_IsEnderecoCobranca).HasColumnName("R001_IsEnderecoCobranca").IsRequired();

            this.Property(a => a.C002_ID).HasColumnName("C002_ID").IsRequired();

        }

    }
}
