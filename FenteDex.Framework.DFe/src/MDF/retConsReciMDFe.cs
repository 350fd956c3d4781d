/*
 * Maps the reply to a receipt query: environment, application version, receipt number, status code
 * and reason, state, and one protMDFe per returned protocol.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("retConsReciMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retConsReciMDFe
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

        /// <summary>
        /// Each protMDFe element becomes one list entry.
        /// </summary>
        [XmlElement("protMDFe")]
        public List<protMDFe_Root> Protocolo { get; set; }

        /// <summary>
        /// Has no XML attribute, so XmlSerializer maps it to an element named XmlRetorno. When no
        /// such element is read, it stays null until the caller sets it.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
