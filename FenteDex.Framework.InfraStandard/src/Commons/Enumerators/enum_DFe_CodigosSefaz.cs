namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    // Codes of the SEFAZ web services and of the NF-e/CT-e layouts (Manual de Orientação do
    // Contribuinte); the values are the codes sent and received, so they never change.

    /// <summary>Event types (tpEvento) of the NF-e.</summary>
    public enum enum_EventoNfe
    {
        CARTA_DE_CORRECAO = 110110,
        RECEPCAO_DE_EVENTO_DE_CANCELAMENTO = 110111,
        ECONF_CONF_FINANCEIRA_DECIDIBO = 110750,
        ECONF_CANC_CONF_FINANCEIRA_DECIDIBO = 110751,
        CONFIRMACAO_DA_OPERACAO = 210200,
        CIENCIA_DA_OPERACAO = 210210,
        DESCONHECIMENTO_DA_OPERACAO = 210220,
        OPERACAO_NAO_REALIZADA = 210240
    }

    /// <summary>Recipient-manifestation events, read as long.</summary>
    public enum enum_ManifestacaoDestinatario_TipoEvento : long
    {
        Cancelamento = 110111,
        Confirmacao_da_operacao = 210200,
        Ciencia_da_Operacao = 210210,
        Desconhecimento_da_Operacao = 210220,
        Operacao_nao_Realizada = 210240
    }

    /// <summary>Event types (tpEvento) of the CT-e.</summary>
    public enum enum_DFe_EventosNFev100
    {
        CARTA_CORRECAO = 110110,
        CANCELAMENTO = 110111,
        REGISTRO_MULTIMODAL = 110160,
        INFORMACOES_GTV = 110170,
        COMPROVANTE_ENTREGA = 110180,
        CANCELAMENTO_COMPROVANTE_ENTREGA = 110181,
        PRESTACAO_DESACORDO = 610110
    }

    /// <summary>Status codes (cStat) of the NF-e services, named with their code.</summary>
    public enum enum_DFe_CodigoStatus
    {
        Aceito100LoteProcessado = 100,
        NFeCancelada = 101,
        Rejeicao101Cancelamento593CCeAutorizado = NFeCancelada,
        Aceito102InutilizacaoNumeracaoHomologada = 102,
        Rejeicao110ChaveDoCertificadoTransmissorIInvalido = 110,
        Aceito128LoteProcessado = 128,
        Aceito135EventoRegistradoEVinculadoNFe = 135,
        Rejeicao218NFeJaCancelada = 218,
        Rejeicao220PrazoCancelamentoSuperior = 220,
        Rejeicao256ProtocoloJaInformado = 256,
        Rejeicao501PrazoCancelamentoSuperiorAoPrevisto = 501,
        Rejeicao563JaExisteUmaInutilizacaoParaEssaFaixaDeNumerosInformada = 563,
        Rejeicao573EventoDuplicado = 573,
        Rejeicao578DataFuturaEmissaoNFe = 578,
        Rejeicao580EventoExigeNFeAutorizada = 580,
        Rejeicao596ChaveVinculadaAOutroCPFCNPJ = 596,
        Rejeicao650EventoCienciaNFeCanceladaOuDenegada = 650
    }

    /// <summary>Status codes (cStat) of the CT-e services.</summary>
    public enum enum_CStat
    {
        Autorizado_o_uso_do_CTe = 100,
        CTe_Cancelado = 101,
        Serviço_em_Operação = 107,
        Rejeição_CTe_não_consta_na_base_de_dados_da_SEFAZ = 217
    }

    /// <summary>Situation of a received NF-e (cSitNFe).</summary>
    public enum enum_NFe_situacao : short
    {
        Autorizado = 1,
        DenegadoPeloSEFAZ = 2,
        Cancelado = 3
    }

    /// <summary>Recipient's manifestation of a received NF-e (cSitConf).</summary>
    public enum enum_T033_Destinadas_cSitConf : short
    {
        Sem_Manifestacao = 0,
        Confirmado = 1,
        Desconhecido = 2,
        Nao_Relizado = 3,
        Ciencia_da_Operacao = 4
    }

    /// <summary>idDest: where the operation goes.</summary>
    public enum enum_DestinoOperacao
    {
        OperacaoInterna = 1,
        OperacaoInterestadual = 2,
        OperacaoComExterior = 3
    }

    /// <summary>tpEmis: normal or contingency issue.</summary>
    public enum enum_TipoEmissao
    {
        Normal = 1,
        ScanNormal_SCAN = 3,
        OffLine_Nfce = 9
    }

    /// <summary>tpNF.</summary>
    public enum enum_FaturamentoTipoNf
    {
        Entrada = 0,
        Saida = 1
    }

    /// <summary>tpImp: DANFE layout.</summary>
    public enum enum_TipoImpressao
    {
        SemDanfe = 0,
        Retrato = 1,
        Paisagem = 2,
        Simplificado = 3,
        Danfe80_Inf_Adicionais = 4,
        MensagemEletronica = 5
    }

    /// <summary>procEmi.</summary>
    public enum enum_TipoEmissaoProcesso
    {
        EmissaoComAppContribuinte = 0
    }

    /// <summary>indPres.</summary>
    public enum enum_IndPres
    {
        NaoSeAplica = 0,
        OperacaoPresencial = 1
    }

    /// <summary>indFinal: sale to the final consumer.</summary>
    public enum enum_ClienteCNPJ_CPJ
    {
        NAO = 0,
        SIM = 1
    }

    /// <summary>Yes/no of the NFS-e layouts (1 = yes, 2 = no).</summary>
    public enum enum_SimNao
    {
        Sim = 1,
        Nao = 2
    }
}
