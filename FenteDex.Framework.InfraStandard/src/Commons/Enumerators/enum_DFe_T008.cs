/*
 * Operation kinds mixing implicit and explicit numbers: an unmarked member takes the previous
 * value plus one, starting at Autorizacao 0.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_T008
    {
        Autorizacao,
        Cancelamento,
        ReenvioEmail,
        Reimpressao,
        Inutilizacao,
        ImportacaoXml,
        VisualizacaoPdf,
        /// <summary>
        /// This is set to 96, so CartaCorrecao's 7 restarts the count. ManifestacaoDestinatario
        /// through EncaminhamentoPorEmail take 8 to 10, and AutorizacaoPOS 11 runs on to
        /// Evento_IncluirFormaPgto 16.
        /// </summary>
        VisualizacaoPdfDFeEntrada = 96,
        CartaCorrecao = 7,
        ManifestacaoDestinatario,
        AtualizaStatusDFe,
        EncaminhamentoPorEmail,
        ImpressaoPrintClient = 99,
        EnvioEmailPrintClient = 98,
        ImpressaoPOS = 97,
        AutorizacaoPOS = 11,
        AtualizaProtocoloDFe,
        ImportacaoXmlPeloAssistente,
        ManifestacaoDestinatarioAuto,
        Evento_Encerramento,
        Evento_IncluirFormaPgto
    }
}
