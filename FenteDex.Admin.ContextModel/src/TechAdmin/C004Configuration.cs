/*
 * Maps the C004 entity to its table through EF6 fluent configuration, with a database-generated
 * key and a required description of up to 60 characters.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    internal class C004Configuration : EntityTypeConfiguration<C004_GruposDeRelacionamento>
    {
        public C004Configuration()
        {
            ToTable("C004_GruposDeRelacionamento");
            HasKey(a => a.C004_ID);
            Property(a => a.C004_ID).HasColumnName("C004_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();

            Property(a => a.C004_Descricao).HasColumnName("C004_Descricao").HasMaxLength(60).IsRequired();

            // Each C003 row must name its group through C004_ID. Cascade is off, so deleting a
            // C004 row that C003 rows still reference fails instead of removing them.
            HasMany(a => a.C003_EntidadesDeRelacionamentos).WithRequired(a => a.C004_GruposDeRelacionamento).HasForeignKey(a => a.C004_ID).WillCascadeOnDelete(false);
        }
    }
}
