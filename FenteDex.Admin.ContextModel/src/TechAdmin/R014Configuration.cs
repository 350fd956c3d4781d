/*
 * Maps R014_TitulosXClienteXSoftware with a single identity key, R014_ID. Because the key is not
 * composite, the same T003_ID, C003_ID and C006_ID combination may appear in several rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R014Configuration : EntityTypeConfiguration<R014_TitulosXClienteXSoftware>
    {
        public R014Configuration()
        {
            ToTable("R014_TitulosXClienteXSoftware");
            HasKey(a => a.R014_ID);
            
            #region Propriedades

            Property(a => a.R014_ID)
                .HasColumnName("R014_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            // Optional, matching the nullable int? property, so a row may have no C006 entry.
            Property(a => a.C006_ID)
                .HasColumnName("C006_ID")
                .IsOptional();

            Property(a => a.T003_ID)
                .HasColumnName("T003_ID")
                .IsRequired();

            // A double property, which EF maps to a SQL float column by default.
            Property(a => a.R014_Valor)
                .HasColumnName("R014_Valor")
                .IsRequired();

            Property(a => a.R014_IsClientePadrao)
                .HasColumnName("R014_IsClientePadrao")
                .IsRequired();

            #endregion
        }
    }
}
