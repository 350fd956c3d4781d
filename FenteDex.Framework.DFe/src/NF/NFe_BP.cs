/*
 * Maps the consReciNFe request for XmlSerializer as a versao attribute plus environment and
 * receipt-number elements; any null field is left out of the output.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "consReciNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_BP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("nRec")]
        public string Recibo { get; set; }
    }
}
