namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Each value equals the numeric status code it names, so casting a received code gives the
    /// matching member, for example 100 gives Autorizado. A code with no member still casts without
    /// error but matches no name. The numbers are fixed by the service and must not be renumbered.
    /// 200 (InicioRejeicoes) sits between the 1xx codes and the higher rejection codes. Members are
    /// not all in numeric order (578 comes before 573), which has no effect since every value is
    /// explicit.
    /// </summary>
    public enum enum_DFe_Status
    {
        /// <summary>
        /// 100
        /// </summary>
        Autorizado = 100,

        /// <summary>
        /// 101
        /// </summary>
        Cancelado = 101,

        /// <summary>
        /// 102
        /// </summary>
        Inutilizacao = 102,

        /// <summary>
        /// 103
        /// </summary>
        LoteRecebido = 103,

        /// <summary>
        /// 104
        /// </summary>
        LoteProcessado = 104,

        /// <summary>
        /// 105
        /// </summary>
        LoteEmProcessamento = 105,

        /// <summary>
        /// 106
        /// </summary>
        LoteNaoLocalizado = 106,

        /// <summary>
        /// 107
        /// </summary>
        ServicoSvcEmOperacao = 107,

        /// <summary>
        /// 108
        /// </summary>
        ServicoParalizadoMomentaneos = 108,

        /// <summary>
        /// 109
        /// </summary>
        ServicoParalizadoSemPrevisao = 109,

        /// <summary>
        /// 110
        /// </summary>
        UsoDenegado = 110,

        /// <summary>
        /// 111
        /// </summary>
        ConsultaCadastroComUmaOcorrencia = 111,

        /// <summary>
        /// 112
        /// </summary>
        ConsultaCadastroComMaisOcorrencia = 112,

        /// <summary>
        /// 113
        /// </summary>
        SvcProcessoDesativacao = 113,

        /// <summary>
        /// 114
        /// </summary>
        SvcDesabilitadaSefaz = 114,

        /// <summary>
        /// 128
        /// </summary>
        LoteEventoProcessado = 128,

        /// <summary>
        /// 132
        /// </summary>
        EncerramentoMDfeHomologado = 132,

        /// <summary>
        /// 135
        /// </summary>
        EventoRegistradoVinculado = 135,

        /// <summary>
        /// 136
        /// </summary>
        EventoRegistradoNaoVinculado = 136,


        /// <summary>
        /// 137
        /// </summary>
        DownloadSemDocumentos = 137,


        /// <summary>
        /// 138
        /// </summary>
        DownloadEncontrado = 138,

        /// <summary>
        /// 142
        /// </summary>
        AmbienteContingenciaEPEC = 142,


        /// <summary>
        /// 200
        /// </summary>
        InicioRejeicoes = 200,

        /// <summary>
        /// 204
        /// </summary>
        DuplicidadeDFe = 204,

        /// <summary>
        /// 205
        /// </summary>
        DFeDenegadaSefaz = 205,

        /// <summary>
        /// 217
        /// </summary>
        DFeNaoConstaNaSefaz = 217,

        /// <summary>
        /// 218
        /// </summary>
        DFeJaCanceladaSefaz = 218,

        /// <summary>
        /// 220
        /// </summary>
        DFeAutorizada60dias = 220,

        /// <summary>
        /// 256
        /// </summary>
        InutilizacaoFaixaUtilizada = 256,

        /// <summary>
        /// 301
        /// </summary>
        IrregularidadeFiscalEmitente = 301,

        /// <summary>
        /// 302
        /// </summary>
        IrregularidadeFiscalDestinatario = 302,

        /// <summary>
        /// 303
        /// </summary>
        DestinatarioNaoHabilitadoOperarUF = 303,

        /// <summary>
        /// 501
        /// </summary>
        DFeAutorizado30dias720horas = 501,

        /// <summary>
        /// 526
        /// </summary>
        ChaveAcessoMesAnoAtrasoSuperior6Meses = 526,

        /// <summary>
        /// 539
        /// </summary>
        DuplicidadeNFeComDiffChaveAcesso = 539,

        /// <summary>
        /// 561
        /// </summary>
        ChaveAcessoMesInformadoDifere = 561,

        /// <summary>
        /// 562
        /// </summary>
        ChaveAcessoCodigoNumericoDifere = 562,

        /// <summary>
        /// 563
        /// </summary>
        InutilizacaoJaExistePedidoMesmaFaixa = 563,

        /// <summary>
        /// 578
        /// </summary>
        DataEventoNaoMaiorDataProcessamento = 578,

        /// <summary>
        /// 573
        /// </summary>
        EventoDuplicidade = 573,

        /// <summary>
        /// 580
        /// </summary>
        EventoExigeDFeAutorizada = 580,

        /// <summary>
        /// 596
        /// </summary>
        EventoExpirado10dias = 596,

        /// <summary>
        /// 613
        /// </summary>
        ChaveAcessoDifereEmBd = 613,

        /// <summary>
        /// 631
        /// </summary>
        EventoDuplicado = 631,

        /// <summary>
        /// 650
        /// </summary>
        CanceladaOuDenegada = 650,

        /// <summary>
        /// 656
        /// </summary>
        ConsumoIndevido = 656,

        /// <summary>
        /// 703
        /// </summary>
        DataHoraEmissaoPosteriorRecebimento = 703,

        /// <summary>
        /// 704
        /// </summary>
        DataHoraEmissaoAtrasada = 704,

        /// <summary>
        /// 711
        /// </summary>
        DFeContingenciaOffline = 711,

        /// <summary>
        /// 999
        /// </summary>
        ErroNaoCatalogado = 999
    }
}
