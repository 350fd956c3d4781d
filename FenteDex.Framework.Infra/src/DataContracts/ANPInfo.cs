/*
 * Serializable data contract with an integer code and name that nests an ANPGrupo, the top of the
 * chain ANPGrupo, ANPOrigem, ANPSubGrupo, ANPProduto.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ANPInfo
    {
        [DataMember]
        public int Codigo { get; set; }

        [DataMember]
        public string Nome { get; set; }

        [DataMember]
        public ANPGrupo Grupo { get; set; }
    }
}
