/*
 * Cancel request holding a single authorizationId tagged Body, the same field name that
 * Status_Resp carries.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Cancel_Req
    {
        [Parameters(enum_DW_Parameters.Body)]
        public string authorizationId { get; set; }
    }
}
