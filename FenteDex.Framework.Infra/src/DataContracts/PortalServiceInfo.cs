/*
 * Serializable record of string settings plus a DataInicio date, holding no logic.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class PortalServiceInfo
    {
        [DataMember]
        public string Usuario { get; set; }
        [DataMember]
        public string Senha { get; set; }
        [DataMember]
        public string TempoSincronizacao { get; set; }
        /// <summary>
        /// DataInicio is non-nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DataInicio { get; set; }
        [DataMember]
        public string MensagemTSPS { get; set; }
        [DataMember]
        public string VersaoTSPS { get; set; }
    }
}
