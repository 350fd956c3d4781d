/*
 * Serializable client record for a DataContract serializer; only the [DataMember] properties
 * travel, each under its property name.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract]
    public class CybeviaClientInfo
    {
        [DataMember]
        public string Cnpj { get; set; }
        [DataMember]
        public string Nome { get; set; }
        [DataMember]
        public string Cidade { get; set; }
        [DataMember]
        public string UF { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false; Autorizado below works the same way.
        /// </summary>
        [DataMember]
        public bool? Desativado { get; set; }
        [DataMember]
        public bool? Autorizado { get; set; }
        [DataMember]
        public string Versao { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Holding { get; set; }
    }
}
