/*
 * Maps an SMS record to its table with Entity Framework 6. The entity holds the number, message,
 * timestamp and provider fields for one message, linked to a related entity through C003_ID. The
 * configuration sets an identity key and, for each column, whether it is required and how long it
 * may be.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração

    public class T008_Sms_EnviadosRecebidos
    {
        public int T008_ID { set; get; }
        /// <summary>
        /// A non-nullable int, so every SMS row refers to a related entity. An unset value is saved
        /// as 0.
        /// </summary>
        public int C003_ID { set; get; }
        public string T008_Numero { set; get; }
        public string T008_Remetente { set; get; }
        public string T008_Mensagem { set; get; }
        public System.DateTime? T008_DataHora { set; get; }
        public string T008_Retorno { set; get; }
        public int? T008_ShortCode { set; get; }
        public string T008_mobileOperatorName { set; get; }
        public System.Guid? T008_mtId { set; get; }
        public string T008_Tipo { set; get; }
        public string T008_Tipo_Resposta { set; get; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { set; get; }
    }

    internal class T008Configuration : EntityTypeConfiguration<T008_Sms_EnviadosRecebidos>
    {
        public T008Configuration()
        {
            ToTable(@"T008_Sms_EnviadosRecebidos");
            HasKey(a => a.T008_ID);
            Property(a => a.T008_ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired().HasColumnName(@"T008_ID"); //int
            Property(a => a.C003_ID).IsRequired().HasColumnName(@"C003_ID"); //int
            // Required, and at most 15 characters, the maximum length of an international phone
            // number.
            Property(a => a.T008_Numero).HasMaxLength(15).IsRequired().HasColumnName(@"T008_Numero"); // varchar(15)
            Property(a => a.T008_Remetente).HasMaxLength(20).IsOptional().HasColumnName(@"T008_Remetente"); //varchar(20)
            // Capped at 160 characters, the length of a single standard SMS, and required.
            Property(a => a.T008_Mensagem).HasMaxLength(160).IsRequired().HasColumnName(@"T008_Mensagem"); // varchar(160)
            // Nullable, so a message can be stored before it has a timestamp.
            Property(a => a.T008_DataHora).IsOptional().HasColumnName(@"T008_DataHora"); //datetime
            Property(a => a.T008_Retorno).HasMaxLength(100).IsOptional().HasColumnName(@"T008_Retorno"); //varchar(100)
            Property(a => a.T008_ShortCode).IsOptional().HasColumnName(@"T008_ShortCode"); //int
            Property(a => a.T008_mobileOperatorName).HasMaxLength(25).IsOptional().HasColumnName(@"T008_mobileOperatorName"); //varchar(25)
            Property(a => a.T008_mtId).IsOptional().HasColumnName(@"T008_mtId"); //guid
            Property(a => a.T008_Tipo).HasMaxLength(2).IsRequired().HasColumnName(@"T008_Tipo"); //varchar(2)
            Property(a => a.T008_Tipo_Resposta).HasMaxLength(4).IsOptional().HasColumnName(@"T008_Tipo_Resposta"); //varchar(4)
           
        }
    }
    #endregion
}
