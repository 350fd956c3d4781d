/*
 * Maps the C041_Conexao entity onto the table of the same name with the Entity Framework 6 fluent
 * API; all of the mapping is done in the constructor.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C041Configuration : EntityTypeConfiguration<C041_Conexao>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public C041Configuration()
        {
            #region Relacionamentos
            #endregion

            #region Configurações padrões
            ToTable("C041_Conexao");
            HasKey(_ => _.C041_ID);
            // With the Identity option the database assigns C041_ID on insert, so any value set
            // before SaveChanges is not written and is replaced by the generated one.
            Property(_ => _.C041_ID).HasColumnName("C041_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(_ => _.C003_ID).HasColumnName("C003_ID").IsRequired();
            Property(_ => _.C041_Tipo).HasColumnName("C041_Tipo").IsRequired();
			// These limits set the column sizes, and IsRequired makes the server, user and
			// password columns NOT NULL.
			Property(_ => _.C041_Servidor).HasColumnName("C041_Servidor").HasMaxLength(100).IsRequired();
			Property(_ => _.C041_Usuario).HasColumnName("C041_Usuario").HasMaxLength(50).IsRequired();
			Property(_ => _.C041_Senha).HasColumnName("C041_Senha").HasMaxLength(50).IsRequired();
            #endregion
        }
        #endregion
    }
}
