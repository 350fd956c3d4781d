/*
 * Holds the service-status response as read by XmlSerializer: status code, reason, UF, receive and
 * return times, average time and remarks. Every one is a string, and each stays null when its
 * element is absent.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// The root element is spelled retConsStatServCte; the class name does not set it.
    /// </summary>
    [Serializable]
    [XmlRoot("retConsStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retConsStatServCTe
    {
        #region Propriedades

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

        /// <summary>
        /// The average time stays text, so any numeric use needs parsing first.
        /// </summary>
        [XmlElement("tMed")]
        public string TempoMedio { get; set; }

        [XmlElement("dhRetorno")]
        public string DataHoraRetorno { get; set; }

        [XmlElement("xObs")]
        public string Observacao { get; set; }

        /// <summary>
        /// Has no mapping attribute, so XmlSerializer treats it as an element named XmlRetorno.
        /// </summary>
        public string XmlRetorno { get; set; }

        #endregion
    }
}
