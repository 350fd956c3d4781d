/*
 * Maps the R002_C025_A001 link table, which joins A001 file rows to C025 fine rows and qualifies
 * each pair with a key string of up to 30 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    internal class R002Configuration : EntityTypeConfiguration<R002_C025_A001>
    {
        #region Propriedades construtoras

        #endregion

        #region Propriedades de estancia

        #endregion

        #region Construtores
        public R002Configuration()
        {
            #region Configurações padrões
            ToTable("R002_C025_A001");
            // The key has three parts, so the same file and fine pair can appear again only with a
            // different R002_ChaveID.
            HasKey(_ => new { _.A001_ID, _.C025_ID, _.R002_ChaveID });
            // None stops the database from generating these ids, so the caller must set both
            // before saving.
            Property(_ => _.A001_ID).HasColumnName("A001_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).IsRequired();
			Property(_ => _.C025_ID).HasColumnName("C025_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).IsRequired();
			Property(_ => _.R002_ChaveID).HasColumnName("R002_ChaveID").HasMaxLength(30).IsRequired();
            #endregion
        }
        #endregion
    }
}
