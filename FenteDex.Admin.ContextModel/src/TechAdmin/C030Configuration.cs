/*
 * Maps C030_EmailsMarketing to its table: an identity key, the required C029_ID of the owning row,
 * an address of up to 50 characters and a non-null C030_Desativado flag.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C030Configuration : EntityTypeConfiguration<C030_EmailsMarketing>
    {
        public C030Configuration()
        {
            // Propriedades
            ToTable("C030_EmailsMarketing");

            HasKey(t => t.C030_ID);

            Property(t => t.C030_ID).HasColumnName("C030_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C029_ID).HasColumnName("C029_ID").IsRequired();
            // Addresses longer than 50 characters are rejected on save, and null is not allowed.
            Property(t => t.C030_Email).HasColumnName("C030_Email").IsRequired().HasMaxLength(50);
            Property(t => t.C030_Desativado).HasColumnName("C030_Desativado").IsRequired();
        }
    }
}
