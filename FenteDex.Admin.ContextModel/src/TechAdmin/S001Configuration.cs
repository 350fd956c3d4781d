/*
 * Maps S001_UnidadesFederativas with its two-character S001_Sigla as the key and adds a unique
 * index on the name. It also links the entity one-to-many to C001_Municipios through that same
 * string key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S001Configuration : EntityTypeConfiguration<S001_UnidadesFederativas>
    {
        public S001Configuration()
        {
            this.ToTable("S001_UnidadesFederativas");
            // A natural string key that the database does not generate, so S001_Sigla must be set
            // before insert.
            this.HasKey(a => a.S001_Sigla);
            
            #region Propriedades

            this.Property(a => a.S001_Sigla)
                .HasColumnName("S001_Sigla")
                .HasMaxLength(2)
                .IsRequired();

            this.Property(a => a.S001_Nome)
                .HasColumnName("S001_Nome")
                .HasMaxLength(35)
                .IsRequired();

            this.Property(a => a.S001_Codigo)
                .HasColumnName("S001_Codigo")
                .IsOptional();

            this.Property(a => a.S001_IsNFeContigencia)
                .HasColumnName("S001_IsNFeContigencia")
                .IsRequired();

            // The database rejects any insert or update that would give two rows the same name.
            this.HasIndex(a => a.S001_Nome)
                .IsUnique();

            #endregion
            
            #region Relacionamentos

            // Each municipality must reference a row here through S001_Sigla. With cascade off, a
            // row that municipalities still reference cannot be deleted.
            this.HasMany(a => a.C001_Municipios)
                .WithRequired(a => a.S001_UnidadesFederativas)
                .HasForeignKey(a => a.S001_Sigla)
                .WillCascadeOnDelete(false);

            #endregion
        }
    }
}
