/*
 * Request and response shapes, read and written by XmlSerializer, for a service that takes a range
 * of CT-e numbers together with series, model, year and a justification. inutCTe_Root is the
 * request root: it carries the versao attribute and wraps an inutCTe under infInut, and that
 * inutCTe holds Id as an attribute. retInutCTe is the response root, with its own versao and an
 * infInut payload that echoes the range along with a status, a processing time and a protocol.
 * Both roots use the CT-e portal namespace, so a document with another root name or namespace does
 * not match.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class inutCTe
    {
        #region Public Properties

        /// <summary>
        /// XmlAttribute with no name binds this property to an attribute called Id on the infInut
        /// element; a null value writes no attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [System.Xml.Serialization.XmlElement("xServ")]
        public string Servico { get; set; }

        [System.Xml.Serialization.XmlElement("cUF")]
        public string UF { get; set; }

        [System.Xml.Serialization.XmlElement("ano")]
        public string Ano { get; set; }

        [System.Xml.Serialization.XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [System.Xml.Serialization.XmlElement("mod")]
        public string Modelo { get; set; }

        [System.Xml.Serialization.XmlElement("serie")]
        public string Serie { get; set; }

        /// <summary>
        /// nCTIni and nCTFin are strings, so nothing here checks that the range is numeric or in
        /// order.
        /// </summary>
        [System.Xml.Serialization.XmlElement("nCTIni")]
        public string CTInicial { get; set; }

        [System.Xml.Serialization.XmlElement("nCTFin")]
        public string CTFinal { get; set; }

        [System.Xml.Serialization.XmlElement("xJust")]
        public string Justificativa { get; set; }

        #endregion
    }

    /// <summary>
    /// SerializableAttribute only concerns runtime serialization and does not change the names
    /// XmlSerializer uses.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("inutCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class inutCTe_Root
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

        [System.Xml.Serialization.XmlElement("infInut")]
        public inutCTe Dados { get; set; }

        #endregion
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("retInutCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retInutCTe
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

        [System.Xml.Serialization.XmlElement("infInut")]
        public infInut Dados { get; set; }

        /// <summary>
        /// It has no attribute, so XmlSerializer maps XmlRetorno to an element of that name; a
        /// response without that element leaves it null unless the caller sets it after
        /// deserializing.
        /// </summary>
        public string XmlRetorno { get; set; }

        #endregion
    }

    public class infInut
    {
        #region Public Properties

        /// <summary>
        /// Binds to a child element named Id, unlike inutCTe.Id, which is an attribute.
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

        [System.Xml.Serialization.XmlElement("ano")]
        public string Ano { get; set; }

        [System.Xml.Serialization.XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        [System.Xml.Serialization.XmlElement("mod")]
        public string ModeloDFe { get; set; }

        [System.Xml.Serialization.XmlElement("serie")]
        public string SerieDFe { get; set; }

        [System.Xml.Serialization.XmlElement("nCTIni")]
        public string NumeroInicial { get; set; }

        [System.Xml.Serialization.XmlElement("nCTFin")]
        public string NumeroFinal { get; set; }

        [System.Xml.Serialization.XmlElement("dhRecbto")]
        public string DataHoraProcessamento { get; set; }

        [System.Xml.Serialization.XmlElement("nProt")]
        public string Protocolo { get; set; }
                
        [System.Xml.Serialization.XmlElement("Signature")]
        public string Assinatura { get; set; }

        #endregion
    }
}
