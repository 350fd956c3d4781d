using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// Records each update download request a client makes. When DataContractSerializer is used,
    /// only DataMember members are written: every column is marked, the client navigation is not.
    /// </summary>
    [Serializable]
    [DataContract]
    [Table("L004_Solicitacoes_Download")]    
    public class L004_Solicitacoes_Download
    {
        /// <summary>
        /// Primary key of the request.
        /// </summary>
        [Key, Column("L004_ID")]       
        [DataMember]
        public int L004_ID { get; set; }

        /// <summary>
        /// Client who made the request.
        /// </summary>
        [Column("C001_ClienteID")]
        [DataMember]
        public int C001_Cliente_ID { get; set; }
        
        /// <summary>
        /// Time the request was recorded.
        /// </summary>
        [Column("L004_Data_Hora")]
        [DataMember]
        public DateTime L004_Data_Hora { get; set; }
        
        /// <summary>
        /// Required and limited to 100 characters. Longer text fails validation on save.
        /// </summary>
        [Required]
        [Column("L004_Informacao")]
        [StringLength(100)]
        [DataMember]
        public string L004_Informacao { get; set; }
        
        /// <summary>
        /// Error details. Unlimited length, so it maps to a maximum-length column.
        /// </summary>
        [Column("L004_StackTrace")]
        [DataMember]
        public string L004_StackTrace { get; set; }
        
        /// <summary>
        /// Kind of request, stored as a plain number.
        /// </summary>
        [Column("L004_Tipo")]
        [DataMember]
        public int L004_Tipo { get; set; }
        
        /// <summary>
        /// Position of the chunk being downloaded when the request was logged.
        /// </summary>
        [Column("L004_PosicaoChunck")]
        [DataMember]
        public int L004_PosicaoChunck { get; set; }
       
        /// <summary>
        /// Client navigation property.
        /// </summary>
        [ForeignKey("C001_Cliente_ID")]
        public virtual C001_Clientes C001_Clientes { get; set; }
    }
}
