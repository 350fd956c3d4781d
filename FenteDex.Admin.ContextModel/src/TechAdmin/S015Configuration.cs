/*
 * Maps the fuel type lookup to S015_TiposDeCombustiveisVeiculos with an identity key and a
 * required description of up to 30 characters. It also links each fuel type to the C039 vehicle
 * models that use it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S015Configuration : EntityTypeConfiguration<S015_TiposDeCombustiveisVeiculos>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public S015Configuration()
        {
            #region Configurações padrões
            ToTable("S015_TiposDeCombustiveisVeiculos");
            HasKey(_ => _.S015_ID);
            Property(_ => _.S015_ID).HasColumnName("S015_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
			Property(_ => _.S015_Descricao).HasColumnName("S015_Descricao").HasMaxLength(30).IsRequired();
            // The unique index means two fuel types cannot share a description, so inserting a
            // duplicate fails at SaveChanges.
            HasIndex(_ => _.S015_Descricao).IsUnique();
            #endregion

            #region Relacionamentos
            // This link is required and does not cascade: each model must have a fuel type, and a
            // fuel type in use cannot be deleted.
            HasMany(_ => _.C039_ModelosDeVeiculos).WithRequired(_ => _.S015_TiposDeCombustiveisVeiculos).HasForeignKey(_ => _.S015_ID).WillCascadeOnDelete(false);
            #endregion
        }
        #endregion
    }
}
