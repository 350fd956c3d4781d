using System;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Holds one row with a key of up to nine characters, a name, unit texts, an int, a decimal
    /// value and an optional timestamp.
    /// </summary>
    public class S074_ANP_Produtos
    {
        /// <summary>
        /// Only a length limit is set here, so a null key passes validation.
        /// </summary>
        [StringLength(9)]
        public string S074_ID { get; set; }

        [Required]
        [StringLength(45)]
        public string S074_Nome { get; set; }

        [Required]
        [StringLength(25)]
        public string S074_UnidadeGrandeza { get; set; }

        [Required]
        [StringLength(5)]
        public string S074_UnidadeMedida { get; set; }

        /// <summary>
        /// Required does not change validation on non-nullable int and decimal fields, since they
        /// always hold a value, 0 when unset.
        /// </summary>
        [Required]
        public int S074_pBio { get; set; }

        [Required]
        public decimal S074_AdRemICMS { get; set; }

        /// <summary>
        /// Null means this timestamp has not been set.
        /// </summary>
        public DateTime? S074_DtUltConsultaWS { get; set; }
    }
}
