/*
 * Maps the retDistDFeInt reply: DFe_B holds the status, the NSU range and an optional
 * loteDistDFeInt block, which DFe_B10 reads as a list of docZip entries, each a DFe_B11 with NSU
 * and schema attributes and the element text.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "retDistDFeInt", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DFe_B
    {
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("verAplic")]
        public string Versao_Aplicativo { get; set; }

        [XmlElement("cStat")]
        public string Status { get; set; }

        [XmlElement("xMotivo")]
        public string Motivo { get; set; }

        [XmlElement("dhResp")]
        public string Data_Resposta { get; set; }

        [XmlElement("ultNSU")]
        public string Ultimo_NSU { get; set; }

        [XmlElement("maxNSU")]
        public string Maximo_NSU { get; set; }

        [XmlElement("loteDistDFeInt")]
        public DFe_B10 Lote_Distribuicao { get; set; }
    }

    public class DFe_B10
    {
        /// <summary>
        /// XmlElement on the list makes each docZip element a direct child of loteDistDFeInt, with
        /// no wrapper element.
        /// </summary>
        [XmlElement("docZip")]
        public List<DFe_B11> Documento { get; set; }
    }

    /// <summary>
    /// An unnamed XmlAttribute maps NSU and schema to attributes with exactly those names, and
    /// XmlText puts the whole element text into Value as one unconverted string.
    /// </summary>
    public class DFe_B11
    {
        /// <summary>
        /// 342000000000206
        /// </summary>
        [XmlAttribute]
        public string NSU { get; set; }

        /// <summary>
        /// "procNFe_v2.00.xsd"
        /// </summary>
        [XmlAttribute]
        public string schema { get; set; }

        /// <summary>
        /// "$xml$ZIP$Base64Stream$  HBQAAAAIAFiOfTyD9yTQxgEAAAcEAAASABwAbm..."
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
