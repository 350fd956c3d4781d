/*
 * Maps C028_CampanhasMarketing to its table with an identity key, a required name of up to 50
 * characters and an optional description of up to 250. It is linked to C031_MensagensMarketing
 * rows through their nullable C028_ID, so a C031 row may belong to no C028 row. Cascade is off, so
 * deleting a C028 row doesn't remove those C031 rows.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C028Configuration : EntityTypeConfiguration<C028_CampanhasMarketing>
    {
        public C028Configuration()
        {
            // Propriedades
            ToTable("C028_CampanhasMarketing");

            HasKey(t => t.C028_ID);

            Property(t => t.C028_ID).HasColumnName("C028_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C028_Nome).HasColumnName("C028_Nome").IsRequired().HasMaxLength(50);
            Property(t => t.C028_Descricao).HasColumnName("C028_Descricao").IsOptional().HasMaxLength(250);

            // Relações
            HasMany(t => t.C031_MensagensMarketing)
                .WithOptional(t => t.C028_CampanhasMarketing)
                .HasForeignKey(t => t.C028_ID).WillCascadeOnDelete(false);
        }
    }
}
