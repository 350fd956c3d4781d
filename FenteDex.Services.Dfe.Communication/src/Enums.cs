namespace FenteDex.Services.Dfe.Communication
{
    // Enumerations of the DFe service. Where a value is a code of the SEFAZ layouts (finNFe, tPag,
    // indPag, tpIntegra, tpAmb, tpEvento, modal, cStat) it is that code; request types take the
    // numbers of enum_BeltaDex_T008 where both name the same request.

    public static class Enums
    {
        public enum TipoDePassagem { Carregamento = 0, Percurso = 1, Descarga = 2 }
        public enum TipoReg { INFTERM_CARREGAMENTO = 1, INFTERM_DESCARREGAMENTO = 2, INF_UNID_CARGA_VAZIA = 3, INF_UNID_TRANSP_VAZIA = 4, INF_EMBC_COMB_VAZIO = 5 }
        public enum TipoVeiculo { Tipo_Trator = 0, Reboque = 1 }
        public enum TipoUnidade { Transporte, Carga }
    }

    public enum FinalidadeNFE { Normal = 1, Complementar = 2, Ajuste = 3, Devolucao = 4 }

    public enum FormasPagamento
    {
        Dinheiro = 1, Cheque = 2, CartaoCredito = 3, CartaoDebito = 4, CreditoLoja = 5,
        ValeAlimentacao = 10, ValeRefeicao = 11, ValePresente = 12, ValeCombustivel = 13, PIX = 17, Outros = 99
    }

    public enum TipoPagamento { Credito = 3, Debito = 4, PagamentoInstantaneo = 17, CarteiraDigital = 18 }

    public enum IndicadorPagamento { Vista = 0, Prazo = 1 }

    public enum IndicaorPagamento { PagamentoAvista = IndicadorPagamento.Vista, PagamentoAPrazo = IndicadorPagamento.Prazo }

    public enum IntegracaoPagamento { IntegradaAoPOS = 1, IntegradoComAutomacaoDoFornecedor = 1, IntegradoComAutomacaoDoPDVLocal = 2 }

    public enum Nfe_Eventos { Cancelar = 1 }

    public enum Nfe_Status_SolicitacaoRetorno
    {
        Autorizar = 0, Cancelar = 1, EMail_Reenviar = 2, Imprimir_Danfe = 3, EMail_Enviar = 10,
        EMail_Alterar = 98, Impressao_Generica = 99, EPEC = 21, Imprimir_Contingencia = 97,
        Pedido_Status_Sefaz = 102, Check_Fila = 113
    }

    public enum Nfe_Tentativas_Retorno { Sem_Tentativa = 0 }

    public enum SolicitacoesTipo { ImportaNFeEntrada = 5 }

    public enum TipoPassagemEnum { Passagem = 1 }

    public enum enmCTeFinalidade { AlteracaoPrecoPosterior = 1, TomaForaPrazo = 2 }

    public enum enmCTeModal { Rodoviario = 1, Aereo = 2, Aquaviario = 3, Ferroviario = 4, Dutoviario = 5, Multimodal = 6 }

    public enum enmDFeAmbientes { Producao = 1, Homologacao = 2 }

    public enum enmTipoEvento
    {
        CartaCorrecao = 110110, Cancelamento = 110111, EventoCTe_EntregaDoDocumento = 110180,
        EventoCTe_CancelamentoDaEntregaDoDocumento = 110181, EventoCTe_PrestacaoDeServicoEmDesacordo = 610110
    }

    public enum enmTipoIdTomador { SubstituidoPorOutroCTeDataTipoEmissao = 1, SubstituidoPorOutroCTeSemDataTipoEmissao = 2 }

    public enum enmTomadorServico { Remetente = 0, Expedidor = 1, Recebedor = 2, Destinatario = 3, Outros = 4 }

    public enum enumNfe_CStat { nfe_AUT = 100 }

    public enum enum_BeltaDex_T039_EscPos_Tipo { NFE = 1 }

    public enum enum_DFe_Origem { Checagem = 113 }

    /// <summary>Request types (T008_Tipo) of the DF-e events; those of enum_BeltaDex_T008 keep its numbers.</summary>
    public enum enum_DFe_TipoDFe
    {
        CCe = 7, Manifestacao_Conf_Operacao = 8, Manifestacao_Ciencia = 14,
        NFe = 40, NFCe = 41, NF_CONJUGADO_COM_EMIT = 42, Manifestacao_Desconhecimento = 43, Manifestacao_Operacao_Nao_Realizada = 44
    }
}

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>Fiscal document model, written in the legacy form ("NFe", "NFCe").</summary>
    public enum enum_nf_modelo { nfe, nfce }

    public static class enum_nf_modeloExtensions
    {
        public static string ToLegacy(this enum_nf_modelo modelo) => modelo == enum_nf_modelo.nfce ? "NFCe" : "NFe";
    }
}

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>cStat of the SEFAZ replies.</summary>
    public enum SefazResponse { NFe_Autorizada = 100, ServicoEmOperacao = 107 }

    /// <summary>Element names of the NFC-e processed document (nameof only).</summary>
    public class NFCe_Root
    {
        public FenteDex.Framework.DFe.NF.protNFe_Root protNFe { get; set; }
        public FenteDex.Framework.DFe.NF.retEventoNFe retEvento { get; set; }
    }
}
