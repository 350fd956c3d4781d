/*
 * Maps a normal CT-e for XmlSerializer. CTeRootNormal is the CTe root element in the portalfiscal
 * CT-e namespace and holds three parts: the infCte data in CTeNormal, the infCTeSupl group and the
 * signature. Each property binds to the element or attribute named on it. A null property is left
 * out when writing and stays null when its element is absent.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [System.SerializableAttribute()]
    public class CTeNormal
    {
        /// <summary>
        /// Id and versao are read and written as attributes of infCte, not as child elements.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("ide")]
        public IdentificacaoNormal Identificacao { get; set; }

        [XmlElement("compl")]
        public ComplementoNormal Complemento { get; set; }

        [XmlElement("emit")]
        public BaseEmitente Emitente { get; set; }

        [XmlElement("rem")]
        public BaseRemetente Remetente { get; set; }

        [XmlElement("exped")]
        public BaseExpedidor Expedidor { get; set; }

        [XmlElement("receb")]
        public BaseRecebedor Recebedor { get; set; }

        [XmlElement("dest")]
        public BaseDestinatario Destinatario { get; set; }

        [XmlElement("vPrest")]
        public BaseValoresPrestacao ValoresServico { get; set; }

        [XmlElement("imp")]
        public ImpostoNormal Imposto { get; set; }

        [XmlElement("infCTeNorm")]
        public InformacoesCargaNormal InformacoesCargaNormal { get; set; }

        /// <summary>
        /// XML element names are case-sensitive, so infCteComp must match the incoming tag exactly
        /// as written.
        /// </summary>
        [XmlElement("infCteComp")]
        public BaseCteComplementar CtesComplementares { get; set; }

        [XmlElement("infCteAnu")]
        public BaseAnulacoesCTe AnulacoesCTe { get; set; }

        /// <summary>
        /// A bare XmlElement on a list writes each authorized party as its own sibling autXML
        /// element, with no wrapping element.
        /// </summary>
        [XmlElement("autXML")]
        public List<BaseAutorizacaoXML> AutorizacaoXML { get; set; }

        [XmlElement("infRespTec")]
        public BaseInformacoesResponsavelTecnico InformacoesResponsavelTecnico { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("CTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class CTeRootNormal
    {
        [XmlElement("infCte")]
        public CTeNormal Dados { get; set; }

        [XmlElement("infCTeSupl")]
        public CTeInfSupl InfSuplementar { get; set; }

        // The XML signature of the document, kept as it came.
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }
    }
}
