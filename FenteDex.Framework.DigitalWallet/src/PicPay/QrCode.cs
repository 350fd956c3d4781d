/*
 * Two strings, content and base64, carried inside Order_Resp.qrcode.
 */
namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class QrCode
    {
        public string content { get; set; }

        public string base64 { get; set; }
    }
}
