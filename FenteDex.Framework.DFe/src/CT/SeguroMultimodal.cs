/*
 * Maps the seg group of a multimodal CT-e: insurer name and CNPJ nested under infSeg, with policy
 * number and nAver alongside as plain strings.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class SeguroMultimodal
    {
        [XmlElement("infSeg")]
        public InformacoesSeguro InformacoesSeguro { get; set; }

        [XmlElement("nApol")]
        public string NumeroApolice { get; set; }

        [XmlElement("nAver")]
        public string NumeroAverbacao { get; set; }
    }

    public class InformacoesSeguro
    {
        [XmlElement("xSeg")]
        public string NomeSeguradora { get; set; }

        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }
    }
}
