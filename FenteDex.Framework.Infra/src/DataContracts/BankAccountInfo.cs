/*
 * Carries one bank account record, with its balances, limit and contact address, as a data
 * contract. The nullable members (Blocked, CheckChange, Limit and both balances) let a sender
 * leave a value unknown, and a null is written as a nil element. IsAllowCustodyChecks is a plain
 * bool, so it reads as false when its element is absent, because no member is marked required. No
 * Order is set, so the serializer writes members alphabetically rather than in the order declared
 * here.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class BankAccountInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Agency { get; set; }

        [DataMember]
        public string Bank { get; set; }

        [DataMember]
        public bool? Blocked { get; set; }

        [DataMember]
        public bool? CheckChange { get; set; }

        [DataMember]
        public string Account { get; set; }

        /// <summary>
        /// A decimal keeps exact base-10 amounts, and a limit that was not sent stays null rather
        /// than becoming 0.
        /// </summary>
        [DataMember]
        public decimal? Limit { get; set; }

        [DataMember]
        public string CheckNumber { get; set; }

        [DataMember]
        public string AccountPlan { get; set; }

        /// <summary>
        /// BankBalance and RealBalance are separate members; nothing in this class computes either
        /// one or ties one to the other.
        /// </summary>
        [DataMember]
        public decimal? BankBalance { get; set; }

        [DataMember]
        public decimal? RealBalance { get; set; }

        [DataMember]
        public string CustodyPC { get; set; }

        [DataMember]
        public bool IsAllowCustodyChecks { get; set; }

        [DataMember]
        public string Area { get; set; }

        [DataMember]
        public string District { get; set; }

        [DataMember]
        public string CEP { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Contact { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Complement { get; set; }

        [DataMember]
        public string MailBox { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string Phone3 { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string UF { get; set; }

        [DataMember]
        public string HP { get; set; }

        [DataMember]
        public string Observation { get; set; }

        [DataMember]
        public string OtherFormsContact { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
