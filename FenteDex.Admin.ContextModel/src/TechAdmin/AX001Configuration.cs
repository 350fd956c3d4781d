/*
 * Maps AX001_RamosAtividade to its table for Entity Framework 6. It sets a generated key, a
 * required non-Unicode description of at most 45 characters and a required boolean flag. It also
 * defines two links that do not cascade on delete: an optional one to C003 rows and a required one
 * to R016 rows.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class AX001Configuration : EntityTypeConfiguration<AX001_RamosAtividade>
    {
        public AX001Configuration()
        {
            ToTable("AX001_RamosAtividade");
            HasKey(a => a.AX001_Id);

            Property(a => a.AX001_Id)
                .HasColumnName("AX001_Id")
                .IsRequired()
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            Property(a => a.AX001_Descricao)
                .HasColumnName("AX001_Descricao")
                .HasMaxLength(45)
                .IsUnicode(false)
                .IsRequired();

            Property(a => a.AX001_PossuiPropriedade)
                .HasColumnName("AX001_PossuiPropriedade")
                .IsRequired();

            // WithOptional leaves C003's AX001_Id nullable, so those rows can exist without this
            // reference, and deleting a still-referenced AX001 row is refused.
            HasMany(a => a.C003_EntidadesDeRelacionamentos)
                .WithOptional(a => a.AX001_RamosAtividade)
                .HasForeignKey(a => a.AX001_Id)
                .WillCascadeOnDelete(false);

            HasMany(a => a.R016_C042xAX001)
                .WithRequired(a => a.AX001_RamosAtividade)
                .HasForeignKey(a => a.AX001_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
