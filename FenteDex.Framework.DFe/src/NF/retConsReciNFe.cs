namespace FenteDex.Framework.DFe.NF
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Reply to a receipt lookup.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRootAttribute("retConsReciNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class retConsReciNFe
    {
        /// <summary>
        /// Identificação – versão do leiaute 
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Identificação do Ambiente: 
        ///<br /> 1 Produção 
        ///<br />2 Homologação
        /// </summary>
        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        /// <summary>
        /// Versão do aplicativo que processou a NF-e
        /// </summary>
        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        /// <summary>
        /// Número do recibo do Lote. Este é o número que será utilizado para a consulta do resultado do processamento do Lote.
        /// </summary>
        [XmlElement("nRec")]
        public string NumeroRecibo { get; set; }

        /// <summary>
        /// 100 Autorizado o uso da NF-e 
        /// <br />301 Uso Denegado : Irregularidade fiscal do emitente 
        /// <br />302 Uso Denegado : Irregularidade fiscal do destinatário 
        /// <br />303 Uso Denegado : Destinatário não habilitado a operar na UF
        /// </summary>
        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        /// <summary>
        /// Resposta
        /// </summary>
        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        /// <summary>
        /// Código da UF do Emitente da NF-e
        /// </summary>
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        /// <summary>
        /// Código da Mensagem do Webservice
        /// </summary>
        [XmlElement("cMsg")]
        public string CodigoMensagem { get; set; }

        /// <summary>
        /// Mensagem do Webservice
        /// </summary>
        [XmlElement("xMsg")]
        public string Mensagem { get; set; }

        /// <summary>
        /// Date and time are kept as the raw string from the reply and are not parsed.
        /// </summary>
        [XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        /// <summary>
        /// One protNFe element per invoice in the batch. The list is null when the reply has none.
        /// </summary>
        [XmlElement("protNFe")]
        public List<protNFe_Root> Protocolo { get; set; }

        /// <summary>
        /// Has no attribute, so XmlSerializer also treats it as an element named XmlRetorno.
        /// </summary>
        public string XmlRetorno { get; set; }
    }
}
