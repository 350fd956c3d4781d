/*
 * Holds one status record keyed by an int: required name, station and version texts, a disabled
 * flag, optional timestamps, a one-character pending command, a 32-character check string, an
 * optional Guid, three bool status flags and an unbounded text field.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S043_Servicos
    {
        public int S043_Id { get; set; }

        [Required]
        [StringLength(100)]
        public string S043_Servico { get; set; }

        [Required]
        [StringLength(20)]
        public string S043_Estacao { get; set; }

        [Required]
        [StringLength(20)]
        public string S043_Versao { get; set; }

        public bool S043_IsDesativado { get; set; }

        /// <summary>
        /// Nullable, so null means no value was recorded.
        /// </summary>
        public DateTime? S043_UltimaComunicacao { get; set; }

        /// <summary>
        /// At most one character and not Required, so null passes validation.
        /// </summary>
        [StringLength(1)]
        public string S043_ComandoPendente { get; set; }

        [StringLength(32)]
        public string S043_Check { get; set; }

        public Guid? S043_ProductId { get; set; }

        public bool S043_IsSefazNFeDisponivel { get; set; }

        public bool S043_IsSefazNFCeDisponivel { get; set; }

        public bool S043_IsCertificadoVencido { get; set; }

        public DateTime? S043_DtEnvio { get; set; }

        /// <summary>
        /// No StringLength is set, so validation puts no length limit on this text.
        /// </summary>
        public string S043_ConfigServiceBase64 { get; set; }
    }
}
