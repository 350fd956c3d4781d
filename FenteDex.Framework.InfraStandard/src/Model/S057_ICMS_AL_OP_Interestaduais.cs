/*
 * Holds one rate stored as a double for a pair of two-character UF codes, origin and destination,
 * with a separate C005_UF navigation property for each code.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S057_ICMS_AL_OP_Interestaduais
    {
        public int S057_ID { get; set; }

        public double S057_Aliquota { get; set; }

        [Required]
        [StringLength(2)]
        public string S057_UF_Destino { get; set; }

        [Required]
        [StringLength(2)]
        public string S057_UF_Origem { get; set; }

        /// <summary>
        /// Two navigation properties share the type C005_UF, one for each UF code field.
        /// </summary>
        public virtual C005_UF C005_UF_Origem { get; set; }

        public virtual C005_UF C005_UF_Destino { get; set; }
    }
}
