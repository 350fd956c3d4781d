/*
 * XmlSerializer shapes for CT-e events and their replies. eventoCTe is the signed event,
 * retCancCTe with infCanc is a cancellation reply, and retEnvEventoCTe is the reply to an event
 * submission and holds one retEventoCT. All three roots use the CT-e portal namespace.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// infEvento names its namespace explicitly; Signature is the XML signature, in its own namespace.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "eventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class eventoCTe
    {
        #region Public Properties

        /// <summary>
        /// The attribute is bound by explicit name, so renaming the property does not change the
        /// XML.
        /// </summary>
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        [System.Xml.Serialization.XmlElement("infEvento", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public infEventoCT infEvento { get; set; }

        // The XML signature of the event, kept as it came.
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }

        #endregion
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("retCancCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retCancCTe
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }
        [System.Xml.Serialization.XmlElement("infCanc")]
        public infCanc InformacoesCancelamento { get; set; }

        public string XmlRetorno { get; set; }

        #endregion
    }


    public class infCanc
    {
        #region Public Properties

        /// <summary>
        /// Identificador binds to a child element named Id, not to an attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Id")]
        public string Identificador { get; set; }

        [System.Xml.Serialization.XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [System.Xml.Serialization.XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        [System.Xml.Serialization.XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [System.Xml.Serialization.XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [System.Xml.Serialization.XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [System.Xml.Serialization.XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }

        [System.Xml.Serialization.XmlElement("dhRecbto")]
        public string DataHoraProcessamento { get; set; }

        [System.Xml.Serialization.XmlElement("nProt")]
        public string NumeroProtocolo { get; set; }

        [System.Xml.Serialization.XmlElement("Signature")]
        public string Assinatura { get; set; }

        #endregion
    }

    /// <summary>
    /// The root element is retEventoCTe rather than the class name, so only a document rooted at
    /// retEventoCTe in the CT-e namespace deserializes into this class.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("retEventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retEnvEventoCTe
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

        [System.Xml.Serialization.XmlElement("idLote")]
        public string Lote { get; set; }

        [System.Xml.Serialization.XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [System.Xml.Serialization.XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        /// <summary>
        /// The cOrgao element fills CodigoUF; the element name differs from the cUF that the other
        /// reply classes read.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cOrgao")]
        public string CodigoUF { get; set; }

        /// <summary>
        /// cStat is an int here, while the other reply classes keep it as a string. An absent
        /// element leaves it at 0, and empty or non-numeric text makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cStat")]
        public int CodigoStatus { get; set; }

        [System.Xml.Serialization.XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [System.Xml.Serialization.XmlElement("retEvento")]
        public retEventoCT Retorno { get; set; }

        /// <summary>
        /// Not attributed, so XmlSerializer maps it to an XmlRetorno element; it stays null after
        /// deserializing unless the caller sets it.
        /// </summary>
        public string XmlRetorno { get; set; }

        #endregion
    }
}
