/*
 * Entity for one Boletim_de_Caixa row: a date, a 12-character Plano_Conta code, a one-character
 * Tipo, an amount and two sync fields, linked to its Plano_de_Contas row.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Boletim_de_Caixa
    {
        public int Codigo { get; set; }

        public Nullable<bool> Anterior { get; set; }

        public Nullable<System.DateTime> Data_Movimento { get; set; }

        [StringLength(12)]
        public string Plano_Conta { get; set; }

        [StringLength(1)]
        public string Tipo { get; set; }

        /// <summary>
        /// A SQL Server money column holds four decimal places; null is allowed here.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Valor { get; set; }

        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        public System.Guid Synch_ID { get; set; }

        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
    }
}
