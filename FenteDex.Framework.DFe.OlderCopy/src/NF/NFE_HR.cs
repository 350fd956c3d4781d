/*
 * Reads and writes the procEventoNFe document, which pairs the sent evento with its retEvento
 * reply. The evento reuses the Evento type from the request envelope, so the request and this
 * document share one infEvento mapping.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    [Serializable, XmlRoot(ElementName = "procEventoNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_HR
    {
        [XmlElement("evento")] public Evento Evento { get; set; }
        /// <summary>
        /// The retEvento element here takes the nfe namespace from the procEventoNFe root.
        /// </summary>
        [XmlElement("retEvento")] public NFe_HR09 RetornoEvento { get; set; }
    }
    [XmlRoot(ElementName = "retEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_HR09
    {
        /// <summary>
        /// Version attribute of the response.
        /// </summary>
        [XmlAttribute] public string versao { get; set; }
        /// <summary>
        /// Unlike the request's InfEvento, the reply body keeps the schema's own element names as
        /// its property names.
        /// </summary>
        [XmlElement("infEvento")] public NFe_HR11 infEvento { get; set; }
        public string Signature { get; set; }
    }
    public class NFe_HR11
    {
        [XmlAttribute] public String Id { get; set; }
        [XmlElement] public String tpAmb { get; set; }
        [XmlElement] public String verAplic { get; set; }
        [XmlElement] public String cOrgao { get; set; }
        /// <summary>
        /// This is kept as text, so any cStat value deserializes without a numeric parse.
        /// </summary>
        [XmlElement] public String cStat { get; set; }
        [XmlElement] public String chNFe { get; set; }
        [XmlElement] public String tpEvento { get; set; }
        [XmlElement] public String xEvento { get; set; }
        [XmlElement] public String nSeqEvento { get; set; }
        [XmlElement] public String CNPJDest { get; set; }
        [XmlElement] public String CPFDest { get; set; }
        [XmlElement] public String dhRegEvento { get; set; }
        [XmlElement] public String nProt { get; set; }
    }
}
