/*
 * Serializable credit record keyed by an int Code, with a CpfCnpj string and optional amounts.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class CreditInfo
    {
        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public string CpfCnpj { get; set; }
        /// <summary>
        /// Nullable decimals keep an absent amount as null, distinct from zero.
        /// </summary>
        [DataMember]
        public Nullable<decimal> ValueDeadLine { get; set; }
        [DataMember]
        public Nullable<decimal> ValorTheView { get; set; }
        [DataMember]
        public Nullable<int> ManagementID { get; set; }
    }
}
