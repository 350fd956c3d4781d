/*
 * Entity for a C013_CartoesFidelidade row. It ties C013_NumeroCartao (required, up to 120
 * characters) to a required 6-character C013_IDCliente, with optional S001_ID and IDDependente,
 * addition and deactivation dates, ntext notes and two flags.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C013_CartoesFidelidade
    {
        public int C013_ID { get; set; }

        public System.DateTime C013_DataAdicao { get; set; }

        /// <summary>
        /// This nullable date is kept apart from the C013_IsDesativado flag, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public Nullable<System.DateTime> C013_DataDesativacao { get; set; }

        [Required]
        [StringLength(6)]
        public string C013_IDCliente { get; set; }

        public bool C013_IsDesativado { get; set; }

        [Required]
        [StringLength(120)]
        public string C013_NumeroCartao { get; set; }

        [Column(TypeName = "ntext")]
        public string C013_Observacao { get; set; }

        public Nullable<int> S001_ID { get; set; }

        public Nullable<int> IDDependente { get; set; }

        public bool C013_Arquivo_Morto { get; set; }

        public virtual Clientes Clientes { get; set; }

        public virtual Dependentes Dependentes { get; set; }
    }
}
