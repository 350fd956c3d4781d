/*
 * Maps C044_RecursosTPPlusVersionamento to its table. Each row records a resource payload with its
 * hash, timestamp, owning C003_ID and version string, and every column is required.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class C044Configuration : EntityTypeConfiguration<C044_RecursosTPPlusVersionamento>
    {
        #region Propriedades construtoras
        #endregion

        #region Propriedades de estância

        #endregion

        #region Construtores
        public C044Configuration()
        {

            #region Configurações padrões
            ToTable("C044_RecursosTPPlusVersionamento");
            HasKey(_ => _.C044_ID);
            // The database generates this key on insert.
            Property(_ => _.C044_ID).HasColumnName("C044_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(_ => _.C003_ID).HasColumnName("C003_ID").IsRequired();
            Property(_ => _.C044_DataHora).HasColumnName("C044_DataHora").IsRequired();
            Property(_ => _.C044_Hash).HasColumnName("C044_Hash").HasMaxLength(256).IsRequired();
            // varchar(max) stores the payload as non-Unicode text with no length limit, unlike the
            // sized nvarchar columns around it.
            Property(_ => _.C044_Recursos).HasColumnName("C044_Recursos").HasColumnType("varchar(max)").IsRequired();
            // This is the same 20-character limit as C042_VersaoApartir, so a version string from
            // either table fits in the other.
            Property(_ => _.C044_VersaoTPPlus).HasColumnName("C044_VersaoTPPlus").HasMaxLength(20).IsRequired();
            #endregion

            #region Relacionamentos
            #endregion
        }
        #endregion
    }
}
