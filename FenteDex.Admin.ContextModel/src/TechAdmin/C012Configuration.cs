/*
 * Entity Framework fluent mapping for the C012_PlanosDeContas entity. It binds each property to a
 * same-named column in the C012_PlanosDeContas table, sets the key, length limits and required
 * flags, and declares the two one-to-many links from an account to its entities and titles.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    /// <summary>
    /// Maps chart-of-accounts entries; both dependents require an account.
    /// </summary>
    class C012Configuration : EntityTypeConfiguration<C012_PlanosDeContas>
    {
        public C012Configuration()
        {
            this.ToTable("C012_PlanosDeContas");
            this.HasKey(a => a.C012_ID);

            // The database fills C012_ID as an identity column on insert, so new entities leave it
            // unset.
            this.Property(a => a.C012_ID)
                .HasColumnName("C012_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            // Descriptions over 100 characters fail Entity Framework validation at save time.
            this.Property(a => a.C012_Descricao)
                .HasColumnName("C012_Descricao")
                .HasMaxLength(100)
                .IsRequired();

            this.Property(a => a.C012_IsBasico)
                .HasColumnName("C012_IsBasico")
                .IsRequired();

            this.Property(a => a.C012_IsDesativado)
                .HasColumnName("C012_IsDesativado")
                .IsRequired();

            // C012_PC is required and is capped at 12 characters.
            this.Property(a => a.C012_PC)
                .HasColumnName("C012_PC")
                .HasMaxLength(12)
                .IsRequired();

            // Cascade is off, so deleting an account that any entity or title still references
            // fails at the database instead of removing them.
            this.HasMany(a => a.C003_EntidadesDeRelacionamentos)
                .WithOptional(a => a.C012_PlanosDeContas)
                .HasForeignKey(a => a.C012_ID)
                .WillCascadeOnDelete(false);

            // Unlike entities, whose C012_ID may be null, every title must reference an account.
            this.HasMany(a => a.T003_Titulos)
                .WithRequired(a => a.C012_PlanosDeContas)
                .HasForeignKey(a => a.C012_ID)
                .WillCascadeOnDelete(false);
        }
    }
}
