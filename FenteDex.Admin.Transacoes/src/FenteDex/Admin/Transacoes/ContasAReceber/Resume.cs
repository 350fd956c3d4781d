/*
 * Mutable data holder with no logic of its own; callers fill and read every property directly.
 */
using System;

namespace FenteDex.Admin.Transacoes.ContasAReceber {
    public sealed class Resume {
        public string Cnpj { get; set; }
        public string Razao { get; set; }
        public string Fantasia { get; set; }
        public TimeSpan TempoUtilizado { get; set; }
        /// <summary>
        /// An unsigned 16-bit count, separate from TempoUtilizado; nothing here derives one from
        /// the other.
        /// </summary>
        public UInt16 TempoCobrado { get; set; }
        public decimal Valor { get; set; }
        public string Cidade { get; set; }
    }
}
