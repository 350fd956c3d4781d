/*
 * Plain mutable holder pairing an integer key with a double amount; no behaviour.
 */
using System;
using FenteDex.Admin.ContextModel;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    internal sealed class BackupRateio
    {
        public Int32 IDC006 { get; set; }
        public double Valor { get; set; }
    }
}
