/*
 * Maps C017_Cargos to its table with Entity Framework fluent configuration. It sets an identity
 * key and a required name of up to 50 characters. C010_SobreFuncionarios and
 * C038_ContatoResponsavels rows each require a C017 row through their C017_ID column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C017Configuration : EntityTypeConfiguration<C017_Cargos>
    {
        public C017Configuration()
        {
            ToTable("C017_Cargos");

            //chave primaria

            HasKey(a => a.C017_ID);

            // Identity means the database assigns C017_ID on insert, and Entity Framework reads
            // the new value back after SaveChanges.
            Property(a => a.C017_ID)
                .HasColumnName("C017_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            //campo

            Property(a => a.C017_Nome)
                .HasColumnName("C017_Nome")
                .HasMaxLength(50)
                .IsRequired();
            //relacionamentos

            //one to many
            HasMany(e => e.C010_SobreFuncionarios)
                    .WithRequired(e => e.C017_Cargos)
                    .HasForeignKey(a => a.C017_ID)
                    .WillCascadeOnDelete(false);

            // Cascade is off on both links, so deleting a C017 row that still has dependent rows
            // is refused by the foreign key instead of removing those rows.
            HasMany(a => a.C038_ContatoResponsavels)
                .WithRequired(a => a.C017_Cargos)
                .HasForeignKey(a => a.C017_ID)
                .WillCascadeOnDelete(false);
        }
    }
}
