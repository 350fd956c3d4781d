/*
 * Response shapes for CT-e submission. retEnviCTe carries status fields, an infRec receipt group
 * and an optional protocol. retCTe has the same status fields and protocol but no receipt. Both
 * nest a protCTe_Root under a protCTe element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// The root name is retEnviCte, ending in a lower-case e unlike the class name. XML names are
    /// case-sensitive, so only that spelling deserializes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("retEnviCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retEnviCTe
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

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

        [System.Xml.Serialization.XmlElement("infRec")]
        public infRec ReciboLote { get; set; }

        [System.Xml.Serialization.XmlElement("protCTe")]
        public protCTe_Root Protocolo { get; set; }

        /// <summary>
        /// With no attribute, XmlSerializer maps XmlRetorno to an element of that name; after
        /// deserializing it is null unless the response has that element or the caller sets it.
        /// </summary>
        public string XmlRetorno { get; set; }

        #endregion
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("retCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retCTe
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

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

        [System.Xml.Serialization.XmlElement("protCTe")]
        public protCTe_Root Protocolo { get; set; }

        public string XmlRetorno { get; set; }

        #endregion
    }

    public class infRec
    {
        #region Public Properties
        
        [System.Xml.Serialization.XmlElement("nRec")]
        public string Numero { get; set; }

        [System.Xml.Serialization.XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        /// <summary>
        /// tMed is kept as text, like the receipt number and time, so no unit or number is parsed
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlElement("tMed")]
        public string TempoMedio { get; set; }

        #endregion
    }
}
