/*
 * Maps the technician's feedback on a support session with Entity Framework 6. The row shares its
 * primary key with the session, so each session has at most one such row. All of its text columns
 * are optional, and three of them are unbounded.
 */
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração

    public class T012_TecnicoFeedBack
    {
        public int T007_ID { set; get; }
        public string T012_Situacao { get; set; }       
        public string T012_MotivoPendencia { get; set; }
        public string T012_MotivoChamado { get; set; }
        public string T012_OutrosAssuntos { get; set; }
        public string T012_HorarioAtendimento { get; set; }
        public string T012_MotivoNãoRelacionado { get; set; }

        public virtual T007_AtendimentosSuporte T007_AtendimentosSuporte { set; get; }
    }

    internal class T012Configuration : EntityTypeConfiguration<T012_TecnicoFeedBack>
    {
        public T012Configuration()
        {
            ToTable(@"T012_TecnicoFeedBack");
            // T007_ID is not generated here. It is the owning session's key, and it also serves as
            // the foreign key configured in T007Configuration.
            HasKey(a => a.T007_ID);
            Property(a => a.T007_ID).IsRequired().HasColumnName(@"T007_ID"); //int
            // Optional, and at most 25 characters wide.
            Property(a => a.T012_Situacao).HasMaxLength(25).IsOptional().HasColumnName(@"T012_Situacao"); //varchar(25)
            Property(a => a.T012_MotivoPendencia).HasColumnType("varchar(max)").IsOptional().HasColumnName(@"T012_MotivoPendencia"); // varchar(max) 
            Property(a => a.T012_MotivoChamado).HasMaxLength(120).IsOptional().HasColumnName(@"T012_MotivoChamado"); // varchar(120)
            Property(a => a.T012_OutrosAssuntos).HasColumnType("varchar(max)").IsOptional().HasColumnName(@"T012_OutrosAssuntos"); // varchar(max) 
            Property(a => a.T012_HorarioAtendimento).HasMaxLength(65).IsOptional().HasColumnName(@"T012_HorarioAtendimento"); //varchar(65)
            // The column name contains a non-ASCII character and must match the database column
            // exactly.
            Property(a => a.T012_MotivoNãoRelacionado).HasColumnType("varchar(max)").IsOptional().HasColumnName(@"T012_MotivoNãoRelacionado"); // varchar(max) 
                   
       }
    }
    #endregion
}
