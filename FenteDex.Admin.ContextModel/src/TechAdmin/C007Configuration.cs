/*
 * Maps the C007 entity with an identity key, a required 30-character description and a required
 * value stored in the SQL Server money type.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    internal class C007Configuration : EntityTypeConfiguration<C007_IndexadoresFinanceiros>
    {
        public C007Configuration()
        {
            ToTable("C007_IndexadoresFinanceiros");
            HasKey(a => a.C007_ID);

            Property(a => a.C007_ID).HasColumnName("C007_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();

            Property(a => a.C007_Descricao).HasColumnName("C007_Descricao").HasMaxLength(30).IsRequired();

            Property(a => a.C007_Valor).HasColumnName("C007_Valor").HasColumnType("money").IsRequired();

            // No HasForeignKey is given, so EF picks the R006 foreign key column by its
            // conventions. With cascade off, a C007 row still used by R006 rows cannot be deleted.
            HasMany(a => a.R006_SobreFinanceiro).WithRequired(a => a.C007_IndexadoresFinanceiros).WillCascadeOnDelete(false);
        }
    }
}
