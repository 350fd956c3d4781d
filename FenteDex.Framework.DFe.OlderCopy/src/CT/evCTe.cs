/*
 * Maps CT-e event XML in the cte namespace. retEvento holds the reply to one event and EventoCT
 * holds the signed event itself, and each wraps an infEvento child. XmlSerializer reads and writes
 * both shapes through the attributes on their properties.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [XmlRoot(ElementName = "retEvento", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retEvento
    {
        /// <summary>
        /// This property has no XmlAttribute, so it is read and written as a child element named
        /// versao, not as an attribute.
        /// </summary>
        public String versao { get; set; }
        [XmlElement("infEvento")]
        public infEvento infEvento { get; set; }
        public string Signature { get; set; }
    }
    public class infEvento
    {
        [XmlAttribute] public String Id { get; set; }
        [XmlElement] public String tpAmb { get; set; }
        [XmlElement] public String verAplic { get; set; }
        [XmlElement] public String cOrgao { get; set; }
        /// <summary>
        /// This is parsed as an Int32, so a cStat element whose text is not numeric makes
        /// deserialization throw.
        /// </summary>
        [XmlElement] public Int32 cStat { get; set; }
        public string xMotivo { get; set; }
        [XmlElement] public String chCTe { get; set; }
        [XmlElement] public String tpEvento { get; set; }
        [XmlElement] public String xEvento { get; set; }
        [XmlElement] public String nSeqEvento { get; set; }
        [XmlElement] public String CNPJDest { get; set; }
        [XmlElement] public String CPFDest { get; set; }
        [XmlElement] public String dhRegEvento { get; set; }
        [XmlElement] public String nProt { get; set; }
    }
    [XmlRoot(ElementName = "evento", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class EventoCT
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("infEvento")]
        public infEventoCT infEvento { get; set; }
        public string Signature { get; set; }
    }
}
