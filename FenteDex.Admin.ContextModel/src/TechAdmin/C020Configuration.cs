/*
 * Maps C020_ServidoresBackupCloud to its table with an identity key, a required name of up to 50
 * characters, a required URL of up to 500 characters and a required time column. It links the
 * table one-to-many to C003_EntidadesDeRelacionamentos through an optional C020_ID, so C003 rows
 * may have no server. No cascade delete is set on that link.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C020Configuration : EntityTypeConfiguration<C020_ServidoresBackupCloud>
    {
        public C020Configuration()
        {
            ToTable("C020_ServidoresBackupCloud");

            //chave primaria

            HasKey(a => a.C020_ID);

            Property(a => a.C020_ID)
                .HasColumnName("C020_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            //campo

            Property(a => a.C020_Nome)
                .HasColumnName("C020_Nome")
                .HasMaxLength(50)
                .IsRequired();

            // 500 characters is the upper limit; a longer URL fails Entity Framework validation on
            // save by default.
            Property(a => a.C020_Url)
                .HasColumnName("C020_Url")
                .HasMaxLength(500)
                .IsRequired();

            Property(a => a.C020_Horario)
                .HasColumnName("C020_Horario")
                .IsRequired();

            //relacionamentos

            //one to many

            HasMany(a => a.C003_EntidadesDeRelacionamentos)
                .WithOptional(a => a.C020_ServidoresBackupCloud)
                .HasForeignKey(a => a.C020_ID)
                .WillCascadeOnDelete(false);

        }
    }
}
