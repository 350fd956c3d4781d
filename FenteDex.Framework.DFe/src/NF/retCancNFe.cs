/*
 * Maps the retCancNFe reply as a versao attribute and one infCanc block, whose string properties
 * carry the status, access key, processing time and protocol number, plus an Id attribute.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retCancNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retCancNFe
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("infCanc")]
        public infCanc InformacoesCancelamento { get; set; }

        /// <summary>
        /// This is not marked XmlIgnore, so the serializer maps it to an XmlRetorno element, and a
        /// reply without that element leaves it null.
        /// </summary>
        public string XmlRetorno { get; set; }
    }

    public class infCanc
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("dhRecbto")]
        public string DataHoraProcessamento { get; set; }

        [XmlElement("nProt")]
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Read and written as the text content of the Signature element.
        /// </summary>
        [XmlElement("Signature")]
        public string Assinatura { get; set; }
    }
}
