using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.QrCode.Templates {
    /// <summary>
    /// One Merchant Account Information node (IDs 26 to 51) of an EMV merchant-presented QR code:
    /// the Globally Unique Identifier (sub-ID 00) and the payment-network data that follows it.
    /// </summary>
    public class MerchantAccountInformationTemplate
    {
        [Required(ErrorMessage = Constants.Constants.CONST_QrCode_MerchantAccountInformationIsRequired)]
        [StringLength(32)]
        public string GlobalUniqueIdentifier { get; set; }

        /// <summary>Sub-IDs 01 to 99, each value up to 99 characters.</summary>
        public Dictionary<int, string> PaymentNetworkSpecific { get; set; } = new Dictionary<int, string>();
    }
}
