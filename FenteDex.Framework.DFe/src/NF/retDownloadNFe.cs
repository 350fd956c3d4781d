/*
 * Maps the retDownloadNFe reply: each retNFe child becomes a JR08 with key and status, whose
 * procNFe block (JR14) carries a schema attribute and the nfeProc document, which is read through
 * NFeProc_Root.
 */
namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retDownloadNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retDownloadNFe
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

        [XmlElement("dhResp")]
        public string DataHoraResposta { get; set; }

        /// <summary>
        /// Repeated retNFe children fill this list directly, with no wrapper element.
        /// </summary>
        [XmlElement("retNFe")]
        public List<JR08> InfoNFe { get; set; }

        public string XmlRetorno { get; set; }
    }

    public class JR08
    {
        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }

        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("procNFe")]
        public JR14 procNFe { get; set; }
    }

    public class JR14
    {
        [XmlAttribute]
        public string schema { get; set; }

        /// <summary>
        /// The nested nfeProc element is parsed as NFeProc_Root, so its NFe, protNFe and
        /// procEventoNFe children follow that class's mapping.
        /// </summary>
        [XmlElement("nfeProc")]
        public NFeProc_Root nfeProc { get; set; }
    }

}
