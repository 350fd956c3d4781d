/*
 * Status query keyed by referenceId, the same field Order_Req sends, tagged Body.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Status_Req
    {
        [Parameters(enum_DW_Parameters.Body)]
        public string referenceId { get; set; }
    }
}
