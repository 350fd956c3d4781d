/*
 * Holds two integer-backed enums for TEF operations. One gives names to result codes from calls
 * into the SDK. The other assigns numeric codes to TEF functions such as sales, cancellations,
 * queries, reprints and top-ups. Neither enum has any behaviour of its own, so the explicit
 * numbers carry the meaning, and renumbering a member changes which integer it stands for.
 */
namespace FenteDex.Framework.DigitalWallet.Tef.Utils
{
    /// <summary>
    /// Erros interno na chamada no SDK.
    /// </summary>
    public enum enum_DW_SExpress_MessageTef
    {
        #region Erros Internos SDK
        /// <summary>
        /// Members below zero run from ErroInterno at -100 up to ModuloNaoInicializado at -1 with
        /// wide gaps, such as -99 to -51. Casting an unlisted integer still gives an unnamed value,
        /// which Enum.IsDefined rejects.
        /// </summary>
        ErroInterno = -100,
        TransacaoNaoSegura = -50,
        FalhaPinPad = -43,
        TransacaoNegada = -40,
        OperacaoCanceladaUsuario = -6,
        SemComunicacao = -5,
        FaltaDeMemoria = -4,
        FornecidoCodigoInvalido = -3,
        OperacaoCanceladaOperador = -2,
        ModuloNaoInicializado = -1,
        /// <summary>
        /// Sucesso at 0 is the only member named as a success; every other member, negative or
        /// positive, names a failure.
        /// </summary>
        Sucesso = 0,
        /// <summary>
        /// Codes 1 to 13 name setup problems such as an invalid IP address, store or terminal code,
        /// DLL path or secure mode; 4 and 5 have no member.
        /// </summary>
        EnderecoIpInvalido = 1,
        CodigoLojaInvalido = 2,
        CodigoTerminalInvalido = 3,
        ErroNaInicializacaoTcpIp = 6,
        /// <summary>
        /// FaltaMemoria (7) and FaltaDeMemoria (-4) both name a lack of memory but are distinct
        /// values, so a check for one does not match the other.
        /// </summary>
        FaltaMemoria = 7,
        NaoEncontrouClisitef = 8,
        ConfiguracaoDeServidoresExcedida = 9,
        ErroAcessoPastaClisitef = 10,
        DadosInvalidosPelaAutomacao = 11,
        ModoSeguroInvalido = 12,
        CaminhoDllInvalido = 13,
        /// <summary>
        /// At 50001 this code lies far outside the other ranges, so a test on the sign or on a
        /// small range alone will not classify it.
        /// </summary>
        PinpadNaoEncontrado = 50001,

