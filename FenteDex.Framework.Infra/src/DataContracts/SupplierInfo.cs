/*
 * Carries one supplier record, with identity documents, address, contacts, balances and flags, as
 * a data contract. The nullable members (dates, Balance, LastMovimentValue and Off) stay null when
 * not sent, while the three Is flags and ID are plain types that fall back to false and 0. Each
 * member is serialized under its property name in alphabetical order, so renaming or adding a
 * property changes the contract.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class SupplierInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Area { get; set; }

        [DataMember]
        public string District { get; set; }

        [DataMember]
        public string Cep { get; set; }

        /// <summary>
        /// Cnpj and Cpf are both plain strings with no format or exclusivity check, so either, both
        /// or neither may be set.
        /// </summary>
        [DataMember]
        public string Cnpj { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Contact { get; set; }

        [DataMember]
        public string Cpf { get; set; }

        [DataMember]
        public DateTime? DateCadastre { get; set; }

        [DataMember]
        public DateTime? DateLastMoviment { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string HP { get; set; }

        [DataMember]
        public string IE { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Observation { get; set; }

        [DataMember]
        public string AccountPlan { get; set; }

        [DataMember]
        public string RG { get; set; }

        [DataMember]
        public decimal? Balance { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string Phone3 { get; set; }

        [DataMember]
        public string UF { get; set; }

        [DataMember]
        public decimal? LastMovimentValue { get; set; }

        /// <summary>
        /// Off is bool?, unlike the Is flags below, so it alone can be null.
        /// </summary>
        [DataMember]
        public bool? Off { get; set; }

        [DataMember]
        public string FantasyName { get; set; }

        [DataMember]
        public string Mailbox { get; set; }

        [DataMember]
        public string OtherFormsOfContact { get; set; }

        [DataMember]
        public string Complement { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public bool IsEnteredNationalSimple { get; set; }

        [DataMember]
        public bool IsServiceSupplier { get; set; }

        [DataMember]
        public bool IsAllowInvoiceEntry { get; set; }

        /// <summary>
        /// AccountPlanService and AccountPlan are separate strings; nothing here ties either one to
        /// IsServiceSupplier.
        /// </summary>
        [DataMember]
        public string AccountPlanService { get; set; }

        /// <summary>
        /// ID is an int alongside the string Code; an absent ID element reads as 0.
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
