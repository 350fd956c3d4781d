/*
 * Maps user profiles to C046_PerfisDeUsuarios with an identity key, two required flags and a
 * required name of up to 100 characters. It then links each profile to C009 login rows and to R019
 * rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C046Configuration : EntityTypeConfiguration<C046_PerfisDeUsuarios>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public C046Configuration()
        {
            #region Configurações padrões
            ToTable("C046_PerfisDeUsuarios");
            HasKey(_ => _.C046_ID);
            Property(_ => _.C046_ID).HasColumnName("C046_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
			Property(_ => _.C046_IsAdministrador).HasColumnName("C046_IsAdministrador").IsRequired();
			Property(_ => _.C046_IsDesativado).HasColumnName("C046_IsDesativado").IsRequired();
			Property(_ => _.C046_Nome).HasColumnName("C046_Nome").HasMaxLength(100).IsRequired();
            #endregion

            #region Relacionamentos
            // The link is optional, so a C009 row may have no profile. Because there is no
            // cascade, deleting a profile never deletes logins.
            HasMany(_ => _.C009_SobreLogin_Filhos).WithOptional(_ => _.C046_PerfisDeUsuarios).HasForeignKey(_ => _.C046_ID).WillCascadeOnDelete(false);
            // This link is required and does not cascade, so a profile cannot be deleted while
            // R019 rows still reference it.
            HasMany(_ => _.R019_C046xC045_Filhos).WithRequired(_ => _.C046_PerfisDeUsuarios).HasForeignKey(_ => _.C046_ID).WillCascadeOnDelete(false);
            #endregion
        }
        #endregion
    }
}
