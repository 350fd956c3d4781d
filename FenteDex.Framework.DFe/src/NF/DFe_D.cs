/*
 * Maps the resEvento event summary with XmlSerializer: there is one string property per element,
 * plus the versao attribute.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "resEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DFe_D
    {
        /// <summary>
        /// Identificação – versão do leiaute do retorno da distribuição
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement]
        public string cOrgao { get; set; }

        /// <summary>
        /// CNPJ and CPF are separate properties, and deserializing leaves null whichever of the two
        /// elements the document lacks.
        /// </summary>
        [XmlElement]
        public string CNPJ { get; set; }

        [XmlElement]
        public string CPF { get; set; }

        [XmlElement]
        public string chNFe { get; set; }

        /// <summary>
        /// dhEvento and dhRecbto keep the raw text of their elements, so any date parsing falls to
        /// the caller.
        /// </summary>
        [XmlElement]
        public string dhEvento { get; set; }

        [XmlElement]
        public string tpEvento { get; set; }

        [XmlElement]
        public string nSeqEvento { get; set; }

        [XmlElement]
        public string xEvento { get; set; }

        [XmlElement]
        public string dhRecbto { get; set; }

        [XmlElement]
        public string nProt { get; set; }

    }
}
