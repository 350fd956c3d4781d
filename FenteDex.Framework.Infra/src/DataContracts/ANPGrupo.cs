/*
 * Serializable data contract with an integer code, a name and one nested ANPOrigem record.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ANPGrupo
    {
        [DataMember]
        public int Codigo { get; set; }

        [DataMember]
        public string Nome { get; set; }

        [DataMember]
        public ANPOrigem Origem { get; set; }
    }
}
