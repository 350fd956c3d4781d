/*
 * Maps the C045_RecursosTechAdmin entity onto its table with Entity Framework 6 fluent
 * configuration: the key, a required description of up to 200 characters, a required order value
 * and three one-to-many relationships. The first relationship is self-referencing, so resources
 * form a tree in which a null C045_ParentID marks a root.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C045Configuration : EntityTypeConfiguration<C045_RecursosTechAdmin>
    {
        public C045Configuration()
        {
            //Table & Column Mappings
            this.ToTable("C045_RecursosTechAdmin");
            this.HasKey(a => a.C045_ID);
            this.Property(a => a.C045_ID).HasColumnName("C045_ID").IsRequired();
            this.Property(a => a.C045_Descricao).HasColumnName("C045_Descricao").HasMaxLength(200).IsRequired();
            this.Property(a => a.C045_ParentID).HasColumnName("C045_ParentID").IsOptional();
            this.Property(a => a.C045_Ordem).HasColumnName("C045_Ordem").IsRequired();
            //Relationships
            this.HasMany(a => a.C045_RecursosTechAdmin_Filhos)
                .WithOptional(a => a.C045_RecursosTEchAdmin)
                .HasForeignKey(a => a.C045_ParentID);
            // R019 rows cannot exist without a resource, while S002 audit rows may leave C045_ID
            // null.
            this.HasMany(a => a.R019_C046xC045_Filhos)
                .WithRequired(a => a.C045_RecursosTechAdmin)
                .HasForeignKey(a => a.C045_ID);
            this.HasMany(a => a.S002_Auditoria)
                .WithOptional(a => a.C045_RecursosTechAdmin)
                .HasForeignKey(a => a.C045_ID);
        }
    }
}
