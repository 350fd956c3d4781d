/*
 * Maps the processed-manifest root, mdfeProc: the signed MDFe, any number of protocol entries and
 * any event records, each list read from repeated elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    [Serializable]
    [XmlRoot("mdfeProc", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class MDFeProc_Root
    {
        /// <summary>
        /// No name is given, so the attribute takes the property name, versao.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("MDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public MDFeRoot MDFe { get; set; }

        [XmlElement("protMDFe")]
        public List<protMDFe_Root> Protocolo { get; set; }

        [XmlElement("procEventoMDFe")]
        public List<procEventoMDFe> Eventos { get; set; }
    }
}
