/*
 * Maps the admCscNFCe request: NFce_AP holds the environment, the operation indicator and the CNPJ
 * root, plus one DadosCsc block; the reply class retAdmCscNFCe uses the same DadosCsc type as a
 * list.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "admCscNFCe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFce_AP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("indOp")]
        public string TipoOperacao { get; set; }

        [XmlElement("raizCNPJ")]
        public string RaizCNPJ { get; set; }

        /// <summary>
        /// The element name here is dadosCsc, matching what the reply class reads. XML names are
        /// case-sensitive.
        /// </summary>
        [XmlElement("dadosCsc")]
        public DadosCsc DadosCsc { get; set; }
    }

    /// <summary>
    /// The request and the reply both use this type, and a null Identificador or Codigo is left out
    /// when serialized.
    /// </summary>
    public class DadosCsc
    {
        [XmlElement("idCsc")]
        public string Identificador { get; set; }

        [XmlElement("codigoCsc")]
        public string Codigo { get; set; }
    }
}
