/*
 * Maps the consSitNFe request as a versao attribute with environment, service and access-key
 * elements; XmlSerializer writes each non-null string under the name given in its attribute.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("consSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_EP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }

        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }
    }
}
