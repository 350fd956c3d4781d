/*
 * Defines C039_ModelosDeVeiculos and its EF6 mapping. Each model references one S015 record and
 * one S026 record through required integer keys. It has a description that must be unique across
 * all rows, and it is the required parent of C021 vehicles through C039_ID. The constructor
 * prepares the empty vehicle set for new models.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C039_ModelosDeVeiculos
    {
        public C039_ModelosDeVeiculos()
        {
            this.C021_Veiculos = new HashSet<C021_Veiculos>();
        }

        /// <summary>
        /// The description is the display text returned by ToString, and the unique index below
        /// keeps it distinct across all models.
        /// </summary>
        public string C039_Descricao { get; set; }
        public int C039_ID { get; set; }
        public int S015_ID { get; set; }
        public int S026_ID { get; set; }

        public virtual S015_TiposDeCombustiveisVeiculos S015_TiposDeCombustiveisVeiculos { get; set; }
        public virtual S026_FabricantesDeVeiculos S026_FabricantesDeVeiculos { get; set; }
        public virtual ICollection<C021_Veiculos> C021_Veiculos { get; set; }

        public override string ToString() => C039_Descricao;
    }

    internal class C039Configuration : EntityTypeConfiguration<C039_ModelosDeVeiculos>
    {
        public C039Configuration()
        {
            ToTable("C039_ModelosDeVeiculos");
            HasKey(a => a.C039_ID);

            // The key is generated by the database even though it is declared after the
            // description.
            Property(a => a.C039_ID).HasColumnName("C039_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C039_Descricao).HasColumnName("C039_Descricao").HasMaxLength(100).IsRequired();
            Property(a => a.S015_ID).HasColumnName("S015_ID").IsRequired();
            Property(a => a.S026_ID).HasColumnName("S026_ID").IsRequired();

            // A unique index on the description column; saving a second model with an existing
            // description fails in the database with an update exception.
            HasIndex(a => a.C039_Descricao).IsUnique();

            //Metodo de Exclusão no Cascata
            HasMany(a => a.C021_Veiculos).WithRequired(a => a.C039_ModelosDeVeiculos).HasForeignKey(a => a.C039_ID).WillCascadeOnDelete(false);
        }
    }
}
