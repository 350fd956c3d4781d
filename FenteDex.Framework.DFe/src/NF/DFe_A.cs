/*
 * Maps the distDFeInt request for XmlSerializer: DFe_A is the root and holds the environment, the
 * author state, the requester identifier and three nested query blocks, each of which wraps one
 * string.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "distDFeInt", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DFe_A
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("cUFAutor")]
        public string UF { get; set; }

        public string CNPJ { get; set; }

        public string CPF { get; set; }

        /// <summary>
        /// The three query blocks are independent properties, and the serializer leaves out any
        /// that is null, so only the blocks the caller sets appear in the request.
        /// </summary>
        [XmlElement("distNSU")]
        public DFe_A04 Distribuicao_NSU { get; set; }

        [XmlElement("consNSU")]
        public DFe_A10 Consulta_NSU { get; set; }

        [XmlElement("consChNFe")]
        public DFe_A11 Consulta_ChaveNFe { get; set; }
    }

    public class DFe_A04
    {
        [XmlElement("ultNSU")]
        public string ultimo_NSU { get; set; }
    }

    public class DFe_A10
    {
        public string NSU { get; set; }
    }

    public class DFe_A11
    {
        public string chNFe { get; set; }
    }
}
