/*
 * Holds the retConsReciCTe response as read by XmlSerializer: status, reason, receipt number,
 * timestamps and the protCTe entries. Each field is a string, and it stays null when its element
 * is absent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    [Serializable]
    [XmlRoot("retConsReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retConsReciCTe
    {
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        [XmlElement("nRec")]
        public string NumeroRecibo { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("cMsg")]
        public string CodigoMensagem { get; set; }

        [XmlElement("xMsg")]
        public string Mensagem { get; set; }

        [XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        /// <summary>
        /// Each repeated protCTe element maps to an entry of this list.
        /// </summary>
        [XmlElement("protCTe")]
        public List<protCTe_Root> Protocolo { get; set; }

        /// <summary>
        /// Has no mapping attribute, so XmlSerializer treats it as an element named XmlRetorno; a
        /// response without that element leaves it null.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
