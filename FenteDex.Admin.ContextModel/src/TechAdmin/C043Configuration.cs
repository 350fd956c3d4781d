/*
 * Maps the localized titles of C042 resources to the C043_RecursoLocalizadoTPPlus table. The link
 * back to the resource is configured from the C042 side.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C043Configuration : EntityTypeConfiguration<C043_RecursoLocalizadoTPPlus>
    {
        #region Propriedades construtoras
        #endregion

        #region Propriedades de estância

        #endregion

        #region Construtores
        public C043Configuration()
        {

            #region Configurações padrões
            ToTable("C043_RecursoLocalizadoTPPlus");
            // The composite key allows one title per resource and locale, so a second row with the
            // same pair is rejected.
            HasKey(a => new {a.C042_Id, a.C043_Locale});

            Property(_ => _.C042_Id).HasColumnName("C042_Id").IsRequired();
            Property(_ => _.C043_Locale).HasColumnName("C043_Locale").HasMaxLength(50).IsRequired();
            Property(_ => _.C043_Titulo).HasColumnName("C043_Titulo").HasMaxLength(100).IsRequired();
            #endregion

            #region Relacionamentos
            #endregion
        }
        #endregion
    }
}
