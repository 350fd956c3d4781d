/*
 * Maps the link between an entity and a contracted software to its table, keyed by the entity and
 * software ids, and sets up its one-to-optional financial record and its many activations.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    internal class R004Configuration : EntityTypeConfiguration<R004_EntidadesDeRelacionamentos_SoftwaresComercializados> {
        public R004Configuration() {
            this.ToTable("R004_EntidadesDeRelacionamentos_SoftwaresComercializados");

            this.HasKey(a => new { a.C003_ID, a.C006_ID });
            this.Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            this.Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();

            // Stored as non-Unicode varchar(max), so these file fields have no length cap and are
            // nullable.
            this.Property(a => a.R004_ArquivoContrato).HasColumnName("R004_ArquivoContrato").HasColumnType("varchar(max)").IsOptional();
            this.Property(a => a.R004_ArquivoDeclaracaoConjunta).HasColumnName("R004_ArquivoDeclaracaoConjunta").HasColumnType("varchar(max)").IsOptional();
            this.Property(a => a.R004_ArquivoLayout).HasColumnName("R004_ArquivoLayout").HasColumnType("varchar(max)").IsOptional();

            this.Property(a => a.R004_QuantidadeDeCopias).HasColumnName("R004_QuantidadeDeCopias").IsOptional();
            this.Property(a => a.R004_QuantidadeDeDiasALiberar).HasColumnName("R004_QuantidadeDeDiasALiberar").IsOptional();

            this.Property(a => a.R004_Build).HasColumnName("R004_Build").HasMaxLength(100).IsRequired();
            this.Property(a => a.R004_BuildDataHora).HasColumnName("R004_BuildDataHora").IsOptional();

            // The financial row shares this key and cannot exist without it; deleting a contract
            // also deletes its financial row.
            this.HasOptional(a => a.R006_SobreFinanceiro).WithRequired(a => a.R004_EntidadesDeRelacionamentos_SoftwaresComercializados).WillCascadeOnDelete(true);
            // Activations reference the same two-part key, but deletion does not cascade, so a
            // contract that still has activations cannot be deleted until they are removed.
            this.HasMany(a => a.R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes).WithRequired(a => a.R004_EntidadesDeRelacionamentos_SoftwaresComercializados).HasForeignKey(a => new { a.C003_ID, a.C006_ID }).WillCascadeOnDelete(false);
        }
    }
}
