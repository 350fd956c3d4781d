/*
 * Holds one dated stock row keyed by an int Codigo, with tank and third-party codes, nullable
 * double quantities and cost, a sale value stored as decimal, and a navigation property to
 * Tanques.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Saldo_em_Estoque_Combustiveis
    {
        public int Codigo { get; set; }

        public DateTime? Data { get; set; }

        public double? Qtde { get; set; }

        [StringLength(3)]
        public string Tanque { get; set; }

        public double? Valor_Custo { get; set; }

        /// <summary>
        /// The property name contains an accented letter and has to be written exactly as declared.
        /// </summary>
        [StringLength(6)]
        public string Código_Terceiro { get; set; }

        /// <summary>
        /// Unlike the double fields, this value is a decimal mapped to a money column, so amounts
        /// such as 12.34 are kept exactly.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Valor_Venda { get; set; }

        public double? QtdeSped { get; set; }

        public virtual Tanques Tanques { get; set; }
    }
}
