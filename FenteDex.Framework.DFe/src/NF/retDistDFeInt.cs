/*
 * Maps the same retDistDFeInt root as DFe_B with the same element names, reuses DFe_B10 for the
 * docZip batch, and adds an XmlRetorno property that DFe_B lacks.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "retDistDFeInt", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retDistDFeInt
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

        /// <summary>
        /// It has no XmlIgnore, so the serializer also reads and writes it as an XmlRetorno
        /// element.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
