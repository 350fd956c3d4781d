using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Retorno do lote enviado para o Sefaz
    /// </summary>
    [Serializable]
    [XmlRoot("retEnviMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retEnviMDFe
    {
        #region Propriedades

        /// <summary>
        /// Versão do leiaute
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Tipo do ambiente da NF-e na SEFAZ:
        /// 1 - Produção, 
        /// 2 - Homologação
        /// </summary>
        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        /// <summary>
        /// Versão do aplicativo que processou a NF-e
        /// </summary>
        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        /// <summary>
        /// Código do status da resposta
        /// </summary>
        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        /// <summary>
        /// Descrição literal do status de resposta
        /// </summary>
        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        /// <summary>
        /// Código do Estado que efetuou o envio
        /// </summary>
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        /// <summary>
        /// Informações do recibo do lote enviado
        /// </summary>
        [XmlElement("infRec")]
        public infRec ReciboLote { get; set; }

        /// <summary>
        /// Protocolo do MDF-e enviado
        /// </summary>
        [XmlElement("protMDFe")]
        public protMDFe_Root Protocolo { get; set; }

        /// <summary>
        /// XML de retorno do método
        /// </summary>
        public string XmlRetorno { get; set; }
        #endregion
    }

    /// <summary>
    /// Retorno do serviço de consulta do MDF-e
    /// </summary>
    [Serializable]
    [XmlRoot("retMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retMDFe
    {

        #region Propriedades
        /// <summary>
        /// Versão do leiaute
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Tipo do ambiente da NF-e na SEFAZ:
        /// 1 - Produção, 
        /// 2 - Homologação
        /// </summary>
        [XmlElement("tpAmb")]
        public string TipoAmbiente { get; set; }

        /// <summary>
        /// Versão do aplicativo que processou a NF-e
        /// </summary>
        [XmlElement("verAplic")]
        public string VersaoAplicativo { get; set; }

        /// <summary>
        /// Código do status da resposta
        /// </summary>
        [XmlElement("cStat")]
        public string CodigoStatus { get; set; }

        /// <summary>
        /// Descrição literal do status de resposta
        /// </summary>
        [XmlElement("xMotivo")]
        public string Resposta { get; set; }

        /// <summary>
        /// Código do Estado que efetuou o envio
        /// </summary>
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        /// <summary>
        /// Informações do recibo do lote enviado
        /// </summary>
        [XmlElement("infRec")]
        public infRec ReciboLote { get; set; }

        /// <summary>
        /// Protocolo do MDF-e enviado
        /// </summary>
        [XmlElement("protMDFe")]
        public protMDFe_Root Protocolo { get; set; }

        /// <summary>
        /// XML de retorno do método
        /// </summary>
        public string XmlRetorno { get; set; }
        #endregion
    }

    /// <summary>
    /// Informações do recibo
    /// </summary>
    public class infRec
    {
        #region Propriedades

        /// <summary>
        /// Número do recibo
        /// </summary>
        [XmlElement("nRec")]
        public string Numero { get; set; }

        /// <summary>
        /// Data e hora do recebimento
        /// </summary>
        [XmlElement("dhRecbto")]
        public string DataHoraRecebimento { get; set; }

        /// <summary>
        /// Tempo médio de resposta
        /// </summary>
        [XmlElement("tMed")]
        public string TempoMedio { get; set; }

        #endregion
}
}
