/*
 * Holds the retConsSitCTe response as read by XmlSerializer: status, reason, access key, an
 * optional protCTe and retCancCTe, and any procEventoCTe elements. Fields are strings or nested
 * objects, and each stays null when absent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [Serializable]
    [XmlRoot("retConsSitCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retConsSitCTe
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

        [XmlElement("chCTe")]
        public string ChaveAcesso { get; set; }
        
        /// <summary>
        /// protCTe is a single object here, whereas retConsReciCTe keeps a list of them.
        /// </summary>
        [XmlElement("protCTe")]
        public protCTe_Root Protocolo { get; set; }
        
        [XmlElement("retCancCTe")]
        public retCancCTe ProtocoloCancelamento { get; set; }
        
        // Eventos: (Sempre que houver um evento, deverá ser informado aqui um procEventoCte)
        [XmlElement("procEventoCTe")]
        public List<procEventoCTe> ProtocoloEvento { get; set; }

        /// <summary>
        /// Has no mapping attribute, so XmlSerializer treats it as an element named XmlRetorno; a
        /// response without that element leaves it null.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
