/*
 * Maps the customer's feedback on a support session with Entity Framework 6. The row shares its
 * primary key with the session, so each session has at most one feedback row. It holds the session
 * number, the respondent's name, four optional byte scores, a comment and the technician's name.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração

    public class T011_AtendimentosFeedBack
    {       
        public int T007_ID { set; get; }
        public long T011_SessaoID { set; get; }
        public System.DateTime T011_DataHora { set; get; }
        public string T011_Nome { set; get; }
        /// <summary>
        /// Each score is a nullable byte: null means no answer was recorded, and any recorded score
        /// lies from 0 to 255.
        /// </summary>
        public byte? T011_BeltaDex { set; get; }
        public byte? T011_Consultor { set; get; }
        public byte? T011_Concluido { set; get; }
        public byte? T011_Indicacao { set; get; }
        public string T011_Comentario { set; get; }
        public string T011_TecnicoNome { set; get; }

        public virtual T007_AtendimentosSuporte T007_AtendimentosSuporte { set; get; }
    }

    internal class T011Configuration : EntityTypeConfiguration<T011_AtendimentosFeedBack>
    {
        public T011Configuration()
        {
            ToTable(@"T011_AtendimentosFeedBack");
            // The key is not generated by the database. It must equal the T007_ID of an existing
            // session, because T007Configuration makes it the foreign key as well.
            HasKey(a => a.T007_ID);
            Property(a => a.T007_ID).IsRequired().HasColumnName(@"T007_ID"); //int
            Property(a => a.T011_SessaoID).IsRequired().HasColumnName(@"T011_SessaoID"); //long
            Property(a => a.T011_DataHora).IsRequired().HasColumnName(@"T011_DataHora"); //datetime
            Property(a => a.T011_Nome).HasMaxLength(50).IsRequired().HasColumnName(@"T011_Nome"); // varchar(50)
            Property(a => a.T011_BeltaDex).IsOptional().HasColumnName(@"T011_BeltaDex"); //byte
            Property(a => a.T011_Consultor).IsOptional().HasColumnName(@"T011_Consultor"); //byte
            Property(a => a.T011_Concluido).IsOptional().HasColumnName(@"T011_Concluido"); //byte
            Property(a => a.T011_Indicacao).IsOptional().HasColumnName(@"T011_Indicacao"); //byte
            // Holds at most 50 characters, fewer than the 128 allowed for the technician name on
            // the session row.
            Property(a => a.T011_TecnicoNome).HasMaxLength(50).IsRequired().HasColumnName(@"T011_TecnicoNome"); //varchar(50)

            Property(a => a.T011_Comentario).HasColumnType("varchar(max)").IsOptional().HasColumnName(@"T011_Comentario"); // varchar(max)                                   
        }
    }
    #endregion
}
