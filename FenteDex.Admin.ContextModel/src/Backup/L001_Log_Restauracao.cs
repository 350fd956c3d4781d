using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// One entry per restore report sent by a client. Most fields are nullable, so an entry may
    /// hold only the message and the timestamp.
    /// </summary>
    [Table("L001_Log_Restauracao")]
    /// <summary>
    /// Log de Restauração
    /// </summary>
    public class L001_Log_Restauracao
    {
        /// <summary>
        /// Identificação
        /// </summary>
        [Key, Column("L001_ID")]
        public int L001_ID { get; set; }

        /// <summary>
        /// Cliente que enviou
        /// </summary>
        [Column("C001_ClienteID")]
        public int C001_Cliente_ID { get; set; }

        /// <summary>
        /// Data e hora que ocorreu a Restauração
        /// </summary>
        [Column("L001_Data_Hora")]
        public DateTime L001_Data_Hora { get; set; }

        /// <summary>
        /// Texto da mensagem
        /// </summary>
        [Required]
        [Column("L001_Mensagem")]
        [StringLength(60)]
        public string L001_Mensagem { get; set; }

        /// <summary>
        /// Texto da informação
        /// </summary>
        [Column("L001_Informacao")]
        public string L001_Informacao { get; set; }

        /// <summary>
        /// Indica se houve um erro ao restaurar
        /// </summary>
        [Column("L001_Erro")]
        public bool L001_Erro { get; set; }

        /// <summary>
        /// Log de Erro
        /// </summary>
        [Column("L001_StackTrace")]
        public string L001_StackTrace { get; set; }
        
        /// <summary>
        /// Data e o Hora da ultima vez em que o cliente fez comunicação com o Backup Server
        /// </summary>
        [Column("L001_Data_Hora_Comunicacao")]
        public DateTime? L001_Data_Hora_Comunicacao { get; set; }
        
        /// <summary>
        /// Quantidade de "Pedaços do Mestre" que devem ser baixados
        /// </summary>
        [Column("L001_Quantidade_Total_Chuncks")]
        public int? L001_Quantidade_Total_Chuncks { get; set; }
        
        /// <summary>
        /// Indica se o cliente esta solicitando um novo backup
        /// </summary>
        [Column("L001_Solicitacao_Novo_Backup")]
        public int? L001_Solicitacao_Novo_Backup { get; set; }
        
        /// <summary>
        /// Data que o cliente solicitou um novo backup para o backup server
        /// </summary>
        [Column("L001_Data_Solicitacao_Novo_Backup")]
        public DateTime? L001_Data_Solicitacao_Novo_Backup { get; set; }
        
        /// <summary>
        /// Data do ultimo backup "Mestre" que esta sendo restaurado
        /// </summary>
        [Column("L001_Data_Ultimo_Mestre")]
        public DateTime? L001_Data_Ultimo_Mestre { get; set; }
        
        /// <summary>
        /// Tempo necessario para criar o ultimo backup "Mestre"
        /// </summary>
        [Column("L001_Tempo_Mestre_Backup")]
        public string L001_Tempo_Mestre_Backup { get; set; }
        
        /// <summary>
        /// Tempo necessario para compactar o ultimo backup "Mestre"
        /// </summary>
        [Column("L001_Tempo_Mestre_Compressao")]
        public string L001_Tempo_Mestre_Compressao { get; set; }
        
        /// <summary>
        /// Tempo necessario para fazer o Upload do ultimo backup "Mestre"
        /// </summary>
        [Column("L001_Tempo_Mestre_Upload")]
        public string L001_Tempo_Mestre_Upload { get; set; }
        
        /// <summary>
        /// Tempo da ultima restauração
        /// </summary>
        [Column("L001_Tempo_Ultima_Restauracao")]
        public string L001_Tempo_Ultima_Restauracao { get; set; }
        
        /// <summary>
        /// MD5 enviado na ultima compactação
        /// </summary>
        [Column("L001_MD5_Ultima_Compressao")]
        public string L001_MD5_Ultima_Compressao { get; set; }
        
        /// <summary>
        /// Data e o Hora de inicio da ultima restauracao realizada na maquina do cliente
        /// </summary>
        [Column("L001_Data_Inicio_Restauracao")]
        public DateTime? L001_Data_Inicio_Restauracao { get; set; }
        
        /// <summary>
        /// Nome do servidor que foi feita a restauracao
        /// </summary>
        public string L001_Nome_Servidor_Restauracao { get; set; }

        /// <summary>
        /// Cliente
        /// </summary>
        [ForeignKey("C001_Cliente_ID")]
        public virtual C001_Clientes C001_Clientes { get; set; }
    }
}