        #endregion
    }
    /// <summary>
    /// Codes are sparse and grouped by number: 110 to 114 for management and reprint menus, 200 to
    /// 213 for cancellations, and 300 to 325 for top-ups and banking services.
    /// </summary>
    public enum enum_DW_SExpress_TefFuncoes
    {
        PagamentoGenerico = 0,
        Cheque = 1,
        Debito = 2,
        Credito = 3,
        Fininvest = 4,
        CartaoBeneficio = 5,
        CreditoCentralizado = 6,
        CartaoCombustivel = 7,
        ParceleMaisRedecard = 8,
        BeneficioRefeicaoWappa = 10,
        BeneficioAlimentacaoWappa = 11,
        CartaoInfocard = 12,
        PayPass = 13,
        /// <summary>
        /// Some names contain accented letters, here and in Depósito_Identificado, Carga_forçada,
        /// informações and Carnê. Enum.Parse, ToString and any text matching must use that exact
        /// spelling, and renaming a member breaks such lookups.
        /// </summary>
        VendaCartãoGift = 15,
        DebitoPagamentoCarne = 16,
        CreditoPagamentoCarne = 17,
        VendaCartaoQualidade = 28,
        Telemarketing = 100,
        CancelamentoVendaCartaoQualidade = 101,
        Menu_Gerenciais = 110,
        Teste_Comunicacao = 111,
        Menu_Reimpressao = 112,
        Reimpressao_comprovante_especifico = 113,
        Reimpressao_ultimo_comprovante = 114,
        PreAutorizacao = 115,
        Captura_de_PreAutorizacao = 116,
        Ajuste_de_PreAutorizacao = 117,
        Consulta_de_PreAutorizacao = 118,
        /// <summary>
        /// Several sales sit directly below their cancellation: CarteiraDigital 122 and 123,
        /// Venda_Produto 350 and 351, Saque_GetNet 663 and 664, Venda_Oi_Paggo 700 and 701.
        /// </summary>
        CarteiraDigital = 122,
        Cancelamento_de_venda_com_CarteiraDigital = 123,
        Consulta_de_transacoes_pendentes_no_terminal = 130,
        Consulta_de_transacoes_pendentes_em_um_documento_fiscal_especifico = 131,
        Consulta_Bonus = 150,
        Consulta_Saldo_Cartao_Presente = 151,
        Consulta_Saldo_Cartao_Gift = 152,
        Consultas_Cartao_EMS = 160,
        Vendas_Cartao_EMS = 161,
        Cancelamento_Normal = 200,
        Cancelamento_Telemarketing = 201,
        Cancelamento_PreAutorizacao = 202,
        Cancelamento_da_Captura_da_PreAutorizacao = 203,
        Cancelamento_de_venda_com_cartao_de_Credito = 210,
        Cancelamento_de_venda_com_cartao_de_Debito = 211,
        Cancelamento_de_venda_com_cartao_Combustivel = 212,
        Cancelamento_de_Venda_com_Cartao_Gift = 213,
        Cancelamento_de_Consulta_Bonus = 250,
        Cancelamento_Recarga_Cartao_Presente = 251,
        Cancelamento_Acumulo_de_Pontos_Cartao_Bonus = 253,
        Resgate_de_Pontos_Cartao_Bonus = 254,
        Cancelamento_de_Resgate_de_Pontos_Cartao_Bonus = 255,
        Acumulo_de_Pontos_Cartao_Bonus = 256,
        Cancelamento_Recarga_Cartao_Gift = 257,
        Recarga_Cartao_Gift = 264,
        Averbacao_Pagamento_Vinculado_Cartao_Gift = 265,
        Consulta_Cartao_Gift = 266,
        Averbacao_Cartao_Gift_Sem_Pagamento = 267,
        Averbacao_Cartao_Gift_Com_Pagamento = 268,
        Averbacao_Desvinculada_Cartao_Gift = 269,
        RecargaCelular = 300,
        Corresponde_Bancario = 310,
        Pagamento_de_Contas_com_Saque = 311,
        Consulta_para_Pagamento_Desvinculado = 312,
        Pagamento_Desvinculado = 313,
        Recarga_Pre_Pago_Corban_SE_com_Saque = 314,
        Saque_para_Pagamento = 315,
        Cancelamento_do_pagamento_desvinculado = 316,
        Consulta_Limites_do_Correspondente_Bancario = 317,
        Recarga_Pre_Pago_Bradesco = 318,
        Recarga_Pre_Pago_Bradesco_desvinculada_do_pagamento = 319,
        Recarga_Pre_Pago_Corban_SE = 320,
        Recarga_Pre_Pago_Corban_SE_desvinculada_do_pagamento = 321,
        Depósito_Identificado = 322,
        Transferencia_entre_Contas = 323,
        Pague_Facil = 324,
        Revalidacao_de_Senha_INSS = 325,
        Venda_Produto = 350,
        Cancelamento_de_Venda_Produto = 351,
        Vale_Gas = 400,
        Validacao_Vale_Gas = 401,
        Troco_Surpresa = 410,
        Adesao_de_Seguro = 422,
        Le_Cartao_Seguro = 430,
        Le_Trilha_Chip = 431,
        Consulta_Detalhada_ACSP = 500,
        Consulta_Detalhada_Serasa = 501,
        Consulta_Saldo = 600,
        Consulta_Saldo_Cartao_de_Debito = 601,
        Consulta_Saldo_Cartao_de_Credito = 602,
        Saque_Credito_Transferencia = 657,
        Saque_Credito = 658,
        Menu_Saque_IBI = 660,
        Consulta_Saque_Banco_IBI = 661,
        Saque_Banco_IBI = 662,
        Saque_GetNet = 663,
        Cancelamento_Saque_GetNet = 664,
        Resgate_de_Pontos = 665,
        Emissao_de_Pontos = 667,
        Cancelamento_da_Emissao_de_Pontos = 668,
        Carga_de_Pre_Pago = 669,
        Cancelamento_de_Carga_de_Pre_Pago = 670,
        Consulta_Saque_com_Saque_Banco_IBI_ = 671,
        Cancelamento_Saque_Banco_IBI = 672,
        Consulta_Saldo_Pre_Pago = 680,
        Saque_Debito = 698,
        Venda_Oi_Paggo = 700,
        Cancelamento_Oi_Paggo = 701,
        Pagamento_de_contas = 702,
        Cancelamento_de_Pagamento_Cartao_Beneficio = 703,
        Pagamento_de_Fatura = 705,
        Consulta_Parcelas_Credito_Adm = 740,
        Carga_de_tabelas_no_pinpad_2 = 770,
        Carga_forçada_de_tabelas_no_pinpad_Local = 771,
        Carga_forçada_de_tabelas_no_pinpad_SiTef = 772,
        Obtencao_de_informações_do_pinpad_3 = 775,
        Recarga_de_Cartao_de_Credito = 899,
        Cancelamento_de_recarga_de_Cartao_de_Credito = 900,
        Alteracao_de_PreAutorizacao = 913,
		CancelamentoDebito_para_Pagamento_Carnê_Rede_Forcada = 928,
		Pagamento_Fatura_vinculado = 943,
        Pagamento_Fatura_desvinculado = 944,
        /// <summary>
        /// Voucher_Papel at 1000 is the highest code, and there is no sentinel or count member, so
        /// the full set of codes comes only from Enum.GetValues.
        /// </summary>
        Fechamento = 999,
        Voucher_Papel = 1000
	}
}
