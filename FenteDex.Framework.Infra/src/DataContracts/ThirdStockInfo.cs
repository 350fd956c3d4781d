/*
 * Carries one stock entry as a data contract. Code and the nullable CodeInput and ManagementCode
 * are ints, while QuantityCurrent and AverageValue are double and so are subject to binary
 * rounding.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ThirdStockInfo
    {
        [DataMember]
        public int Code { get; set; }

        [DataMember]
        public int? CodeInput { get; set; }

        [DataMember]
        public DateTime? DateLastInput { get; set; }

        [DataMember]
        public double? QuantityCurrent { get; set; }

        [DataMember]
        public string Tank { get; set; }

        [DataMember]
        public string Third { get; set; }

        [DataMember]
        public double? AverageValue { get; set; }

        [DataMember]
        public int? ManagementCode { get; set; }
    }
}
