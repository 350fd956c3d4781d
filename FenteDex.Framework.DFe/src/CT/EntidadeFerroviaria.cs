/*
 * Describes a railway party for XmlSerializer: CNPJ, internal code, state registration and name as
 * child elements, with its address nested in enderFerro.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class EntidadeFerroviaria
    {
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement("cInt")]
        public string CodigoInterno { get; set; }

        [XmlElement("IE")]
        public string IE { get; set; }

        [XmlElement("xNome")]
        public string Nome { get; set; }

        [XmlElement("enderFerro")]
        public EnderecoFerroviaria Endereco { get; set; }
    }
}
