/*
 * Carries one third-party record, with identity documents, address, contacts and last movement, as
 * a data contract, along with a collection of ThirdStockInfo entries. The scalar members are all
 * DataMembers and travel with the contract, and the nullable ones stay null when they are not
 * sent.
 */
using System;
using System.Runtime.Serialization;

using System.Collections.Generic;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ThirdInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string District { get; set; }

        [DataMember]
        public string Cep { get; set; }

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
        public DateTime? DateLastMovement { get; set; }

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
        public string RG { get; set; }

        [DataMember]
        public string Phone1 { get; set; }

        [DataMember]
        public string Phone2 { get; set; }

        [DataMember]
        public string Phone3 { get; set; }

        [DataMember]
        public string UF { get; set; }

        [DataMember]
        public decimal? ValueLastMovement { get; set; }

        /// <summary>
        /// Off is bool?, so null, true and false are three distinct states.
        /// </summary>
        [DataMember]
        public bool? Off { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }

        #region <<<<<<<<<<<< [6_0082] ThirdStock [*] >>>>>>>>>>>>
        /// <summary>
        /// ThirdStock has no DataMember attribute, so the data contract serializer skips it and
        /// neither writes nor reads it. After deserialization it is null, so callers must check it
        /// before enumerating.
        /// </summary>
        public ICollection<ThirdStockInfo> ThirdStock { get; set; }
        #endregion
    }
}
