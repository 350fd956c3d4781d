/*
 * Maps fine types to S025_TiposDeMultas with an identity key, a unique description and a required
 * points value. It also links each type to the C025 fines recorded under it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S025Configuration : EntityTypeConfiguration<S025_TiposDeMultas>
    {
        #region Propriedades construtoras
        #endregion

        #region Propriedades de estância

        #endregion

        #region Construtores
        public S025Configuration()
        {
            #region Configurações padrões
            ToTable("S025_TiposDeMultas");
            HasKey(_ => _.S025_ID);
            Property(_ => _.S025_ID).HasColumnName("S025_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
			// The varchar type makes this a non-Unicode column of at most 50 characters, unlike
			// the nvarchar descriptions of the other lookups.
			Property(_ => _.S025_Descricao).HasColumnName("S025_Descricao").HasColumnType("varchar").HasMaxLength(50).IsRequired();
			Property(_ => _.S025_Pontos).HasColumnName("S025_Pontos").IsRequired();
            // The unique index means two fine types cannot share a description, so inserting a
            // duplicate fails at SaveChanges.
            HasIndex(_ => _.S025_Descricao).IsUnique();
            #endregion

            #region Relacionamentos
            // This link is required and does not cascade: each fine must have a type, and a type
            // in use cannot be deleted.
            HasMany(_ => _.C025_Multas_Filhas).WithRequired(_ => _.S025_TiposDeMultas).HasForeignKey(_ => _.S025_ID).WillCascadeOnDelete(false);
            #endregion
        }
        #endregion
    }
}
