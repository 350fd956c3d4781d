using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Railway address; properties serialize in declaration order, so reordering them changes the
    /// element order in the XML, which the schema checks.
    /// </summary>
    public class EnderecoFerroviaria
    {
        /// <summary>
        /// Logradouro
        /// </summary>
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        /// <summary>
        /// Número
        /// </summary>
        [XmlElement("nro")]
        public string Numero { get; set; }

        /// <summary>
        /// Complemento
        /// </summary>
        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        /// <summary>
        /// Bairro
        /// </summary>
        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        /// <summary>
        /// Código do município
        /// </summary>
        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        /// <summary>
        /// Nome do município
        /// </summary>
        [XmlElement("xMun")]
        public string NomeMunicipio { get; set; }

        /// <summary>
        /// CEP
        /// </summary>
        [XmlElement("CEP")]
        public string CEP { get; set; }

        /// <summary>
        /// UF
        /// </summary>
        [XmlElement("UF")]
        public string UF { get; set; }
    }
}
