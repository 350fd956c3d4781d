/*
 * Maps an address block element by element. All ten fields are strings, so codes such as the
 * municipality code and CEP keep any leading zeros exactly as written. A null property produces no
 * element when serialized.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class Endereco
    {
        [XmlElement("xLgr")]
        public string Logradouro { get; set; }

        [XmlElement("nro")]
        public string Numero { get; set; }

        [XmlElement("xCpl")]
        public string Complemento { get; set; }

        [XmlElement("xBairro")]
        public string Bairro { get; set; }

        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        [XmlElement("xMun")]
        public string NomeMunicipio { get; set; }

        [XmlElement("CEP")]
        public string Cep { get; set; }

        [XmlElement("UF")]
        public string Uf { get; set; }

        [XmlElement("fone")]
        public string Telefone { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }
}
