using System.Xml.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Info. tipo evento, constantes e códigos XML Schema dos eventos integrado com a DS Portal
    /// </summary>
    public enum enum_DFe_EventosDocFiscal
    {
        /// <summary>
        /// Carta de Correcao (v1.0.0) 
        /// </summary>
        [XmlEnum("110110")]
        CartaCorrecao = 110110,

        /// <summary>
        /// Cancelamento (v1.0.0) 
        /// </summary>
        [XmlEnum("110111")]
        Cancelamento = 110111,

        /// <summary>
        /// Encerramento (v1.0.0) 
        /// </summary>
        [XmlEnum("110112")]
        Encerramento = 110112,

        /// <summary>
        /// Inclusão de Forma de Pagamento (v1.0.0) 
        /// </summary>
        [XmlEnum("110116")]
        IncluiFormaPgto = 110116,

        /// <summary>
        /// Each XmlEnum string matches the member's numeric value, so XML carries the event code as
        /// text. Renaming a member is harmless, but changing the string or the number changes what
        /// is read and written.
        /// </summary>
        [XmlEnum("110140")]
        EPEC = 110140,

        /// <summary>
        /// Multimodal (v1.0.0) 
        /// </summary>
        [XmlEnum("110160")]
        RegistroMultimodal = 110160,

        [XmlEnum("110170")]
        InformacoesGTV = 110170,

        [XmlEnum("110180")]
        ComprovanteEntrega = 110180,

        [XmlEnum("110181")]
        CancelamentoComprovante = 110181,

        [XmlEnum("110750")]
        ConferenciaFinanceira = 110750,

        [XmlEnum("110751")]
        CancelamentoConferenciaFinanceira = 110751,

        /// <summary>
        /// These 2102xx members are not in numeric order. That has no effect, because every member
        /// sets its value explicitly.
        /// </summary>
        [XmlEnum("210200")]
        ManifestacaoDest_ConfirmacaoOperacao = 210200,

        [XmlEnum("210220")]
        ManifestacaoDest_DesconhecimentoOperacao = 210220,

        [XmlEnum("210240")]
        ManifestacaoDest_OperacaoNaoRealizada = 210240,

        [XmlEnum("210210")]
        ManifestacaoDest_CienciaOperacao = 210210,

        [XmlEnum("610110")]
        ServicoEmDesacordo = 610110,
    }
}
