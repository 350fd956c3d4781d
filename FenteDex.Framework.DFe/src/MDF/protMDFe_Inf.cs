/*
 * Holds the protocol details returned for a manifest: environment, application version, access
 * key, receipt time, protocol number, digest value, and status code with reason. It also has an
 * extra message code and text pair. Everything stays raw text.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class protMDFe_Inf
    {
        /// <summary>
        /// No name is given, so the attribute is written as Id.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoApp { get; set; }

        [XmlElement("chMDFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("dhRecbto")]
        public string DataRecebimento { get; set; }

        [XmlElement("nProt")]
        public string Protocolo { get; set; }

        [XmlElement("digVal")]
        public string digVal { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cMsg")]
        public string CodigoStatus_MensagemSefaz { get; set; }

        [XmlElement("xMsg")]
        public string Resposta_MensagemSefaz { get; set; }

        /// <summary>
        /// The Signature element is mapped to a plain string property.
        /// </summary>
        [XmlElement("Signature")]
        public string Assinatura { get; set; }
    }
}
