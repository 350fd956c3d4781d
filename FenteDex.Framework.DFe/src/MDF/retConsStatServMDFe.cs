/*
 * Maps the reply to a service status request: status code and reason, state, receipt date-time and
 * average time. All are raw text, so no date or number parsing can fail here.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("retConsStatServMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retConsStatServMDFe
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

        [XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        [XmlElement("tMed")]
        public string TempoMedio { get; set; }

        /// <summary>
        /// Has no XML attribute, so XmlSerializer maps it to an XmlRetorno element. It stays null
        /// unless that element is present or the caller sets it.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
