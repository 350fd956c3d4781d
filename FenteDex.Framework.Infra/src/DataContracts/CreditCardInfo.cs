/*
 * Carries one card setup record as a data contract. Plain members such as Code, Off,
 * PathwaysNumber and IsDebitCard read as 0 or false when absent, while the nullable ones stay
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class CreditCardInfo
    {
        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string AccountBank { get; set; }

        /// <summary>
        /// Discount and RateInstallment are double, unlike the decimal Balance, so they are subject
        /// to binary floating-point rounding.
        /// </summary>
        [DataMember]
        public double? Discount { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string AccountPlan { get; set; }

        [DataMember]
        public int? Deadline { get; set; }

        [DataMember]
        public string Network { get; set; }

        [DataMember]
        public decimal? Balance { get; set; }

        [DataMember]
        public bool? AllowInstallment { get; set; }

        /// <summary>
        /// A byte, so only 0 to 255 fits; a larger incoming number makes deserialization fail
        /// rather than being clipped.
        /// </summary>
        [DataMember]
        public byte? QuantityMaximumInstallments { get; set; }

        [DataMember]
        public double? RateInstallment { get; set; }

        [DataMember]
        public string AccountPlanInterest { get; set; }

        [DataMember]
        public bool Off { get; set; }

        [DataMember]
        public int PathwaysNumber { get; set; }

        [DataMember]
        public bool IsDebitCard { get; set; }

        [DataMember]
        public string SupplierId { get; set; }

        [DataMember]
        public string S051ID { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
