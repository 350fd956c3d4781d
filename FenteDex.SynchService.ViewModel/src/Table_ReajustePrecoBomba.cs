using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the pump price adjustment table: one new Valor per IDBico, effective at DtHr_Ajuste.
    /// All three columns are core. DtHr_Ajuste is non-nullable, so a missing timestamp reads as
    /// DateTime.MinValue.
    /// </summary>
    public class Table_ReajustePrecoBomba
    {
        /// <summary>
        /// Gets or sets the ID bico.
        /// </summary>
        /// <value>The ID bico.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String IDBico { get; set; }
        /// <summary>
        /// Gets or sets the valor.
        /// </summary>
        /// <value>The valor.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public Decimal Valor { get; set; }
        /// <summary>
        /// Gets or sets the dt hr_ ajuste.
        /// </summary>
        /// <value>The dt hr_ ajuste.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public DateTime DtHr_Ajuste { get; set; }
    }
}
