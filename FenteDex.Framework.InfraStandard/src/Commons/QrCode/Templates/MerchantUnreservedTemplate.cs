using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.QrCode.Templates {
    /// <summary>
    /// One Unreserved Template node (IDs 80 to 99) of an EMV merchant-presented QR code.
    /// </summary>
    public class MerchantUnreservedTemplate
    {
        [Required]
        [StringLength(32)]
        public string GlobalUniqueIdentifier { get; set; }

        public Dictionary<int, string> ContextSpecificData { get; set; } = new Dictionary<int, string>();
    }
}
