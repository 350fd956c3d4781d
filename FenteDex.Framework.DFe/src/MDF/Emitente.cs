/*
 * Maps the issuer block through XmlSerializer, each property becoming the child element named in
 * its attribute; null properties produce no element.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Issuer, with its address under enderEmit.
    /// </summary>
    public class Emitente
    {
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement("CPF")]
        public string Cpf { get; set; }

        [XmlElement("IE")]
        public string InscricaoEstadual { get; set; }

        [XmlElement("xNome")]
        public string RazaoSocial { get; set; }

        [XmlElement("xFant")]
        public string NomeFantasia { get; set; }

        /// <summary>
        /// Written as a nested enderEmit element holding the Endereco fields.
        /// </summary>
        [XmlElement("enderEmit")]
        public Endereco Endereco { get; set; }
    }
}
