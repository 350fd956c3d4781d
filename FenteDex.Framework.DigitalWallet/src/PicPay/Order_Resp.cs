/*
 * Reply to an order request; qrcode holds a QrCode with its content and base64 strings.
 */
using System;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Order_Resp
    {
        public string referenceId { get; set; }

        public string paymentUrl { get; set; }

        public DateTime expiresAt { get; set; }

        public QrCode qrcode { get; set; }
    }
}
