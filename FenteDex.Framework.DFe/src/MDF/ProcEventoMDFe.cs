using System;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Wraps the sent event together with the authority's reply. Both child elements inherit the
    /// MDF-e namespace from XmlRoot.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "procEventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class procEventoMDFe
    {
        #region Propriedades

        /// <summary>
        /// Informações do Evento
        /// </summary>
        [XmlElement("eventoMDFe")]
        public eventoMDFe Evento { get; set; }

        /// <summary>
        /// Retono do Evento
        /// </summary>
        [XmlElement("retEventoMDFe")]
        public retEventoMDFe RetornoEvento { get; set; }
        #endregion
    }

    /// <summary>
    /// Grupo de informações do registro de passagem de RETORNO do Evento
    /// </summary>
    [XmlRoot(ElementName = "retEventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class retEventoMDFe
    {
        #region Propriedades

        /// <summary>
        /// Versão XML do Evento retornado
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }

        /// <summary>
        /// Informações do Retono do Evento
        /// </summary>
        [XmlElement("infEvento")]
        public infEvento infEvento { get; set; }

        /// <summary>
        /// XML de Retorno
        /// </summary>
        public string XmlRetorno { get; set; }
        #endregion
    }

    /// <summary>
    /// Informações do Retono do Evento
    /// </summary>
    public class infEvento
    {
        #region Propriedades

        /// <summary>
        /// Id do Evento registrado
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>
        /// Tipo de Ambiente:
        /// 1 - Produção 
        /// 2 - Homologação
        /// </summary>
        [XmlElement]
        public string tpAmb { get; set; }

        /// <summary>
        /// Versão da aplicação que processou o Evento
        /// </summary>
        [XmlElement]
        public string verAplic { get; set; }

        /// <summary>
        /// Código do Orgão que registrou o evento
        /// </summary>
        [XmlElement]
        public string cOrgao { get; set; }

        /// <summary>
        /// Status da solicitação
        /// </summary>
        [XmlElement]
        public string cStat { get; set; }

        /// <summary>
        /// Descrição do motivo
        /// </summary>
        [XmlElement]
        public string xMotivo { get; set; }

        /// <summary>
        /// Chave da MDF-e na qual o evento foi registrado
        /// </summary>
        [XmlElement]
        public string chMDFe { get; set; }

        /// <summary>
        /// Código do tipo do evento registrado
        /// </summary>
        [XmlElement]
        public string tpEvento { get; set; }

        /// <summary>
        /// Descrição do tipo do evento registrado
        /// </summary>
        [XmlElement]
        public string xEvento { get; set; }

        /// <summary>
        /// Numero sequencial do evento registrado
        /// </summary>
        [XmlElement]
        public string nSeqEvento { get; set; }

        /// <summary>
        /// Data e Hora de registro do evento
        /// </summary>
        [XmlElement]
        public string dhRegEvento { get; set; }

        /// <summary>
        /// Número do Protocolo assinado na autorização/registro do evento
        /// </summary>
        [XmlElement]
        public string nProt { get; set; }
        #endregion
    }
}
