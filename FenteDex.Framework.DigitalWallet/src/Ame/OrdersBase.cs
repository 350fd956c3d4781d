/*
 * Holds the order fields shared by Orders_DateLong and Orders_DateTime, which inherit all of them
 * and add only Date and Splits. The class is plain settable properties with no logic, so each
 * value is whatever the caller or a deserializer puts in it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Ame
{
	public class OrdersBase
	{
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// RefundedAt is a non-nullable DateTimeOffset, so an order with no refund still holds a
        /// value, DateTimeOffset.MinValue unless something sets it.
        /// </summary>
        public DateTimeOffset RefundedAt { get; set; }
        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public Guid CreditWalletId { get; set; }
        public Guid DebitWalletId { get; set; }
        public Guid IdPagamento { get; set; }
        public Guid RefundId { get; set; }
        public Guid OperationId { get; set; }
        public String OperationType { get; set; }
        public String Name { get; set; }
        public String Title { get; set; }
        public String Description { get; set; }
        public enum_DW_Status_Ame Status { get; set; }
        public Int64 Amount { get; set; }
        public Int64 AmountRefunded { get; set; }
        public String Type { get; set; }
        public String Currency { get; set; }
        public String CashType { get; set; }
        public Attributes Attributes { get; set; }
        public String QrCodeLink { get; set; }
        public String DeepLink { get; set; }
        public List<string> PlanTypes { get; set; }
        /// <summary>
        /// Typed as Object, so it accepts any value; code reading it must check the runtime type
        /// before casting.
        /// </summary>
        public Object OperationReference { get; set; }
        public Peer Peer { get; set; }
        public Int64 Nsu { get; set; }
    }
}
