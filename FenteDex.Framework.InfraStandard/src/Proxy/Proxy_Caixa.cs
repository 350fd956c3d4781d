/*
 * Settable record with no logic. Opening date and opening time are separate nullable DateTime
 * values, so either can be unset, and MensagemErro carries error text alongside the data.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Caixa
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Turno { get; set; }
        public string Multicaixa_Bicos { get; set; }
        public string Multicaixa_Grupos { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public DateTime? Hora_Abertura { get; set; }

        public bool IsCaixeiro { get; set; }
        public string MensagemErro { get; set; }
        #endregion
    }
}
