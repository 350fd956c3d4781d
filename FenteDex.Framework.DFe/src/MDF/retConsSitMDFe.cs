/*
 * Maps the reply to a situation query for one access key: status, reason, state, a single protocol
 * and a list of event records linked to the manifest.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("retConsSitMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retConsSitMDFe
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("chMDFe")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// A single object here, unlike the protocol list in the receipt reply.
        /// </summary>
        [XmlElement("protMDFe")]
        public protMDFe_Root Protocolo { get; set; }

        [XmlElement("procEventoMDFe")]
        public List<procEventoMDFe> ProtocoloEvento { get; set; }

        /// <summary>
        /// Has no XML attribute, so it maps to an element named after itself. It is left null when
        /// that element is absent from the input.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
