/*
 * Maps a support session to its table with Entity Framework 6. The entity class carries the
 * session's columns and navigation properties, and T007Configuration sets the table, the identity
 * key, which columns are required and how wide they are, and how a session relates to its
 * observations and to its two feedback records. The session is the principal end of all three
 * relationships set up here, so T010, T011 and T012 rows each point back to a T007_ID. All of
 * these rules are registered by the configuration's constructor.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração

    public class T007_AtendimentosSuporte
    {
        /// <summary>
        /// Starting the observations collection as an empty HashSet lets a newly built session take
        /// Add calls at once, instead of holding null.
        /// </summary>
        public T007_AtendimentosSuporte() 
        {
            this.T010_AtendimentoObservacoes = new System.Collections.Generic.HashSet<T010_AtendimentoObservacoes>();
        }

        public int T007_ID { set; get; }
        /// <summary>
        /// Both links are nullable ints, so a session can be saved with no title and no related
        /// entity. The configuration below maps both as optional columns.
        /// </summary>
        public int? T003_ID { set; get; }
        public int? C003_ID { set; get; }
        /// <summary>
        /// These four times are non-nullable and required, so each must be set before saving. Left
        /// at DateTime's default they hold year 1, which a SQL Server datetime column cannot store.
        /// </summary>
        public System.DateTime T007_DataImportacao { set; get; }
        public System.DateTime T007_DataInicio { set; get; }
        public System.DateTime T007_DataTermino { set; get; }
        public System.DateTime T007_DataUltimaAcao { set; get; }
        public string T007_TecnicoNome { set; get; }
        /// <summary>
        /// An int can never be null, so an unset technician or session ID is saved as 0 rather than
        /// rejected by the required check.
        /// </summary>
        public int T007_TecnicoID { set; get; }
        public string T007_TecnicoEmail { set; get; }
        public int T007_SessaoID { set; get; }
        public string T007_SessaoTipo { set; get; }
        public string T007_SessaoStatus { set; get; }
        public string T007_ClienteSolicitante { set; get; }
        public string T007_ClienteNome { set; get; }
        public string T007_ClienteCNPJ { set; get; }
        public string T007_ClienteComputador { set; get; }
        public string T007_ClienteIPComputador { set; get; }
        public string T007_ClienteCidade { set; get; }
        public string T007_ClienteIP { set; get; }
        /// <summary>
        /// Optional device identifier. Null means no device is recorded.
        /// </summary>
        public System.Guid? T007_DispositivoID { set; get; }
        public string T007_FerramentasUtilizadas { set; get; }
        /// <summary>
        /// Durations are kept as text capped at eight characters, so a value such as 01:02:03 fills
        /// the limit exactly. Any arithmetic on these values needs parsing first.
        /// </summary>
        public string T007_TempoConexao { set; get; }
        public string T007_TempoEspera { set; get; }
        public string T007_TempoTotal { set; get; }
        public string T007_TempoAtivo { set; get; }
        public string T007_TempoTrabalho { set; get; }
        public string T007_TempoSuspensao { set; get; }
        public string T007_TempoTransferencia { set; get; }
        public string T007_TempoReinicializacao { set; get; }
        public string T007_TempoReconexao { set; get; }
        /// <summary>
        /// Stored as a byte, so its range is 0 to 255. Casting a larger int in the default
        /// unchecked context wraps around: (byte)300 gives 44.
        /// </summary>
        public byte T007_TempoCobranca { set; get; }
        public string T007_Plataforma { set; get; }
        public string T007_Navegador { set; get; }
        public string T007_ClienteChat { set; get; }
        /// <summary>
        /// Both flags are required but are plain bools, so an unset flag is saved as false.
        /// </summary>
        public bool T007_IsImportacaoManual { set; get; }
        public bool T007_IsSobDemanda { set; get; }

        /// <summary>
        /// The navigation properties are virtual, so Entity Framework can load them lazily through
        /// proxies when lazy loading is enabled.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { set; get; }
        public virtual T003_Titulos T003_Titulos { set; get; }
        public virtual System.Collections.Generic.ICollection<T010_AtendimentoObservacoes> T010_AtendimentoObservacoes { set; get; }
        /// <summary>
        /// These single references stay null when the session has no customer or technician
        /// feedback row.
        /// </summary>
        public virtual T011_AtendimentosFeedBack T011_AtendimentosFeedBack { set; get; }
        public virtual T012_TecnicoFeedBack T012_TecnicoFeedBack { set; get; }
    }

    internal class T007Configuration : EntityTypeConfiguration<T007_AtendimentosSuporte>
    {
        public T007Configuration()
        {
            ToTable(@"T007_AtendimentosSuporte");
            // The database assigns T007_ID on insert. A value set on a new entity is not sent, and
            // the generated key is read back after SaveChanges.
            HasKey(a => a.T007_ID);
            Property(a => a.T007_ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired().HasColumnName(@"T007_ID"); //int
            // A session is linked to a client only when its CNPJ matches one, and to a title only when billed.
            Property(a => a.C003_ID).IsOptional().HasColumnName(@"C003_ID"); //int
            Property(a => a.T003_ID).IsOptional().HasColumnName(@"T003_ID"); // int
            Property(a => a.T007_DataImportacao).IsRequired().HasColumnName(@"T007_DataImportacao"); //datetime
            Property(a => a.T007_DataInicio).IsRequired().HasColumnName(@"T007_DataInicio"); //datetime
            Property(a => a.T007_DataTermino).IsRequired().HasColumnName(@"T007_DataTermino"); //datetime
            Property(a => a.T007_DataUltimaAcao).IsRequired().HasColumnName(@"T007_DataUltimaAcao"); //datetime
            Property(a => a.T007_TecnicoNome).HasMaxLength(128).IsRequired().HasColumnName(@"T007_TecnicoNome"); //varchar(128)
            Property(a => a.T007_TecnicoID).IsRequired().HasColumnName(@"T007_TecnicoID"); //int
            Property(a => a.T007_TecnicoEmail).HasMaxLength(128).IsRequired().HasColumnName(@"T007_TecnicoEmail"); // varchar(128)
            Property(a => a.T007_SessaoID).IsRequired().HasColumnName(@"T007_SessaoID"); //int
            Property(a => a.T007_SessaoTipo).HasMaxLength(100).IsRequired().HasColumnName(@"T007_SessaoTipo"); //varchar(100)
            Property(a => a.T007_SessaoStatus).HasMaxLength(64).IsRequired().HasColumnName(@"T007_SessaoStatus"); //varchar(64)
            Property(a => a.T007_ClienteSolicitante).HasMaxLength(60).IsOptional().HasColumnName(@"T007_ClienteSolicitante"); //varchar(60)
            Property(a => a.T007_ClienteNome).HasMaxLength(128).IsOptional().HasColumnName(@"T007_ClienteNome"); //varchar(128)
            Property(a => a.T007_ClienteCNPJ).HasMaxLength(18).IsOptional().HasColumnName(@"T007_ClienteCNPJ"); //varchar(18)
            Property(a => a.T007_ClienteComputador).HasMaxLength(25).IsOptional().HasColumnName(@"T007_ClienteComputador"); //varchar(25)
            Property(a => a.T007_ClienteIPComputador).HasMaxLength(15).IsOptional().HasColumnName(@"T007_ClienteIPComputador"); //varchar(15)
            Property(a => a.T007_ClienteCidade).HasMaxLength(64).IsOptional().HasColumnName(@"T007_ClienteCidade"); //varchar(64)
            // Unlike the other client fields, the client IP is required, so a session without one
            // cannot be saved.
            Property(a => a.T007_ClienteIP).HasMaxLength(15).IsRequired().HasColumnName(@"T007_ClienteIP"); //varchar(15)
            Property(a => a.T007_DispositivoID).IsOptional().HasColumnName(@"T007_DispositivoID"); //guid
            Property(a => a.T007_FerramentasUtilizadas).HasMaxLength(128).IsOptional().HasColumnName(@"T007_FerramentasUtilizadas"); //varchar(128)
            Property(a => a.T007_TempoConexao).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoConexao"); //varchar(8)
            Property(a => a.T007_TempoEspera).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoEspera"); //varchar(8)
            Property(a => a.T007_TempoTotal).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoTotal"); //varchar(8)
            Property(a => a.T007_TempoAtivo).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoAtivo"); //varchar(8)
            Property(a => a.T007_TempoTrabalho).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoTrabalho"); //varchar(8)
            Property(a => a.T007_TempoSuspensao).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoSuspensao"); //varchar(8)
            Property(a => a.T007_TempoTransferencia).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoTransferencia"); //varchar(8)
            Property(a => a.T007_TempoReinicializacao).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoReinicializacao"); //varchar(8)
            Property(a => a.T007_TempoReconexao).HasMaxLength(8).IsRequired().HasColumnName(@"T007_TempoReconexao"); //varchar(8)
            // Being a byte, this column takes no length setting, and Entity Framework maps it to
            // tinyint.
            Property(a => a.T007_TempoCobranca).IsRequired().HasColumnName(@"T007_TempoCobranca"); //byte
            Property(a => a.T007_Plataforma).HasMaxLength(30).IsOptional().HasColumnName(@"T007_Plataforma"); //varchar(30)
            Property(a => a.T007_Navegador).HasMaxLength(30).IsOptional().HasColumnName(@"T007_Navegador"); //varchar(30)
            // The explicit varchar(max) column type leaves the chat text without a length limit in
            // the model.
            Property(a => a.T007_ClienteChat).HasColumnType("varchar(max)").IsOptional().HasColumnName(@"T007_ClienteChat"); //text         
            Property(a => a.T007_IsImportacaoManual).IsRequired().HasColumnName(@"T007_IsImportacaoManual"); //bool
            Property(a => a.T007_IsSobDemanda).IsRequired().HasColumnName(@"T007_IsSobDemanda"); //bool
            
            
            // Each observation must belong to a session. Cascade delete is off, so deleting a
            // session that still has observation rows fails on the foreign key unless those rows
            // are removed first.
            HasMany(e => e.T010_AtendimentoObservacoes).WithRequired(e => e.T007_AtendimentosSuporte).WillCascadeOnDelete(false);
            HasOptional(e => e.T011_AtendimentosFeedBack).WithRequired(e => e.T007_AtendimentosSuporte);
            HasOptional(e => e.T012_TecnicoFeedBack).WithRequired(e => e.T007_AtendimentosSuporte);

        }
    }
    #endregion
}
