/*
 * Maps a free-text observation attached to a support session with Entity Framework 6. Each row
 * stores the author's ID, the session's T007_ID, a timestamp and unbounded text. The link to the
 * session is set up in T007Configuration, not here.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração

    public class T010_AtendimentoObservacoes
    {        
        public int T010_ID { set; get; }
        public int C003_ID_Usuario { set; get; }
        /// <summary>
        /// Required foreign key to the owning session, whose configuration makes the link mandatory
        /// and disables cascade delete.
        /// </summary>
        public int T007_ID { set; get; }
        public System.DateTime T010_DataHora { set; get; }
        public string T010_Observacao { set; get; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { set; get; }
        public virtual T007_AtendimentosSuporte T007_AtendimentosSuporte { set; get; }
    }

    internal class T010Configuration : EntityTypeConfiguration<T010_AtendimentoObservacoes>
    {
        public T010Configuration()
        {
            ToTable(@"T010_AtendimentoObservacoes");
            HasKey(a => a.T010_ID);
            Property(a => a.T010_ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired().HasColumnName(@"T010_ID"); //int
            Property(a => a.C003_ID_Usuario).IsRequired().HasColumnName(@"C003_ID_Usuario"); //int
            Property(a => a.T007_ID).IsRequired().HasColumnName(@"T007_ID"); // int
            Property(a => a.T010_DataHora).IsRequired().HasColumnName(@"T010_DataHora"); //datetime
            // Required and stored as varchar(max), so an observation can be any length but never
            // null.
            Property(a => a.T010_Observacao).HasColumnType("varchar(max)").IsRequired().HasColumnName(@"T010_Observacao"); // string(max)                      
        }
    }
    #endregion
}
