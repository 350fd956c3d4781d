/*
 * Serializable data contract at the leaf of the ANP nesting chain, holding a string code, a name
 * and two unit strings, with no further nested object.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ANPProduto
    {
        [DataMember]
        public string Codigo { get; set; }

        [DataMember]
        public string Nome { get; set; }

        [DataMember]
        public string UnidadeGrandeza { get; set; }

        [DataMember]
        public string UnidadeMedida { get; set; }
    }
}
