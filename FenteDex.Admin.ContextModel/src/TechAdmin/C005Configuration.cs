/*
 * Maps the C005 entity to its table. It is keyed by a CPF string of up to 14 characters rather
 * than a generated number. Name, RG and birth date are required, and both phone columns are
 * nullable.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    internal class C005Configuration : EntityTypeConfiguration<C005_SobreResponsaveis>
    {
        public C005Configuration()
        {
            ToTable("C005_SobreResponsaveis");
            // Because CPF is the key, it cannot be changed once the entity is saved, and two rows
            // with the same CPF cannot both be stored.
            HasKey(a => a.C005_CPF);

            Property(a => a.C005_CPF).HasColumnName("C005_CPF").HasMaxLength(14).IsRequired();

            Property(a => a.C005_DataNascimento).HasColumnName("C005_DataNascimento").IsRequired();

            Property(a => a.C005_Nome).HasColumnName("C005_Nome").HasMaxLength(100).IsRequired();

            Property(a => a.C005_RG).HasColumnName("C005_RG").HasMaxLength(20).IsRequired();

            Property(a => a.C005_Telefone).HasColumnName("C005_Telefone").HasMaxLength(15).IsOptional();

            Property(a => a.C005_Celular).HasColumnName("C005_Celular").HasMaxLength(15).IsOptional();

            // R003 link rows must carry this CPF. With cascade off, a C005 row that still has link
            // rows cannot be deleted until those rows are removed.
            HasMany(a => a.R003_SobreResponsaveis_EntidadesDeRelacionamentos).WithRequired(a => a.C005_SobreResponsaveis).HasForeignKey(a => a.C005_CPF).WillCascadeOnDelete(false);
        }
    }
}
