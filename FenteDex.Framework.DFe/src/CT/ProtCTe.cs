/*
 * XmlSerializer shape of a CT-e authorization protocol. protCTe_Root is the protCTe element, with
 * a versao attribute and one infProt child. protCTe_Inf holds that child's Id attribute and keeps
 * its status, access key, receipt time and protocol number as strings.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class protCTe_Inf
    {
        #region Public Properties

        [System.Xml.Serialization.XmlAttribute]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [System.Xml.Serialization.XmlElement("verAplic")]
        public string VersaoApp { get; set; }

        [System.Xml.Serialization.XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }

        [System.Xml.Serialization.XmlElement("dhRecbto")]
        public string DataRecebimento { get; set; }

        [System.Xml.Serialization.XmlElement("nProt")]
        public string Protocolo { get; set; }

        [System.Xml.Serialization.XmlElement("digVal")]
        public string digVal { get; set; }

        [System.Xml.Serialization.XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [System.Xml.Serialization.XmlElement("xMotivo")]
        public string Resposta { get; set; }

        /// <summary>
        /// cMsg and xMsg form a second code-and-text pair beside cStat and xMotivo; when those
        /// elements are absent, both stay null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cMsg")]
        public string CodigoStatus_MensagemSefaz { get; set; }

        [System.Xml.Serialization.XmlElement("xMsg")]
        public string Resposta_MensagemSefaz { get; set; }

        [System.Xml.Serialization.XmlElement("Signature")]
        public string Assinatura { get; set; }

        #endregion
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("protCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class protCTe_Root
    {

        #region Public Properties

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao { get; set; }

        /// <summary>
        /// Holds one infProt. The XmlRoot on protCTe_Root applies only when it is the document
        /// root, not when it is nested under another element as in retEnviCTe.
        /// </summary>
        [System.Xml.Serialization.XmlElement("infProt")]
        public protCTe_Inf infProt { get; set; }

        #endregion
    }
}
