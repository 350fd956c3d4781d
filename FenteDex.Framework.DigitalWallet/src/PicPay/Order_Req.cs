/*
 * Order request: callers set referenceId, value, expiresAt and buyer, while callbackUrl, returnUrl
 * and purchaseMode are get-only and computed on each read. Every member is tagged Body.
 */
using System;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Order_Req
    {
        [Parameters(enum_DW_Parameters.Body)]
        public string referenceId { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string callbackUrl { get { return "http://www.storefront.example/callback"; } }

        [Parameters(enum_DW_Parameters.Body)]
        public string returnUrl { get { return "http://www.storefront.example/cliente/pedido/" + referenceId; } }

        [Parameters(enum_DW_Parameters.Body)]
        public decimal value { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public DateTime expiresAt { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public Buyer buyer { get; set; }

        [Parameters(enum_DW_Parameters.Body)]
        public string purchaseMode { get { return "in-store"; } }
    }
}
