/*
 * Holds one described row keyed by an int, with a total rate and six component values, all stored
 * as double.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S058_SN_Aliq
    {
        public int S058_ID { get; set; }

        [Required]
        [StringLength(100)]
        public string S058_Descricao { get; set; }

        /// <summary>
        /// All rates are double, so decimal fractions are stored as binary approximations.
        /// </summary>
        public double S058_Aliquota { get; set; }

        public double S058_IRPJ { get; set; }

        public double S058_CSLL { get; set; }

        public double S058_COFINS { get; set; }

        public double S058_PIS { get; set; }

        public double S058_CPP { get; set; }

        public double S058_ICMS { get; set; }
    }
}
