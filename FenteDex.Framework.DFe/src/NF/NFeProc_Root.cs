/*
 * Maps the nfeProc envelope: one NFe element in the same namespace as the root, followed by
 * repeated protNFe and procEventoNFe children that are collected into lists without wrapper
 * elements.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("nfeProc", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFeProc_Root
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("NFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public NFe_Root NFe { get; set; }

        [XmlElement("protNFe")]
        public List<protNFe_Root> Protocolo { get; set; }

        [XmlElement("procEventoNFe")]
        public List<procEventoNFe> Eventos { get; set; }
    }
}
