/*
 * Declares the vehicle manufacturer entity and maps it with Entity Framework 6. The mapping has a
 * database-generated key, a required description of up to 50 characters kept unique by an index,
 * and a one-to-many link to vehicle models that does not cascade deletes.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
	public class S026_FabricantesDeVeiculos
	{
		public S026_FabricantesDeVeiculos()
		{
			// An empty set lets models be added to a new manufacturer without a null check.
			this.C039_ModelosDeVeiculos = new HashSet<C039_ModelosDeVeiculos>();
		}

		public string S026_Descricao { get; set; }
		public int S026_ID { get; set; }

		public virtual ICollection<C039_ModelosDeVeiculos> C039_ModelosDeVeiculos { get; set; }

		public override string ToString()
		{
			return S026_Descricao;
		}


	}

	internal class S026Configuration : EntityTypeConfiguration<S026_FabricantesDeVeiculos>
	{
		public S026Configuration()
		{
			//Table & Column Mappings
			this.ToTable("S026_FabricantesDeVeiculos");
			this.HasKey(a => a.S026_ID);
			this.Property(a => a.S026_ID).HasColumnName("S026_ID").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			this.Property(a => a.S026_Descricao).HasColumnName("S026_Descricao").HasMaxLength(50).IsRequired();

			// Saving a second manufacturer with the same description fails at the database.
			this.HasIndex(a => a.S026_Descricao).IsUnique();

			//Relationships
			this.HasMany(a => a.C039_ModelosDeVeiculos).WithRequired(a => a.S026_FabricantesDeVeiculos).HasForeignKey(a => a.S026_ID).WillCascadeOnDelete(false);
		}
	}
}
