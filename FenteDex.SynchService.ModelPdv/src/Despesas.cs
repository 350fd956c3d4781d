/*
 * Maps one row of Despesas, keyed on the int Código, with its dates, origin, history text,
 * chart-of-accounts code and value.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>Table absent from the 009 schema: the columns are the ones the synch service reads.</summary>
    [Table("Despesas")]
    public partial class Despesas
    {
        /// <summary>
        /// This column stays in the model under DBModel, which drops only the column named by
        /// OtherStampColumn.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
        [Key] public int Código { get; set; }
        public string Caixa { get; set; }
        public int? Código_Origem { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Data_Fechamento { get; set; }
        public DateTime? Data_Movimento { get; set; }
        public string Histórico { get; set; }
        public string Origem { get; set; }
        public string Plano_Conta { get; set; }
        /// <summary>
        /// Not the key and not nullable, so a null in this column fails materialization.
        /// </summary>
        public Guid Synch_ID { get; set; }
        public decimal? Valor { get; set; }
    }
}
