/*
 * Serializable data contract with a string code and a name that nests one ANPSubGrupo; unlike
 * ANPGrupo, its code is text rather than an integer.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ANPOrigem
    {
        [DataMember]
        public string Codigo { get; set; }

        [DataMember]
        public string Nome { get; set; }

        [DataMember]
        public ANPSubGrupo SubGrupo { get; set; }
    }
}
