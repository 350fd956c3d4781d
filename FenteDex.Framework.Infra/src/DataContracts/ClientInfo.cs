/*
 * Defines the serializable client record and its child contracts, plus two records keyed by
 * ToastID. ClientInfo embeds billing days, authorized XML download entries, personalized values,
 * fidelity cards and dependents as collection properties. The billing-day, download, fidelity-card
 * and dependent contracts defined here each carry a string ClientID, the same type as
 * ClientInfo.Code. None of the classes validates or computes anything; they only shape what the
 * data contract serializers read and write. No DataMember sets Order, so members are written
 * alphabetically rather than in declaration order.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.Infra.DataContracts
{
    /// <summary>
    /// Every property carries [DataMember]; a new property left without it stays off the wire,
    /// because [DataContract] makes serialization opt-in.
    /// </summary>
    [DataContract]
    public class ClientInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Area { get; set; }

        [DataMember]
        public string District { get; set; }

        /// <summary>
        /// Blocked, AutoLock and DateBlocked are independent nullable members; nothing here keeps
        /// DateBlocked in step with Blocked.
        /// </summary>
        [DataMember]
        public Nullable<bool> Blocked { get; set; }

        [DataMember]
        public Nullable<bool> AutoLock { get; set; }

        /// <summary>
        /// Shortage is a short, so values outside -32768 to 32767 cannot be carried.
        /// </summary>
        [DataMember]
        public Nullable<short> Shortage { get; set; }

        [DataMember]
        public string Cep { get; set; }

        [DataMember]
        public string Cnpj { get; set; }

        [DataMember]
        public Nullable<bool> Check { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Contact { get; set; }

        [DataMember]
        public string Cpf { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateBlocked { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateCadastre { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateBirth { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateLastMovement { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateLastPayment { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string MaritalStatus { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string HP { get; set; }

        [DataMember]
        public string IE { get; set; }

        /// <summary>
        /// Limit, MonthlyIncome, Balance and the last movement and payment values use decimal,
        /// which keeps exact base-10 amounts; PersonalizedInterestRate below is a double instead.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Limit { get; set; }

        [DataMember]
        public string Nationality { get; set; }

        [DataMember]
        public string Naturalness { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Mother { get; set; }

        [DataMember]
        public string Father { get; set; }

        [DataMember]
        public string Deadline { get; set; }

        [DataMember]
        public Nullable<decimal> MonthlyIncome { get; set; }

        [DataMember]
        public Nullable<bool> Request { get; set; }

        [DataMember]
        public string RG { get; set; }

        [DataMember]
        public string FinancialReferenceAgency { get; set; }

        [DataMember]
        public string FinancialReferenceBank { get; set; }

        [DataMember]
        public string FinancialReferenceAccountBank { get; set; }

        [DataMember]
        public string FinancialReferenceEstablishment1 { get; set; }

        [DataMember]
        public string FinancialReferenceEstablishment2 { get; set; }

        /// <summary>
        /// Reference phones use fixed numbered slots rather than a collection: five financial and
        /// four personal. A sixth would need a new member on both sender and receiver.
        /// </summary>
        [DataMember]
        public string FinancialReferencePhone1 { get; set; }

        [DataMember]
        public string FinancialReferencePhone2 { get; set; }
        [DataMember]
        public string FinancialReferencePhone3 { get; set; }
        [DataMember]
        public string FinancialReferencePhone4 { get; set; }
        [DataMember]
        public string FinancialReferencePhone5 { get; set; }

        [DataMember]
        public string PersonalReferenceName1 { get; set; }

        [DataMember]
        public string PersonalReferenceName2 { get; set; }

        [DataMember]
        public string PersonalReferencePhone1 { get; set; }

        [DataMember]
        public string PersonalReferencePhone2 { get; set; }

        [DataMember]
        public string PersonalReferencePhone3 { get; set; }

        [DataMember]
        public string PersonalReferencePhone4 { get; set; }

        [DataMember]
        public Nullable<decimal> Balance { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string Phone3 { get; set; }

        [DataMember]
        public string UF { get; set; }

        [DataMember]
        public Nullable<bool> CouponShopper { get; set; }

        [DataMember]
        public Nullable<bool> WorthShipping { get; set; }

        [DataMember]
        public Nullable<decimal> ValueLastMovement { get; set; }

        [DataMember]
        public Nullable<decimal> ValueLastPayment { get; set; }

        /// <summary>
        /// The day members are nullable ints with no range check here, so any int, including zero
        /// or negatives, serializes unchanged.
        /// </summary>
        [DataMember]
        public Nullable<int> MaturingByDay1 { get; set; }

        [DataMember]
        public Nullable<int> MaturingByDay2 { get; set; }

        [DataMember]
        public Nullable<int> ExpirationDay1 { get; set; }

        [DataMember]
        public Nullable<int> ExpirationDay2 { get; set; }

        [DataMember]
        public Nullable<int> WinningEveryDay { get; set; }

        [DataMember]
        public Nullable<bool> ComesToPay { get; set; }

        [DataMember]
        public string Observation { get; set; }

        [DataMember]
        public Nullable<bool> DeadFile { get; set; }

        [DataMember]
        public Nullable<bool> SpecialCustomer { get; set; }

        /// <summary>
        /// From here the interest settings are plain bool, int and double, so an absent element
        /// deserializes as false or 0 and cannot be told apart from an explicit false or 0.
        /// </summary>
        [DataMember]
        public bool IsAllowChargingInterest { get; set; }

        [DataMember]
        public bool UsePersonalizesInterestRate { get; set; }

        /// <summary>
        /// PersonalizedInterestRate is a double, so a rate such as 0.1 is a binary approximation,
        /// and combining it with a decimal such as Balance needs an explicit conversion in C#.
        /// </summary>
        [DataMember]
        public double PersonalizedInterestRate { get; set; }

        [DataMember]
        public bool IsCompoundInterest { get; set; }

        [DataMember]
        public int DaysGraceInterest { get; set; }

        [DataMember]
        public bool IsChargeFromMaturity { get; set; }

        [DataMember]
        public int DeadlineDayRevenue { get; set; }

        [DataMember]
        public string Mailbox { get; set; }

        [DataMember]
        public string OtherFormsContact { get; set; }

        [DataMember]
        public string Complement { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string StandardModelNF { get; set; }

        [DataMember]
        public bool IsEmailNFXMLPlus { get; set; }

        [DataMember]
        public Nullable<System.DateTime> SyncImportStamp { get; set; }

        /// <summary>
        /// The class does not initialize its collection properties. A new ClientInfo, or one
        /// deserialized from a payload lacking the element, has them null rather than empty, so
        /// callers must null-check before iterating.
        /// </summary>
        [DataMember]
        public ICollection<ClientBillingDayInfo> ClientBillingDay { get; set; }

        [DataMember]
        public ICollection<ClientAuthorizedDownloadXMLInfo> ClientAuthorizedDownloadXML { get; set; }

        [DataMember]
        public ICollection<ClientPersonalizedValueInfo> ClientPersonalizedValue { get; set; }

        [DataMember]
        public ICollection<FidelityCardInfo> FidelityCard { get; set; }

        [DataMember]
        public ICollection<DependentInfo> Dependent { get; set; }
    }

    /// <summary>
    /// One billing day for a client; Day is a plain int with no range enforced by this type.
    /// </summary>
    [DataContract]
    public class ClientBillingDayInfo
    {
        [DataMember]
        public int Day { get; set; }

        [DataMember]
        public string ClientID { get; set; }
    }

    /// <summary>
    /// ID is a string here, whereas FidelityCardInfo and DependentInfo use int IDs.
    /// </summary>
    [DataContract]
    public class ClientAuthorizedDownloadXMLInfo
    {
        [DataMember]
        public string ClientID { get; set; }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// DateAdded is non-nullable, so an unset value serializes as DateTime.MinValue. DateOff is
    /// nullable and IsOff is a separate bool, with nothing tying the two together.
    /// </summary>
    [DataContract]
    public class FidelityCardInfo
    {
        [DataMember]
        public DateTime DateAdded { get; set; }

        [DataMember]
        public DateTime? DateOff { get; set; }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string ClientID { get; set; }

        [DataMember]
        public bool IsOff { get; set; }

        [DataMember]
        public string NumberCard { get; set; }

        [DataMember]
        public string Observation { get; set; }

        [DataMember]
        public Nullable<int> S001ID { get; set; }
    }

    /// <summary>
    /// Each dependent pairs a Name with Plate and Vehicle strings, all free text with no format
    /// check.
    /// </summary>
    [DataContract]
    public class DependentInfo
    {
        [DataMember]
        public string ClientID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Plate { get; set; }

        [DataMember]
        public string Vehicle { get; set; }

        [DataMember]
        public int ID { get; set; }
    }

    /// <summary>
    /// Pairs a string ClientID with an int ToastID and an IsDeny flag; IsDeny is a plain bool, so
    /// an absent value reads as false.
    /// </summary>
    [DataContract]
    public class R007_C007xClientInfo
    {
        [DataMember]
        public string ClientID { get; set; }

        [DataMember]
        public int ToastID { get; set; }

        [DataMember]
        public bool IsDeny { get; set; }
    }

    /// <summary>
    /// Has the same ToastID and IsDeny shape as R007_C007xClientInfo but is keyed by FormPaymentID.
    /// It adds a double Rate that defaults to 0 when unset.
    /// </summary>
    [DataContract]
    public class R008_C007xFPInfo
    {
        [DataMember]
        public int ToastID { get; set; }

        [DataMember]
        public string FormPaymentID { get; set; }

        [DataMember]
        public bool IsDeny { get; set; }

        [DataMember]
        public double Rate { get; set; }
    }
}
