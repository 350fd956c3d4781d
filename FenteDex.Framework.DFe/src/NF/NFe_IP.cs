/*
 * Maps the consNFeDest request as a versao attribute plus elements for environment, service, CNPJ,
 * two indicators and the last NSU, all strings, written under the names given in their attributes.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "consNFeDest", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_IP
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("xServ")]
        public string Servico { get; set; }

        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("indNFe")]
        public string Indicador_NFe { get; set; }

        [XmlElement("indEmi")]
        public string Indicador_Emissor { get; set; }

        /// <summary>
        /// Ultimo_NSU is text, so any leading zeros in an NSU value survive serialization.
        /// </summary>
        [XmlElement("ultNSU")]
        public string Ultimo_NSU { get; set; }
    }
}
