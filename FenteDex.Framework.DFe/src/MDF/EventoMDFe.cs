using System.Xml;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Informações do Evento
    /// </summary>
    [XmlRoot(ElementName = "eventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class eventoMDFe
    {
        #region Propriedades

        /// <summary>
        /// Versão do leiaute
        /// </summary>
        [XmlAttribute("versao")]
        public string Versao { get; set; }

        /// <summary>
        /// Informações do Evento
        /// </summary>
        [XmlElement("infEvento")]
        public registroEvento infEvento { get; set; }

        /// <summary>
        /// Assinatura do evento
        /// </summary>
        [XmlAnyElement("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public XmlElement Signature { get; set; }
        #endregion
    }

    /// <summary>
    /// Informações do evento
    /// </summary>
    public class registroEvento
    {
        #region Propriedades

        /// <summary>
        /// Identificador do Evento
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>
        /// Código do órgão de recepção do Evento.
        /// </summary>
        [XmlElement("cOrgao")]
        public string Orgao { get; set; }

        /// <summary>
        /// Identificação do Ambiente:
        /// 
        /// Em conformidade com a Tabela 1 -  Anexo III - Tabelas do Projeto MDF-e - versão 1.0
        /// </summary>
        [XmlElement("tpAmb")]
        public string Ambiente { get; set; }

        /// <summary>
        /// CNPJ do autor do Evento
        /// </summary>
        [XmlElement("CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// CPF do autor do Evento
        /// </summary>
        [XmlElement("CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// Chave de Acesso do MDF-e 
        /// </summary>
        [XmlElement("chMDFe")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// Data e Hora do Evento
        /// </summary>
        [XmlElement("dhEvento")]
        public string DataHora_Evento { get; set; }

        /// <summary>
        /// Tipo do Evento:
        /// Em conformidade com a Tabela 2 - Anexo III - Tabelas do Projeto MDF-e – versão 1.0
        /// </summary>
        [XmlElement("tpEvento")]
        public string Tipo_Evento { get; set; }

        /// <summary>
        /// Sequencial do evento para o mesmo tipo de evento
        /// </summary>
        [XmlElement("nSeqEvento")]
        public string Sequencial { get; set; }

        /// <summary>
        /// Informações de configuração do Evento
        /// </summary>
        [XmlElement("detEvento")]
        public eventoNota detEvento { get; set; }
        #endregion
    }

    /// <summary>
    /// detEvento holds either the closing group or the cancellation group. Set only the one that
    /// matches tpEvento; both are written if both are set.
    /// </summary>
    public class eventoNota
    {
        #region Propriedades

        /// <summary>
        /// Versão do evento
        /// </summary>
        [XmlAttribute("versaoEvento")]
        public string Versao { get; set; }

        /// <summary>
        /// Encerramento do MDF-e
        /// </summary>
        [XmlElement("evEncMDFe")]
        public eventoNota_Encerramento EncerramentoEvento { get; set; }

        /// <summary>
        /// Cancelamento do MDF-e
        /// </summary>
        [XmlElement("evCancMDFe")]
        public eventoNota_Cancelamento CancelamentoEvento { get; set; }
        #endregion
    }

    /// <summary>
    /// Detalhamento do Evento de cancelamento do MDF-e
    /// </summary>
    public class eventoNota_Cancelamento
    {
        #region Propriedades

        /// <summary>
        /// Descrição do Evento de Cancelamento - Preencher com "Cancelamento"
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }
        
        /// <summary>
        /// Protocolo de autorização de uso do MDF-e
        /// </summary>
        [XmlElement("nProt")]
        public string Protocolo { get; set; }

        /// <summary>
        /// Justificativa de cancelamento do MDF-e
        /// </summary>
        [XmlElement("xJust")]
        public string Justificiativa { get; set; }

        #endregion
    }

    /// <summary>
    /// Detalhamento do Evento de encerramento do MDF-e
    /// </summary>
    public class eventoNota_Encerramento
    {
        #region Propriedades

        /// <summary>
        /// Descrição do Evento de encerramento - Preencher com "Encerramento"
        /// </summary>
        [XmlElement("descEvento")]
        public string Descricao { get; set; }
        
        /// <summary>
        /// Protocolo de autorização de uso do MDF-e 
        /// </summary>
        [XmlElement("nProt")]
        public string Protocolo { get; set; }

        /// <summary>
        /// Data de encerramento do envio do MDF-e 
        /// </summary>
        [XmlElement("dtEnc")]
        public string DataEncerramento { get; set; }

        /// <summary>
        /// Codigo do Estado que está sendo feito o encerramento
        /// </summary>
        [XmlElement("cUF")]
        public string CodigoUF { get; set; }

        /// <summary>
        /// Código do Município que está sendo feito o encerramento
        /// </summary>
        [XmlElement("cMun")]
        public string CodigoMunicipio { get; set; }

        #endregion
    }
}
