/*
 * Named, numbered states a PicPay charge can report, from created to chargeback.
 */
namespace FenteDex.Framework.DigitalWallet.PicPay
{
    
    public enum enum_StatusPicPay
    {
        created = 0,
        expired = 1,
        analysis = 2,
        paid = 3,
        completed = 4,
        refunded = 5,
        chargeback = 6
    }
}
