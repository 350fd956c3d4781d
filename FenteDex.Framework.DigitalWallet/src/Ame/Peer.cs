namespace FenteDex.Framework.DigitalWallet.Ame
{
    /// <summary>
    /// Counterpart of an order (OrdersBase.Peer). No code here reads its fields, so none are
    /// mapped; the JSON reader skips them.
    /// </summary>
    public class Peer
    {
    }

    /// <summary>
    /// Address of an order (Attributes.Address, CustomPayloadBillingAddress.BillingAddress). No
    /// code here reads its fields, so none are mapped.
    /// </summary>
    public class Address
    {
    }
}
