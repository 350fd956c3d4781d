/*
 * Lists operation kinds as integer codes. Every member has an explicit value, so moving lines
 * changes nothing, but renumbering one changes which name a stored integer maps to.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_T008
    {
        Autorizacao = 0,
        Cancelamento = 1,
        ReenvioEmail = 2,
        Reimpressao = 3,
        Inutilizacao = 4,
        ImportacaoXml = 5,
        VisualizacaoPdf = 6,
        CartaCorrecao = 7,
        ManifestacaoDestinatario = 8,
        ConciliacaoFinanceira = 9,
        EncaminhamentoPorEmail = 10,
        AutorizacaoPOS = 11,
        CancelamentoConciliacaoFinanceira = 12,
        ImportacaoXmlPeloAssistente = 13,
        ManifestacaoDestinatarioAuto = 14,
        Evento_Encerramento = 15,
        Evento_IncluirFormaPgto = 16,
        ImpressaoPOS = 97,
        EnvioEmailPrintClient = 98,
        ImpressaoPrintClient = 99,
        /// <summary>
        /// This member is 96 even though it is written after 99. Its explicit value, not its place
        /// in the list, decides the code.
        /// </summary>
        VisualizacaoPdfDFeEntrada = 96,

        // Names used by the callers, as new values after the existing ones.
        Contingencia_Envio_Pendentes = 100,
        Emitir_Via_CeE = 101,
        NFe_Nfce_Status = 102,
        NFe_Nfce_Consultar_Status_Manually = 103,
        NFe_Nfce_Consultar_Recibo_Manually = 104,
        NFse_EnviarRPS = 105,
        NFSe_Cancelar_Nota = 106,
        NFE_Nfce_Download = 107,
        NFE_Nfce_Recebimento = 108,
        ImprimirDanfe_Input = 109,
        /// <summary>
        /// This is 111. No member uses 110, so casting 110 gives an unnamed value and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        ConsultaProtocolo = 111,
        EmitirCopiaDANFE = 112,
        ConsultaSolicitacoes = 113,
        ImppressaoTesteEsc = 114,
        ImprimirCfeTest = 115,
        SituacaoNaSefaz = 116,
        NFE_Nfce_Consultar_Recebidos = 117,
    }
}
