/*
 * Serializable data contract with a string code and name that nests a single ANPProduto, one level
 * above the chain's leaf.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ANPSubGrupo
    {
        [DataMember]
        public string Codigo { get; set; }

        [DataMember]
        public string Nome { get; set; }

        [DataMember]
        public ANPProduto Produto { get; set; }
    }
}
