/*
 * Shared enums for fiscal documents, settings and device status. Many members carry metadata
 * attributes: DocumentDf pairs a display name with a model code, Description holds a text or code
 * that can differ from the member name, and XmlEnum fixes the text XmlSerializer writes for event
 * types. Values left implicit start at zero.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Stored as a byte; only 1 and 2 are named, so the default 0 matches no member.
    /// </summary>
    public enum TipoAmbiente : byte
    {
        Producao = 1,
        Homologacao = 2,
    }
    public enum Documento
    {
        [DocumentDf(Display = "NFe", Modelo = "55")]
        [Description("NFe")]
        NFe,
        [DocumentDf(Display = "NFCe", Modelo = "65")]
        [Description("NFCe")]
        NFCe,
        [DocumentDf(Display = "NFSe", Modelo = "")]
        [Description("NFSe")]
        NFSe,
        /// <summary>
        /// The Sat member is described and displayed as CFe with model 59, so its name differs from
        /// both texts.
        /// </summary>
        [DocumentDf(Display = "CFe", Modelo = "59")]
        [Description("CFe")]
        Sat,
        [DocumentDf(Display = "CTe", Modelo = "57")]
        [Description("CTe")]
        CTe,
        [DocumentDf(Display = "CTeOS", Modelo = "67")]
        [Description("CTeOS")]
        CTeOs,
        [DocumentDf(Display = "MDFe", Modelo = "58")]
        [Description("MDFe")]
        MDFe,
    }

    public enum RegTrib
    {
        /// <summary>
        /// Description carries the numeric code as text, matching the member value.
        /// </summary>
        [Description("0")]
        Normal=0,
        [Description("1")]
        SimplesNacional = 1
    }
    public enum RegTribIssqn
    {
        [Description("0")]
        Nenhum = 0,
        [Description("1")]
        MicroempresaMunicipal = 1,
        [Description("2")]
        Estimativa = 2,
        [Description("3")]
        SociedadeProfissionais = 3,
        [Description("4")]
        Cooperativa = 4,
        [Description("5")]
        MEI = 5,
        [Description("6")]
        MEEPP = 6
    }
    public enum RatIssqn
    {
        /// <summary>
        /// Here the text and the number disagree: Sim has value 0 but description S, so code
        /// reading the numeric value and code reading the description get different
        /// representations.
        /// </summary>
        [Description("S")]
        Sim = 0,
        [Description("N")]
        Nao = 1
    }
    public enum TipoProxy
    {
        [Description("0")]
        None = 0,
        [Description("1")]
        ProxyConfiguracao = 1,
        [Description("2")]
        ProxyTransparente = 2
    }

    public enum EstadoOperacao
    {
        [Description("DESBLOQUEADO")]
        Desbloqueado,
        [Description("BLOQUEIO SEFAZ")]
        BloqueioSEFAZ,
        [Description("BLOQUEIO CONTRIBUINTE")]
        BloqueioContribuinte,
        [Description("BLOQUEIO AUTONOMO")]
        BloqueioAutonomo,
        [Description("BLOQUEIO DESATIVAÇÃO")]
        BloqueioDesativacao
    }

    public enum SegSemFio
    {
        [Description("")]
        None = 0,
        [Description("WEP")]
        Wep = 1,
        [Description("WPA-PERSONAL")]
        WpaPersonal = 2,
        [Description("WPA-ENTERPRISE")]
        WpaEnterprise = 3
    }
    public enum TipoInterface
    {
        /// <summary>
        /// Lan is described as ETHE, not by its name.
        /// </summary>
        [Description("ETHE")]
        Lan = 0,
        [Description("WIFI")]
        Wifi = 1
    }
    public enum StatusLan
    {
        [Description("CONECTADO")]
        Conectado = 0,
        [Description("NÃO CONECTADO")]
        NaoConectado = 1
    }
    public enum TipoLan
    {
        [Description("DHCP")]
        DHCP = 0,
        [Description("PPPoE")]
        PPPoE = 1,
        [Description("IPFIX")]
        IPFIX = 2
    }
    /// <summary>
    /// No descriptions, so only names and values 0 to 2 are available.
    /// </summary>
    public enum NivelBateria
    {
        Alto = 0,
        Medio = 1,
        Baixo = 2
    }

    public enum StatusXML
    {
        /// <summary>
        /// This is the parameter type of IDocAux.Xml.
        /// </summary>
        Autorizacao = 0,
        Cancelamento = 1,
        Evento = 2
    }

    public enum EventosDocFiscal
    {
        /// <summary>
        /// Each XmlEnum string repeats the member's number, so serialized XML carries the event
        /// code rather than names like CartaCorrecao.
        /// </summary>
        [XmlEnum("110110")]
        CartaCorrecao = 110110,
        [XmlEnum("110111")]
        Cancelamento = 110111,
        [XmlEnum("110112")]
        Encerramento = 110112,
        [XmlEnum("110116")]
        IncluiFormaPgto = 110116,
        [XmlEnum("110140")]
        EPEC = 110140,
        [XmlEnum("210200")]
        ManifestacaoDest_ConfirmacaoOperacao = 210200,
        [XmlEnum("210220")]
        ManifestacaoDest_DesconhecimentoOperacao = 210220,
        [XmlEnum("210240")]
        ManifestacaoDest_OperacaoNaoRealizada = 210240,
        /// <summary>
        /// Members are not in numeric order: CienciaOperacao (210210) follows 210240, and
        /// RegistroMultimodal comes after 610110.
        /// </summary>
        [XmlEnum("210210")]
        ManifestacaoDest_CienciaOperacao = 210210,
        [XmlEnum("610110")]
        ServicoEmDesacordo = 610110,
        [XmlEnum("110160")]
        RegistroMultimodal = 110160,
        [XmlEnum("110170")]
        InformacoesGTV = 110170,
        [XmlEnum("110180")]
        ComprovanteEntrega = 110180,
        [XmlEnum("110181")]
        CancelamentoComprovante = 110181,
    }

}
