/*
 * Maps MDF-e event XML in the mdfe namespace, with retEventoMDFe as the reply root and eventoMDFe
 * as the signed event root; both carry an infEvento child.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [XmlRoot(ElementName = "retEventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retEvento
    {
        /// <summary>
        /// This property has no attribute mark, so it is serialized as a child element named
        /// versao.
        /// </summary>
        public String versao { get; set; }
        [XmlElement("infEvento")]
        public infEvento infEvento { get; set; }
    }
    [XmlRoot(ElementName = "eventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class Evento
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("infEvento")]
        public registroEvento infEvento { get; set; }
        public string Signature { get; set; }
    }
}
