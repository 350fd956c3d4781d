/*
 * Entity for table S016_Sistema_Status: a status record for a C003 entity and a
 * C006_SoftwaresComercializados entry. It holds version and build, a required message, optional
 * start, last and next communication times, a synchronization time string and a stack trace. The
 * id is store-generated, so several rows may exist for the same C003_ID and C006_ID pair.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("S016_Sistema_Status")]
    public class S016_Sistema_Status
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column("S016_ID")]
        public int S016_ID { get; set; }

        [Column("C003_ID")]
        public int C003_ID { get; set; }

        [Column("C006_ID")]
        public int C006_ID { get; set; }

        [Required]
        [Column("S016_Versao")]
        [MaxLength(20)]
        public string S016_Versao { get; set; }

        [Column("S016_Build")]
        [MaxLength(20)]
        public string S016_Build { get; set; }

        /// <summary>
        /// TypeName nvarchar(MAX) sets an unbounded column type, while Required still rejects null
        /// or empty messages.
        /// </summary>
        [Required]
        [Column("S016_Mensagem", TypeName = "nvarchar(MAX)")]
        public string S016_Mensagem { get; set; }

        [Column("S016_Data_Inicio")]
        public DateTime? S016_Data_Inicio { get; set; }

        [Column("S016_Ultima_Comunicacao")]
        public DateTime? S016_Ultima_Comunicacao { get; set; }

        [Column("S016_Proxima_Comunicacao")]
        public DateTime? S016_Proxima_Comunicacao { get; set; }

        /// <summary>
        /// Kept as a string of at most 10 characters rather than as a time type.
        /// </summary>
        [Column("S016_Tempo_Sincronizacao")]
        [MaxLength(10)]
        public string S016_Tempo_Sincronizacao { get; set; }

        /// <summary>
        /// No length attribute and not required, so it may be null or of any length.
        /// </summary>
        [Column("S016_Stack_Trace")]
        public string S016_Stack_Trace { get; set; }
        
        public virtual C003_Entity C003_Entity { get; set; }

        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }
    }
}
