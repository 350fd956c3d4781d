/*
 * Payer identity and contact fields for a PicPay order, nested in Order_Req.buyer. Every property
 * carries the Parameters attribute with enum_DW_Parameters.Body, the same tag used on Order_Req's
 * own members.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Buyer
    {
        [Parameters(enum_DW_Parameters.Body)]
        public string firstName { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string lastName { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string document { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string email { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string phone { get; set; }
    }
}
