/*
 * Maps C027_BandeirasPostos to its table with an identity key and a required name of up to 50
 * characters. It is linked to C003 rows through an optional C027_ID on them, so a C003 row may
 * point at none. Cascade is off, so deleting a C027 row doesn't delete C003 rows.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C027Configuration : EntityTypeConfiguration<C027_BandeirasPostos>
    {
        public C027Configuration()
        {
            // Propriedades
            ToTable("C027_BandeirasPostos");

            HasKey(t => t.C027_ID);

            Property(t => t.C027_ID).HasColumnName("C027_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C027_Nome).HasColumnName("C027_Nome").IsRequired().HasMaxLength(50);

            // Relações
            HasMany(t => t.C003_EntidadesDeRelacionamentos)
                .WithOptional(t => t.C027_BandeirasPostos)
                .HasForeignKey(t => t.C027_ID).WillCascadeOnDelete(false);
        }
    }
}
