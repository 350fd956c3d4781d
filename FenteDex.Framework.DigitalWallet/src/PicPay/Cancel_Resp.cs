/*
 * Cancel reply carrying the order's referenceId and a cancellationId, with no parameter tags.
 */
namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Cancel_Resp
    {
        public string referenceId { get; set; }

        public string cancellationId { get; set; }
    }
}
