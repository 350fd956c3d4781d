/*
 * Shift record with no logic. Start and end times are nullable DateTime values, Desativado is a
 * nullable flag, and Bicos and Grupos are each held as a single string.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Turnos
    {
        #region Propriedades
        public string Codigo { get; set; }
        public bool IsCheck { get; set; }
        public string Turno { get; set; }
        public DateTime? Hora_Final { get; set; }
        public DateTime? Hora_Inicial { get; set; }
        public bool? Desativado { get; set; } 
        public string Bicos { get; set; } 
        public string Grupos { get; set; } 
        #endregion
    }
}
