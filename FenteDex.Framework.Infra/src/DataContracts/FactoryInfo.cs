/*
 * Defines a serializable record with identity, address, contact and last-movement fields. It
 * shares many member names with ClientInfo and adds its own FantasyName, Interest and
 * compound-interest flag. It only holds values; nothing is validated or derived.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class FactoryInfo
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

        /// <summary>
        /// Dates are nullable, so an absent date deserializes as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> DateCadastre { get; set; }

        [DataMember]
        public Nullable<System.DateTime> DateLastMovement { get; set; }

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

        /// <summary>
        /// Interest is a nullable double while ValueLastMovement is a nullable decimal, so
        /// combining them needs an explicit cast in C#.
        /// </summary>
        [DataMember]
        public Nullable<double> Interest { get; set; }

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
        public Nullable<decimal> ValueLastMovement { get; set; }

        /// <summary>
        /// Off is a nullable bool, so null, false and true are three distinct serialized states.
        /// </summary>
        [DataMember]
        public Nullable<bool> Off { get; set; }

        [DataMember]
        public string FantasyName { get; set; }

        [DataMember]
        public string Mailbox { get; set; }

        [DataMember]
        public string OtherFormsContact { get; set; }

        [DataMember]
        public string Complement { get; set; }

        [DataMember]
        public string Number { get; set; }

        /// <summary>
        /// IsAlwaysUseCompoundInterest is the only non-nullable flag here, so an absent value reads
        /// as false.
        /// </summary>
        [DataMember]
        public bool IsAlwaysUseCompoundInterest { get; set; }
    }
}
