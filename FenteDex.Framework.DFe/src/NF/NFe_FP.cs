/*
 * Maps the consStatServ request with versao as an attribute and environment, state code and
 * service as elements; null properties are left out when XmlSerializer writes it.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("consStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_FP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("cUF")]
        public string UF { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }
    }
}
