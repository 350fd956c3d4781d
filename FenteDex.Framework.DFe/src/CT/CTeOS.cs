/*
 * Maps a CT-e OS document for XmlSerializer. Its root element is CTeOS in the portalfiscal CT-e
 * namespace. CTeRootOS holds the infCte data in CTeOS, the infCTeSupl group and the signature. It
 * follows the shape of the normal CT-e, but names a single toma party and uses the OS types for
 * identification, tax and infCTeNorm.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [System.SerializableAttribute()]
    public class CTeOS
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string versao { get; set; }

        [System.Xml.Serialization.XmlElement("ide")]
        public IdentificacaoOS Identificacao { get; set; }

        [System.Xml.Serialization.XmlElement("compl")]
        public BaseComplemento Complemento { get; set; }

        [System.Xml.Serialization.XmlElement("emit")]
        public BaseEmitente Emitente { get; set; }

        /// <summary>
        /// One toma element takes the place of the rem, exped, receb and dest parties found in
        /// CTeNormal.
        /// </summary>
        [System.Xml.Serialization.XmlElement("toma")]
        public BaseTomador Tomador { get; set; }

        [System.Xml.Serialization.XmlElement("vPrest")]
        public BaseValoresPrestacao ValoresServico { get; set; }

        [System.Xml.Serialization.XmlElement("imp")]
        public ImpostoOS Imposto { get; set; }

        /// <summary>
        /// The infCTeNorm tag is the same as in the normal CT-e, but here it binds to
        /// InformacoesCargaNormalOS, so the two layouts read different children.
        /// </summary>
        [System.Xml.Serialization.XmlElement("infCTeNorm")]
        public InformacoesCargaNormalOS InformacoesCTe { get; set; }

        [XmlElement("infCteComp")]
        public BaseCteComplementar CtesComplementares { get; set; }

        [XmlElement("infCteAnu")]
        public BaseAnulacoesCTe AnulacoesCTe { get; set; }

        [XmlElement("autXML")]
        public List<BaseAutorizacaoXML> AutorizacaoXML { get; set; }

        [XmlElement("infRespTec")]
        public BaseInformacoesResponsavelTecnico InformacoesResponsavelTecnico { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("CTeOS", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class CTeRootOS
    {
        [XmlElement("infCte")]
        public CTeOS Dados { get; set; }

        [XmlElement("infCTeSupl")]
        public CTeInfSupl InfSuplementar { get; set; }

        // The XML signature of the document, kept as it came.
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }
    }
}
