/*
 * Record holding a text string, a payment-form enum value and a symbology code string, with no
 * logic.
 */
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Report
    {
        public string Espelho { get; set; }
        public enum_BeltaDex_FormasPgto FormaPgto { get; set; }
        public string SymbologyCode { get; set; }
    }
}
