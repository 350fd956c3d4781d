/*
 * Maps C016_SobrePortaleEntidades to its table with the Entity Framework 6 fluent API, and all
 * five of its columns are required.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    class C016Configuration : EntityTypeConfiguration<C016_SobrePortaleEntidades>
    {
        public C016Configuration()
        {
            this.ToTable("C016_SobrePortaleEntidades");
            // Because C003_ID is the primary key, the table can hold at most one row for each
            // C003_ID value.
            this.HasKey(a => a.C003_ID);

            this.Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();
            // The three portal strings are required and limited to 60, 60 and 150 characters. By
            // default, a null or longer value fails validation at SaveChanges.
            this.Property(a => a.C016_Portal_Servidor)
                .HasColumnName("C016_Portal_Servidor")
                .HasMaxLength(60)
                .IsRequired();
            this.Property(a => a.C016_Portal_DB)
                .HasColumnName("C016_Portal_DB")
                .HasMaxLength(60)
                .IsRequired();
            this.Property(a => a.C016_Portal_WsUrl)
                .HasColumnName("C016_Portal_WsUrl")
                .HasMaxLength(150)
                .IsRequired();
            this.Property(a => a.C016_SincronizacaoInicial)
                .HasColumnName("C016_SincronizacaoInicial")
                .IsRequired();
        }
    }
}
