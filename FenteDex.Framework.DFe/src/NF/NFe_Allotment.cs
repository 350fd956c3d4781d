/*
 * Models the enviNFe root element, in the portalfiscal namespace, of a batch header. XmlSerializer
 * writes Versao as the versao attribute, and writes the lot identifier and the
 * synchronous-processing indicator as idLote and indSinc elements.
 */
using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.NF
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRootAttribute("enviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe_Allotment
    {
        [System.Xml.Serialization.XmlAttribute("versao")]
        public string Versao { get; set; }

        /// <summary>
        /// Identificação do Lote
        /// </summary>
        [System.Xml.Serialization.XmlElement("idLote")]
        public String Identificacao { get; set; }

        /// <summary>
        /// Indicador de processamento síncrono
        /// </summary>
        [System.Xml.Serialization.XmlElement("indSinc")]
        public string TipoProcessamentoLote { get; set; }
    }
}
