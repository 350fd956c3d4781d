/*
 * Maps the entity-to-responsible-person link, keyed by entity alone so each entity has at most
 * one.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class R003Configuration : EntityTypeConfiguration<R003_SobreResponsaveis_EntidadesDeRelacionamentos> {
        public R003Configuration() {
            this.ToTable("R003_SobreResponsaveis_EntidadesDeRelacionamentos");

            this.HasKey(a => a.C003_ID);
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            // CPF text is required and limited to 14 characters.
            this.Property(a => a.C005_CPF).HasColumnName("C005_CPF").HasMaxLength(14).IsRequired();
        }

    }
}
