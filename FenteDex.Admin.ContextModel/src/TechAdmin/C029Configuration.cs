/*
 * Maps C029_ListasMarketing to its table and ties it to two kinds of child rows, each through a
 * required C029_ID. Deleting a C029 row cascades to its C030_EmailsMarketing rows, so its
 * addresses are deleted with it.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C029Configuration : EntityTypeConfiguration<C029_ListasMarketing>
    {
        public C029Configuration()
        {
            // Propriedades
            ToTable("C029_ListasMarketing");

            HasKey(t => t.C029_ID);

            Property(t => t.C029_ID).HasColumnName("C029_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(t => t.C029_Nome).HasColumnName("C029_Nome").IsRequired().HasMaxLength(50);
            Property(t => t.C029_Descricao).HasColumnName("C029_Descricao").IsOptional().HasMaxLength(250);
            Property(t => t.C029_DataCriacao).HasColumnName("C029_DataCriacao").IsRequired();

            // Relações
            HasMany(t => t.C030_EmailsMarketing)
                .WithRequired(t => t.C029_ListasMarketing)
                .HasForeignKey(t => t.C029_ID).WillCascadeOnDelete(true);

            // Unlike the C030 rows, C031 rows get no cascade: a C029 row that still has C031 rows
            // can't be deleted until those rows are removed or pointed at another C029 row.
            HasMany(t => t.C031_MensagensMarketing)
                .WithRequired(t => t.C029_ListasMarketing)
                .HasForeignKey(t => t.C029_ID).WillCascadeOnDelete(false);
        }
    }
}
