/*
 * Maps the R010_C021_A001 link table, which joins A001 file rows to C021 vehicle rows and
 * qualifies each pair with a key string of up to 30 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R010Configuration : EntityTypeConfiguration<R010_C021_A001>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public R010Configuration()
        {
            #region Configurações padrões
            ToTable("R010_C021_A001");
            // The key has three parts, so the same file and vehicle pair can appear again only
            // with a different R010_ChaveID.
            HasKey(_ => new { _.A001_ID, _.C021_ID, _.R010_ChaveID });
            // None stops the database from generating these ids, so the caller must set both
            // before saving.
            Property(_ => _.A001_ID).HasColumnName("A001_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).IsRequired();
			Property(_ => _.C021_ID).HasColumnName("C021_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).IsRequired();
			Property(_ => _.R010_ChaveID).HasColumnName("R010_ChaveID").HasMaxLength(30).IsRequired();
            #endregion
        }
        #endregion
    }
}
