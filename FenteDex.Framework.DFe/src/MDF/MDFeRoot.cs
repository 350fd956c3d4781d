using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Signed manifest root: the body, supplementary QR data, and signature text.
    /// </summary>
    [Serializable]
    [XmlRoot("MDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class MDFeRoot
    {
        [XmlElement("infMDFe")]
        public MDFe Dados { get; set; }

        [XmlElement("infMDFeSupl")]
        public MDFeInfSupl InfSuplementar { get; set; }

        /// <summary>
        /// Untyped string element; it does not model the signature structure.
        /// </summary>
        public string Signature { get; set; }
    }
}
