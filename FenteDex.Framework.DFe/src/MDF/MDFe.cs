/*
 * Models the infMDFe body of a manifest: Id and version attributes plus one property per block,
 * each mapped by its own type or list. Lists such as insurance, seals and authorized parties
 * become repeated sibling elements without a wrapper. A null property writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    public class MDFe
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [XmlElement("ide")]
        public Identificacao Identificacao { get; set; }

        [XmlElement("emit")]
        public Emitente Emitente { get; set; }

        /// <summary>
        /// Holds the modal wrapper; the element name inside it selects the road, air, water or rail
        /// body type.
        /// </summary>
        [XmlElement("infModal")]
        public InformacoesModal InformacaoModal { get; set; }

        [XmlElement("infDoc")]
        public Documentos InformacaoDocumentos { get; set; }

        /// <summary>
        /// Each seg element becomes one list entry.
        /// </summary>
        [XmlElement("seg")]
        public List<Seguro> Seguro { get; set; }

        [XmlElement("prodPred")]
        public ProdutoPredominante ProdutoPredominante { get; set; }

        [XmlElement("tot")]
        public Totalizador Totalizacao { get; set; }

        [XmlElement("lacres")]
        public List<Base_Lacres> Lacres { get; set; }

        /// <summary>
        /// Each autXML element is one authorized CNPJ or CPF.
        /// </summary>
        [XmlElement("autXML")]
        public List<AutorizacaoXML> AutorizacaoXml { get; set; }

        [XmlElement("infAdic")]
        public InformacaoAdicional InformacaoAdicional { get; set; }

        [XmlElement("infRespTec")]
        public ResponsavelTecnico InformacaoResponsavelTecnico { get; set; }
    }
}
