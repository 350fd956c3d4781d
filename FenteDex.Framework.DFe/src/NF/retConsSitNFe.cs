namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Reply to a status query. The optional blocks below are null or empty when their elements are
    /// absent.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retConsSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retConsSitNFe
    {
        /// <summary>
        /// Identificação – versão do leiaute
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        /// <summary>
        /// 101 Cancelamento de NF-e homologado
        /// <br />135 Evento registrado e vinculado a NF-e
        /// <br />136 Evento registrado, mas não vinculado a NF-e
        /// <br />155 Cancelamento homologado fora de prazo
        /// </summary>
        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        [XmlElement("dhRecbto")]
        public string DataRecebimento { get; set; }

        [XmlElement("chNFe")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// A single authorization protocol, unlike the list in the receipt reply.
        /// </summary>
        [XmlElement("protNFe")]
        public protNFe_Root Protocolo { get; set; }

        /// <summary>
        /// The nested retCancNFe element is read with the same type used as a root elsewhere.
        /// </summary>
        [XmlElement("retCancNFe")]
        public retCancNFe ProtocoloCancelamento { get; set; }

        /// <summary>
        /// Repeated procEventoNFe elements with no wrapper. The list is null when none are
        /// returned.
        /// </summary>
        [XmlElement("procEventoNFe")]
        public List<procEventoNFe> ProtocoloEvento { get; set; }

        /// <summary>
        /// Has no attribute, so it is serialized as an element named XmlRetorno.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
