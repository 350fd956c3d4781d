/*
 * Configures the C042_RecursosTPPlus mapping with the Entity Framework 6 fluent API, scalar
 * columns first and then three one-to-many relationships. Resources form a tree through the
 * optional C042_RecursoId parent key. Each resource owns localized titles stored in C043 and is
 * linked to other rows through R016.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C042Configuration : EntityTypeConfiguration<C042_RecursosTPPlus>
    {
        #region Propriedades construtoras
        #endregion

        #region Propriedades de estância

        #endregion

        #region Construtores
        public C042Configuration()
        {

            #region Configurações padrões
            ToTable("C042_RecursosTPPlus");
            HasKey(_ => _.C042_Id);

            Property(_ => _.C042_Id).HasColumnName("C042_Id").IsRequired();
            // A nullable parent id: null marks a root resource. This property is the foreign key
            // of the self-reference configured below.
            Property(_ => _.C042_RecursoId).HasColumnName("C042_RecursoId").IsOptional();
            Property(_ => _.C042_Icone).HasColumnName("C042_Icone").HasMaxLength(100).IsOptional();
            Property(_ => _.C042_Url).HasColumnName("C042_Url").HasMaxLength(300).IsOptional();
            Property(_ => _.C042_Tipo).HasColumnName("C042_Tipo").IsRequired();
            Property(_ => _.C042_Ordem).HasColumnName("C042_Ordem").IsRequired();
            Property(_ => _.C042_PermiteLoginSecundario).HasColumnName("C042_PermiteLoginSecundario").IsRequired();
            Property(_ => _.C042_SomenteElectron).HasColumnName("C042_SomenteElectron").IsRequired();
            Property(_ => _.C042_SomenteUsuarioRoot).HasColumnName("C042_SomenteUsuarioRoot").IsRequired();
            Property(_ => _.C042_IsEmDesenvolvimento).HasColumnName("C042_IsEmDesenvolvimento").IsRequired();
            Property(_ => _.C042_VersaoApartir).HasColumnName("C042_VersaoApartir").HasMaxLength(20).IsOptional();
            #endregion

            #region Relacionamentos
            // The database does not cascade this delete, so child rows that still point at a
            // parent block its deletion unless their C042_RecursoId is cleared or they are removed
            // first.
            HasMany(_ => _.C042_RecursosTpPlusFilhos).WithOptional(_ => _.C042_RecursosTpPlus).HasForeignKey(_ => _.C042_RecursoId).WillCascadeOnDelete(false);
            // Localized titles belong to their resource: deleting a resource also deletes its C043
            // rows.
            HasMany(_ => _.C043_RecursoLocalizadoTPPlus).WithRequired(_ => _.C042_RecursosTpPlus).HasForeignKey(_ => _.C042_Id).WillCascadeOnDelete(true);
            // This link is required and does not cascade, so R016 rows must be removed before
            // their resource can be deleted.
            HasMany(e => e.R016_C042XAX001).WithRequired(e => e.C042_RecursosTPPlus).HasForeignKey(e => e.C042_Id).WillCascadeOnDelete(false);
            #endregion
        }
        #endregion
    }
}
