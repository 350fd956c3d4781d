/*
 * Maps C018_UnidadeMedida to its table using the EF6 fluent API. It sets an identity key, two
 * required strings with length limits, two required flags and a one-to-many link to C019_Produtos.
 * These rules become the column definitions and the checks EF runs on SaveChanges.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C018Configuration : EntityTypeConfiguration<C018_UnidadeMedida>
    {
        public C018Configuration()
        {
            ToTable("C018_UnidadeMedida");
            HasKey(a => a.C018_ID);
            #region Propriedades

            // The database assigns C018_ID on insert, so EF does not send any value set on a new
            // instance.
            Property(a => a.C018_ID)
                .HasColumnName("C018_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            // Becomes a non-null nvarchar(6) column, and EF validation rejects a null value.
            Property(a => a.C018_Unidade)
                .HasColumnName("C018_Unidade")
                .HasMaxLength(6)
                .IsRequired();

            Property(a => a.C018_Descricao)
                .HasColumnName("C018_Descricao")
                .HasMaxLength(60)
                .IsRequired();

            Property(a => a.C018_IsDesativado)
                .HasColumnName("C018_IsDesativado")
                .IsRequired();

            Property(a => a.C018_IsPermiteCasaDecimal)
                .HasColumnName("C018_IsPermiteCasaDecimal")
                .IsRequired();

            // Each product must reference exactly one unit through C018_ID. With cascade off,
            // deleting a unit that products still reference fails at the database instead of
            // removing those products.
            HasMany(e => e.C019_Produtos)
                .WithRequired(e => e.C018_UnidadeMedida)
                .HasForeignKey(e => e.C018_ID)
                .WillCascadeOnDelete(false);

            #endregion
        }
    }
}
