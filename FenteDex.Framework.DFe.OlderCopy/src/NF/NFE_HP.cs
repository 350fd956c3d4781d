/*
 * Builds the NF-e event request envelope. NFe_HP is the envEvento root holding a batch id and one
 * evento, Evento wraps the signed infEvento, and DetEvento carries the text specific to the event.
 * Handing a filled NFe_HP to XmlSerializer yields the request XML, with readable property names
 * mapped onto the schema's short element names.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    [Serializable, XmlRoot(ElementName = "envEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_HP
    {
        [XmlAttribute("versao")] public String Versao { get; set; }
        [XmlElement("idLote")]
        public String IdLote { get; set; }
        /// <summary>
        /// This holds a single event. The XmlRoot on Evento does not apply when it is nested, so
        /// this XmlElement sets the element name and namespace.
        /// </summary>
        [XmlElement("evento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public Evento Evento { get; set; }
    }
    [XmlRoot(ElementName = "evento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class Evento
    {
        [XmlAttribute("versao")]
        public String Versao { get; set; }
        [XmlElement("infEvento")]
        public InfEvento infEvento { get; set; }
        public string Signature { get; set; }
    }    
    public class InfEvento
    {
        [XmlAttribute] public String Id { get; set; }
        [XmlElement("cOrgao")]
        public String Orgao { get; set; }
        [XmlElement("tpAmb")]
        public String Ambiente { get; set; }
        /// <summary>
        /// XmlSerializer leaves null strings out of the output, so setting only one of CNPJ or CPF
        /// writes just that element.
        /// </summary>
        [XmlElement("CNPJ")]
        public String CNPJ { get; set; }
        [XmlElement("CPF")]
        public String CPF { get; set; }
        [XmlElement("chNFe")]
        public String ChaveAcesso { get; set; }
        [XmlElement("dhEvento")]
        public String DataHora_Evento { get; set; }
        [XmlElement("tpEvento")]
        public String Tipo_Evento { get; set; }
        [XmlElement("nSeqEvento")]
        public String Sequencial { get; set; }
        [XmlElement("verEvento")]
        public String Versao { get; set; }
        [XmlElement("detEvento")]
        public DetEvento detEvento { get; set; }
    }
    public class DetEvento
    {
        /// <summary>
        /// Only the fields that fit the chosen event need values, and null ones are omitted, so
        /// this one type serves several event kinds.
        /// </summary>
        [XmlAttribute("versao")] public String Versao { get; set; }
        [XmlElement("descEvento")] public String DescricaoEvento { get; set; }
        [XmlElement("nProt")] public String Protocolo { get; set; }
        [XmlElement("xJust")] public String Justificativa { get; set; }
        [XmlElement("xCorrecao")] public String TextoCorrecao { get; set; }
        [XmlElement("xCondUso")] public String CondicaoUso { get; set; }
    }
}
