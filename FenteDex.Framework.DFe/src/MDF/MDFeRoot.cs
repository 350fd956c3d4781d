using System;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Signed manifest root: the body, supplementary QR data, and the XML signature.
    /// </summary>
    [Serializable]
    [XmlRoot("MDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class MDFeRoot
    {
        [XmlElement("infMDFe")]
        public MDFe Dados { get; set; }

        [XmlElement("infMDFeSupl")]
        public MDFeInfSupl InfSuplementar { get; set; }

        // The XML signature of the document, kept as it came.
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }
    }
}
