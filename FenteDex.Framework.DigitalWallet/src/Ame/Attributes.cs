/*
 * Plain data holders with no logic: Attributes groups the order id, cashback amount, callback URL,
 * item list, address list and a CustomPayload, and CustomPayload reaches a billing Address through
 * one further wrapper.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace FenteDex.Framework.DigitalWallet.Ame
{
    public class Attributes
    {
        public System.Guid OrderId { get; set; }

        public long CashbackAmountValue { get; set; }

        public string TransactionChangedCallbackUrl { get; set; }

        public List<Item> Items { get; set; }

        public CustomPayload CustomPayload { get; set; }

        public List<Address> Address { get; set; }

        public bool PaymentOnce { get; set; }

        public string RiskHubProvider { get; set; }

        public string Origin { get; set; }
    }
    public class CustomPayload
    {
        public string IsFrom { get; set; }

        public CustomPayloadBillingAddress BillingAddress { get; set; }

    }

    public class CustomPayloadBillingAddress
    {

        /// <summary>
        /// The billing address sits two levels deep, read as
        /// CustomPayload.BillingAddress.BillingAddress.
        /// </summary>
        public Address BillingAddress { get; set; }

    }
    public class Item
    {
        /// <summary>
        /// Nullable, so an item can carry no Ean, whereas Amount and Quantity fall back to zero
        /// when unset.
        /// </summary>
        public long? Ean { get; set; }

        public string Sku { get; set; }

        public long Amount { get; set; }

        public long Quantity { get; set; }

        public string Description { get; set; }
    }

}
