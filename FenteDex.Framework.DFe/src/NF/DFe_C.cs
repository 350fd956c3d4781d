/*
 * Maps the resNFe summary document with XmlSerializer: each child element becomes a string
 * property named after it, and versao is an attribute.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "resNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DFe_C
    {
        /// <summary>
        /// Identificação – versão do leiaute do retorno da distribuição
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// An unnamed XmlElement uses the property name, so these property names must match the
        /// element names letter for letter.
        /// </summary>
        [XmlElement]
        public string chNFe { get; set; }

        [XmlElement]
        public string CNPJ { get; set; }

        [XmlElement]
        public string CPF { get; set; }

        [XmlElement]
        public string xNome { get; set; }

        [XmlElement]
        public string IE { get; set; }

        /// <summary>
        /// Dates and amounts such as dhEmi and vNF stay as text and are not parsed here, so callers
        /// must parse them.
        /// </summary>
        [XmlElement]
        public string dhEmi { get; set; }

        [XmlElement]
        public string tpNF { get; set; }

        [XmlElement]
        public string vNF { get; set; }

        [XmlElement]
        public string digVal { get; set; }

        [XmlElement]
        public string dhRecbto { get; set; }

        [XmlElement]
        public string nProt { get; set; }

        [XmlElement]
        public string cSitNFe { get; set; }

    }
}
