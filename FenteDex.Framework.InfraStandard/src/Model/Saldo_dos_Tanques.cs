/*
 * Holds one row keyed by an int Codigo with nullable opening and closing quantities, a tank code
 * of up to three characters and a navigation property to Tanques.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Saldo_dos_Tanques
    {
        public int Codigo { get; set; }

        /// <summary>
        /// Both quantities are nullable doubles, so null is separate from 0 and means no value is
        /// stored.
        /// </summary>
        public double? Qtde_Abertura { get; set; }

        public double? Qtde_Fechamento { get; set; }

        [StringLength(3)]
        public string Tanque { get; set; }

        public virtual Tanques Tanques { get; set; }
    }
}
