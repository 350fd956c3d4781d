namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Values are explicit, so declaration order carries no meaning: VisualizacaoPdfDFeEntrada is
    /// 96 though listed after 99. Numbers 17 to 95 are unassigned.
    /// </summary>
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
        VisualizacaoPdfDFeEntrada = 96,
    }
}
