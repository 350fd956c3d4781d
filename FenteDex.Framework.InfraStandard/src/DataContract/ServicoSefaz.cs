/*
 * Serializable record of one service entry: UF, Modelo, Ambiente and Servico alongside two URL
 * strings, a version, SOAP action and target-namespace strings, a header flag, a body tag name and
 * a date.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract]
    public class ServicoSefaz
    {
        [DataMember]
        public string UF { get; set; }
        [DataMember]
        public string Modelo { get; set; }
        [DataMember]
        public short Ambiente { get; set; }
        [DataMember]
        public string Servico { get; set; }
        /// <summary>
        /// The lower-case name is also the wire name, so renaming it to match the other properties
        /// changes the contract.
        /// </summary>
        [DataMember]
        public string url { get; set; }
        [DataMember]
        public string UrlChave { get; set; }
        [DataMember]
        public string Versao { get; set; }
        [DataMember]
        public string SoapAction { get; set; }
        [DataMember]
        public string TargetNS { get; set; }
        [DataMember]
        public bool HasHeader { get; set; }
        [DataMember]
        public string BodyTagName { get; set; }
        [DataMember]
        public System.DateTime DataDate { get; set; }
    }
}
