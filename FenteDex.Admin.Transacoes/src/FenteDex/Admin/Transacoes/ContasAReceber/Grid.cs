/*
 * Plain mutable row holding a selection flag beside record fields, with no logic or validation of
 * its own.
 */
using System;
using FenteDex.Admin.ContextModel;


namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    internal sealed class Grid
    {
        public Boolean IsSelect { get; set; }

        public Int32 T003_ID { get; set; }

        public DateTime T003_Data_Vencimento { get; set; }

        public DateTime T003_DataHora_Movimento { get; set; }

        /// <summary>
        /// Decimal keeps exact base-ten digits for this amount.
        /// </summary>
        public Decimal T003_ValorDocumento { get; set; }

        public Boolean T003_IsManual { get; set; }
    }
}
