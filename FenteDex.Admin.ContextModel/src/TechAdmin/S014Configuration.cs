/*
 * Maps the vehicle color lookup to S014_CoresVeiculos with an identity key and a required
 * description of up to 30 characters. It also links each color to the vehicles that use it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class S014Configuration : EntityTypeConfiguration<S014_CoresVeiculos>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public S014Configuration()
        {
            #region Configurações padrões
            ToTable("S014_CoresVeiculos");
            HasKey(_ => _.S014_ID);
            Property(_ => _.S014_ID).HasColumnName("S014_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
			Property(_ => _.S014_Descricao).HasColumnName("S014_Descricao").HasMaxLength(30).IsRequired();
            // The unique index means two colors cannot share a description, so inserting a
            // duplicate fails at SaveChanges.
            HasIndex(_ => _.S014_Descricao).IsUnique();
            #endregion

            #region Relacionamentos
            // This link is required and does not cascade: each vehicle must have a color, and a
            // color in use cannot be deleted.
            HasMany(_ => _.C021_Veiculos).WithRequired(_ => _.S014_CoresVeiculos).HasForeignKey(_ => _.S014_ID).WillCascadeOnDelete(false);
            #endregion
        }
        #endregion
    }
}
