/*
 * Plain data holder: a number, a date and a decimal value, all freely settable.
 */
using System;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    sealed class Parcelas
    {
        public int Numero { get; set; }
        public DateTime Vencimento { get; set; }
        public Decimal Valor { get; set; }
    }
}
