/*
 * Serializable description of one web service endpoint, identified by state (UF), model,
 * environment and service name, with its URLs, version and SOAP settings.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ServicoSefaz
    {
        [DataMember]
        public string UF { get; set; }

        [DataMember]
        public string Modelo { get; set; }

        /// <summary>
        /// Ambiente is a short, and the contract does not limit which numbers are valid.
        /// </summary>
        [DataMember]
        public short Ambiente { get; set; }

        [DataMember]
        public string Servico { get; set; }

        /// <summary>
        /// The lowercase name is also the serialized element name, because DataMember sets no Name.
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

        /// <summary>
        /// Flag that goes with the SOAP fields above it.
        /// </summary>
        [DataMember]
        public bool HasHeader { get; set; }

        [DataMember]
        public string BodyTagName { get; set; }

        [DataMember]
        public DateTime DataDate { get; set; }
    }
}
