/*
 * Maps the downloadNFe request as a versao attribute plus environment, service, CNPJ and
 * access-key elements; each is a string that XmlSerializer leaves out when null.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "downloadNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_JP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }

        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }
    }
}
