/*
 * Maps R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes with a three-part key and wires its
 * audit and activation relationships. The key combines C003_ID and C006_ID, which the caller
 * supplies, with R007_ID, which the database generates.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R007Configuration : EntityTypeConfiguration<R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes>
    {
        public R007Configuration()
        {
            ToTable("R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes");
            HasKey(a => new { a.C003_ID, a.C006_ID, a.R007_ID });

            #region Propriedades

            Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            Property(a => a.C006_ID)
                .HasColumnName("C006_ID")
                .IsRequired();

            // Part of the composite key but filled in by the database on insert, so only C003_ID
            // and C006_ID need values before saving.
            Property(a => a.R007_ID)
                .HasColumnName("R007_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            Property(a => a.R007_DataHora_Movimento)
                .HasColumnName("R007_DataHora_Movimento")
                .IsRequired();

            #endregion

            #region Relacionamentos

            // Audit rows use all three key columns as their foreign key, so each one must match an
            // existing activation. With cascade off, an activation that still has audit rows
            // cannot be deleted.
            HasMany(a => a.S003_WSLicenseAuditoria).WithRequired(a => a.R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes).HasForeignKey(a => new { a.C003_ID, a.C006_ID, a.R007_ID }).WillCascadeOnDelete(false);
            // One-to-zero-or-one with T004 as the dependent: its key is this entity's composite
            // key, and it cannot exist without this row.
            HasOptional(a => a.T004_AtivacoesDeProdutos).WithRequired(a => a.R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes);

            #endregion
        }
    }
}
