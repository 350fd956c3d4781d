using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Numbering starts at 1, so an unset value of 0 matches no member here.
    /// </summary>
    public enum enum_Sync_TypeService
    {
        [Description("Integração - Comunicação via Arquivos")]
        ExchangeFiles = 1,

        [Description("Integração - Comunicação via WebService")]
        ExchangeWebService,

        [Description("Portal - DashBoard")]
        DashBoard,

        [Description("Integração - Brasil Melhor (Taxistas)")]
        BrasilBestTaxi,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Integração - Comunicação via Arquivos")]
        File = ExchangeFiles,
        [Description("Integração - Comunicação via WebService")]
        WS = ExchangeWebService,
    }
}
