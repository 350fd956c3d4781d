-- Station database (BeltaDex) as ContextModel maps it: ContextModel.Database.GenerateCreateScript()
-- with the default TypeLoad, then the columns that only other TypeLoad modes map. Batches end at GO.

CREATE TABLE [Bancos] (
    [Código] nvarchar(3) NOT NULL,
    [Coordenadas] ntext NULL,
    [Nome] nvarchar(30) NULL,
    [Desativado] bit NULL,
    [UrlPix] nvarchar(400) NULL,
    [UrlPixOAuth] nvarchar(400) NULL,
    CONSTRAINT [PK_Bancos] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [C003_UnidadesDeMedida] (
    [C003_Unidade] nvarchar(6) NOT NULL,
    [C003_Descricao] nvarchar(30) NOT NULL,
    CONSTRAINT [PK_C003_UnidadesDeMedida] PRIMARY KEY ([C003_Unidade])
);
GO


CREATE TABLE [C004_CartoesIdentFID] (
    [C004_ID] nvarchar(450) NOT NULL,
    [C004_Desativado] bit NULL,
    [C004_Nivel] nvarchar(1) NULL,
    [C004_Permissao] nvarchar(1) NULL,
    [C004_QtdeDeAbastecimentosEmAberto] int NULL,
    CONSTRAINT [PK_C004_CartoesIdentFID] PRIMARY KEY ([C004_ID])
);
GO


CREATE TABLE [C005_UF] (
    [C005_Sigla] nvarchar(2) NOT NULL,
    [C005_ID] int NOT NULL,
    [C005_Nome] nvarchar(60) NOT NULL,
    [C005_IsPermiteNFCeParaPJ] bit NOT NULL,
    [C005_IsPermiteNFCeContingenciaOffLine] bit NOT NULL,
    [C005_NFCe_ValorMaximoSemIDCliente] money NOT NULL,
    [C005_NFCe_ValorMaximoPorNF] money NOT NULL,
    [C005_NFe_QtdeMaximaCFAssociados] int NOT NULL,
    [C005_TaxaFCP] float NOT NULL,
    [C005_IsConsultaCadastroSefaz] bit NOT NULL,
    [C005_ContigenciaNFAtivada] bit NOT NULL,
    [C005_IsForcaSatParaUF] bit NOT NULL,
    [C005_ContigenciaMDFeAtivada] bit NOT NULL,
    [C005_ContigenciaCTeAtivada] bit NOT NULL,
    [C005_ContigenciaNFCeAtivada] bit NOT NULL,
    [C005_DtInicioUsoDuasCasasNoVPL] datetime2 NULL,
    CONSTRAINT [PK_C005_UF] PRIMARY KEY ([C005_Sigla])
);
GO


CREATE TABLE [C009_TabelasEFD_PISCOFINS] (
    [C009_ID] int NOT NULL IDENTITY,
    [C009_Codigo] nvarchar(3) NOT NULL,
    [C009_CodigoPai] nvarchar(3) NULL,
    [C009_CST] nvarchar(2) NOT NULL,
    [C009_Descricao] nvarchar(500) NOT NULL,
    [C009_IsGrupo] bit NOT NULL,
    CONSTRAINT [PK_C009_TabelasEFD_PISCOFINS] PRIMARY KEY ([C009_ID])
);
GO


CREATE TABLE [C018_PersonalizacaoVectoCliente] (
    [C018_ID] int NOT NULL IDENTITY,
    [C018_Descricao] nvarchar(18) NOT NULL,
    [C018_TodoDia] int NOT NULL,
    [C018_AteDia1] int NOT NULL,
    [C018_AteDia2] int NOT NULL,
    [C018_VectoDia1] int NOT NULL,
    [C018_VectoDia2] int NOT NULL,
    CONSTRAINT [PK_C018_PersonalizacaoVectoCliente] PRIMARY KEY ([C018_ID])
);
GO


CREATE TABLE [C023_TipoDoc_CtasPagar] (
    [C023_ID] int NOT NULL IDENTITY,
    [C023_Descricao] nvarchar(100) NULL,
    [C023_IsSistema] bit NOT NULL,
    [C023_Abreviacao] nvarchar(10) NULL,
    CONSTRAINT [PK_C023_TipoDoc_CtasPagar] PRIMARY KEY ([C023_ID])
);
GO


CREATE TABLE [C027_Automacoes] (
    [C027_ID] int NOT NULL IDENTITY,
    [C027_Desativado] bit NOT NULL,
    [C027_Descricao] nvarchar(60) NOT NULL,
    [C027_IdTipoAutomacao] int NOT NULL,
    [C027_IdModeloAutomacao] int NOT NULL,
    [C027_IdTipoComunicacao] int NOT NULL,
    [C027_Porta] int NOT NULL,
    [C027_HostAddress] nvarchar(50) NULL,
    [C027_SM_IsPersonalizacaoDePrecoNoBico] bit NOT NULL,
    [C027_SM_PermiteIdentificadorSemFuncionario] bit NOT NULL,
    [C027_SM_IsControleCartoesIdentifidPorTurno] bit NOT NULL,
    [C027_SM_AdotarDataHoraComputador] bit NOT NULL,
    [C027_SM_CalcularQtdeVendida] bit NOT NULL,
    [C027_SM_SuporteAlteracaoPreco] bit NOT NULL,
    [C027_SM_ForcarRetornoPrecoBomba] bit NOT NULL,
    [C027_SM_Twc] bit NOT NULL,
    [C027_SM_TempoEsperaIdentitidBomba] int NOT NULL,
    [C027_TM_GeraInventarioPrimeiroCaixa] bit NOT NULL,
    [C027_PE_EfeitoPiscante] int NOT NULL,
    [C027_PE_Brilho] int NOT NULL,
    [C027_PE_QtdePosicoes] int NOT NULL,
    CONSTRAINT [PK_C027_Automacoes] PRIMARY KEY ([C027_ID])
);
GO


CREATE TABLE [Cargos] (
    [Código] int NOT NULL IDENTITY,
    [Descrição] nvarchar(30) NULL,
    [Vendedor] bit NULL,
    [IsCobrador] bit NOT NULL,
    CONSTRAINT [PK_Cargos] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [Configurações do PDV] (
    [ID] int NOT NULL IDENTITY,
    [MensagemPromocional] nvarchar(max) NULL,
    CONSTRAINT [PK_Configurações do PDV] PRIMARY KEY ([ID])
);
GO


CREATE TABLE [Configurações do PDV - Automação] (
    [Codigo] int NOT NULL IDENTITY,
    [Comando] nvarchar(50) NULL,
    [Bomba] nvarchar(3) NULL,
    [Valor] money NOT NULL,
    [DataHoraAgendamento] datetime2 NOT NULL,
    [DataHoraParaReajuste] datetime2 NOT NULL,
    [QtdeDeTentativas] int NOT NULL,
    [MsgRetorno] nvarchar(max) NULL,
    CONSTRAINT [PK_Configurações do PDV - Automação] PRIMARY KEY ([Codigo])
);
GO


CREATE TABLE [Cupons Nominais] (
    [Código] int NOT NULL IDENTITY,
    [Carro] nvarchar(12) NULL,
    [CPF_CGC] nvarchar(18) NULL,
    [Data] datetime2 NULL,
    [Endereço] nvarchar(100) NULL,
    [IE] nvarchar(15) NULL,
    [KM] nvarchar(8) NULL,
    [Motorista] nvarchar(37) NULL,
    [Nome] nvarchar(100) NULL,
    [Placa] nvarchar(8) NULL,
    [Bairro] nvarchar(60) NULL,
    [CEP] nvarchar(10) NULL,
    [Telefone] nvarchar(15) NULL,
    [Município] nvarchar(60) NULL,
    [UF] nvarchar(2) NULL,
    [Numero] nvarchar(10) NULL,
    [Complemento] nvarchar(60) NULL,
    [EMail] ntext NULL,
    [IsRecolherIrrfEmDFe] bit NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Cupons Nominais] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [Descontos Automáticos em Combustíveis no PDV] (
    [Produto] nvarchar(60) NOT NULL,
    [Valor_A_Prazo] float NULL,
    [Valor_A_Vista] float NULL,
    [Valor_Cupom_Complementar] float NULL,
    [Valor_Vale_Frete] float NULL,
    CONSTRAINT [PK_Descontos Automáticos em Combustíveis no PDV] PRIMARY KEY ([Produto])
);
GO


CREATE TABLE [Empresa] (
    [ID] int NOT NULL IDENTITY,
    [Expirou] bit NULL,
    [Data_Expiração] nvarchar(20) NOT NULL,
    [RazaoSocial] nvarchar(100) NULL,
    [Fantasia] nvarchar(100) NULL,
    [CNPJ] nvarchar(18) NULL,
    [InscricaoEstadual] nvarchar(20) NULL,
    [InscricaoMunicipal] nvarchar(20) NULL,
    [NumeroTelefone] nvarchar(15) NULL,
    [NumeroFAX] nvarchar(15) NULL,
    [NumeroModem] nvarchar(15) NULL,
    [Endereco] nvarchar(100) NULL,
    [Complemento] nvarchar(100) NULL,
    [Numero] nvarchar(10) NULL,
    [Bairro] nvarchar(100) NULL,
    [Cidade] nvarchar(100) NULL,
    [UF] nvarchar(2) NULL,
    [CEP] nvarchar(10) NULL,
    [EMail] nvarchar(200) NULL,
    [VersaoConveniencia] bit NULL,
    [CRT] nvarchar(1) NULL,
    [LastUpdate_ID] int NOT NULL,
    [Logotipo] image NULL,
    [NFeInfo] nvarchar(32) NOT NULL,
    [tsus_connection] nvarchar(255) NULL,
    [AtualizandoVersao_NomeComputador] nvarchar(250) NULL,
    [DigitalCertificate] varbinary(max) NULL,
    [DigitalCertificate_Senha] nvarchar(15) NULL,
    [IDEmpresa] uniqueidentifier NOT NULL,
    [AliquotaPIS] float NOT NULL,
    [AliquotaCOFINS] float NOT NULL,
    [S058_ID] int NULL,
    [IsBloquearMediantePendenciasDFe] bit NOT NULL,
    [Contador_EMail] nvarchar(max) NOT NULL,
    [AliquotaIRRF_DerivComb] float NULL,
    [AliquotaIRRF_Outros] float NULL,
    [SynchPS_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Empresa] PRIMARY KEY ([ID])
);
GO


CREATE TABLE [Impressoras Fiscais] (
    [Código] int NOT NULL IDENTITY,
    [Número_Série_ECF] nvarchar(40) NULL,
    [Marca] nvarchar(30) NOT NULL,
    [Modelo] nvarchar(30) NOT NULL,
    [Tipo] nvarchar(30) NOT NULL,
    [MFAdicional] nvarchar(10) NOT NULL,
    [NumeroUsuario] nvarchar(5) NOT NULL,
    [VersaoFirmware] nvarchar(10) NOT NULL,
    [DataHoraSB] nvarchar(20) NOT NULL,
    [NumeroSequencial] nvarchar(5) NOT NULL,
    [MapaBits_AliquotasISS] nvarchar(16) NOT NULL,
    [IncidenciaDescontoISSQN] bit NOT NULL,
    [PosOuMobile_Mac] nvarchar(max) NULL,
    [Desativado] bit NOT NULL,
    [WorkStation] nvarchar(250) NULL,
    [IsUtilizaPDV_POS] bit NOT NULL,
    [IdPontoCaptura] nvarchar(max) NULL,
    [DtHrUltCom] datetime2 NULL,
    [ModeloNFe] nvarchar(6) NULL,
    [ModeloNFeScan] nvarchar(6) NULL,
    [ModeloNFCe] nvarchar(6) NULL,
    [ModeloNFCeContingencia] nvarchar(6) NULL,
    [MultiCaixa_Turnos] nvarchar(max) NULL,
    [POSJSonCfg] nvarchar(max) NULL,
    [TipoECF] int NOT NULL,
    [BuildPos] nvarchar(20) NULL,
    CONSTRAINT [PK_Impressoras Fiscais] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [Modelo - Notas Fiscais] (
    [Código] nvarchar(6) NOT NULL,
    [Descrição] nvarchar(30) NOT NULL,
    [Data_Cadastro] datetime2 NULL,
    [Desativado] bit NULL,
    [Modelo] nvarchar(2) NOT NULL,
    [Serie] nvarchar(15) NOT NULL,
    [IsNFEletronica] bit NOT NULL,
    [SubSerie] nvarchar(2) NOT NULL,
    [Logotipo] image NULL,
    [QtdeCopiasNFe] int NOT NULL,
    [IsImprimirFPGT] bit NOT NULL,
    [IsScan] bit NOT NULL,
    [IsImprimirIBPTAX] bit NOT NULL,
    [IsEmitirViaCancelamento] bit NOT NULL,
    [IsEnviarViaCancelamento] bit NOT NULL,
    [IsRecepcaoSincrona] bit NOT NULL,
    [IsNFCe] bit NOT NULL,
    [IsImprimir80mm] bit NOT NULL,
    [RejeicoesOffLine] nvarchar(max) NULL,
    [PrazoCancelamento] int NOT NULL,
    [TipoPrazoCancelamento] nvarchar(1) NOT NULL,
    [IsShowSeller] bit NOT NULL,
    [MacTerminalPOS] nvarchar(40) NULL,
    [IsSAT] bit NOT NULL,
    [IsCTe] bit NOT NULL,
    [IsMDFe] bit NOT NULL,
    [IsNFCeContingencia] bit NOT NULL,
    CONSTRAINT [PK_Modelo - Notas Fiscais] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [Movimentações] (
    [Código] int NOT NULL IDENTITY,
    [Bloqueado] bit NULL,
    [Caixa] nvarchar(3) NULL,
    [Data_Abertura] datetime2 NULL,
    [Data_Fechamento] datetime2 NULL,
    [Hora_Abertura] datetime2 NULL,
    [Hora_Fechamento] datetime2 NULL,
    [Responsável] nvarchar(60) NULL,
    [Saldo_Caixa_Anterior] money NULL,
    [Saldo_Caixa_Seguinte] money NULL,
    [Valor_Acrescimos] money NULL,
    [Valor_Acrescimos_Recebimentos] money NULL,
    [Valor_Acrescimos_Vendas] money NULL,
    [Valor_Cartões] money NULL,
    [Valor_Cheques_A_Prazo] money NULL,
    [Valor_Cheques_A_Vista] money NULL,
    [Valor_Cheques_Troco] money NULL,
    [Valor_Combustíveis] money NULL,
    [Valor_Créditos] money NULL,
    [Valor_Depósitos] money NULL,
    [Valor_Descontos] money NULL,
    [Valor_Descontos_Recebimentos] money NULL,
    [Valor_Descontos_Vendas] money NULL,
    [Valor_Descontos_Vendas_Automático] money NULL,
    [Valor_Devoluções] money NULL,
    [Valor_Dinheiro] money NULL,
    [Valor_Diferença_Caixa] money NULL,
    [Valor_Diferença_Devoluções] money NULL,
    [Valor_Entrada_Extra] money NULL,
    [Valor_Pagtos_Créditos] money NULL,
    [Valor_Pagtos_Despesas] money NULL,
    [Valor_Produtos] money NULL,
    [Valor_Recebimentos] money NULL,
    [Valor_Requisições] money NULL,
    [Valor_Retiradas_Cheques] money NULL,
    [Valor_Retiradas_Dinheiro] money NULL,
    [Valor_Ticket] money NULL,
    [Valor_Ticket_Abastecimento] money NULL,
    [Valor_Ticket_Alimentação] money NULL,
    [Valor_Transferências] money NULL,
    [Valor_Vales_Clientes] money NULL,
    [Valor_Vales_Fretes] money NULL,
    [Valor_Vendas_Créditos] money NULL,
    [Valor_Descontos_CupomComplementar] money NULL,
    [Valor_Descontos_ClienteEspecial] money NULL,
    [Valor_Acrescimos_ClienteEspecial] money NULL,
    [Valor_Retiradas_Cofre] money NULL,
    [IsLeituraDeCombustiveis] bit NOT NULL,
    [IsDiferencaAcrescimo] bit NOT NULL,
    [IsDiferencaDesconto] bit NOT NULL,
    [IsDiferencaLeituras] bit NOT NULL,
    [IsDiferencaDinheiro] bit NOT NULL,
    [IsDiferencaTickets] bit NOT NULL,
    [IsDiferencaSdoProximoCaixa] bit NOT NULL,
    [IsDiferencaSdoCaixaAnterior] bit NOT NULL,
    [IsDiferencaDifDevolucoes] bit NOT NULL,
    [IsDiferencaChequesRecebidos] bit NOT NULL,
    [IsDiferencaCreditosRecebidos] bit NOT NULL,
    [IsDiferencaPagtoDespesas] bit NOT NULL,
    [IsDiferencaReforcoDeCaixa] bit NOT NULL,
    [IsDiferencaSangriaDeCaixa] bit NOT NULL,
    [IsDiferencaCartoes] bit NOT NULL,
    [IsDiferencaRecebimentos] bit NOT NULL,
    [IsDiferencaChequesTroco] bit NOT NULL,
    [IsDiferencaValesFrete] bit NOT NULL,
    [IsDiferencaVendasComCreditos] bit NOT NULL,
    [IsDiferencaValesClientes] bit NOT NULL,
    [IsDiferencaRequisicoes] bit NOT NULL,
    [IsDiferencaProdutos] bit NOT NULL,
    [IsDiferencaABTerceiros] bit NOT NULL,
    [IsDiferencaPagtosComCreditos] bit NOT NULL,
    [IsDiferencaPagtosComDepositos] bit NOT NULL,
    [IsDiferencaCabecalho] bit NOT NULL,
    [IsIndividualizado] bit NOT NULL,
    [IsRemovedDC] bit NOT NULL,
    [IsCaixaEmFechamento] bit NOT NULL,
    [SynchExport_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Movimentações] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [Movimentações em Cheques - Acumulado] (
    [CPF_CGC] nvarchar(18) NOT NULL,
    [Nome] nvarchar(60) NULL,
    [Placa] nvarchar(20) NULL,
    [Data_Cadastro] datetime2 NULL,
    [Data_Último_Movimento] datetime2 NULL,
    [Agencia] nvarchar(6) NULL,
    [ContaCorrente] nvarchar(15) NULL,
    [OnLine_DataHoraUltimaConsulta] datetime2 NULL,
    [OnLine_NomeDaRedeUltimaConsulta] nvarchar(30) NULL,
    [OnLine_IsNadaConsta] bit NOT NULL,
    [OnLine_RetornoDaUltimaConsulta] nvarchar(max) NULL,
    [Banco] nvarchar(3) NULL,
    CONSTRAINT [PK_Movimentações em Cheques - Acumulado] PRIMARY KEY ([CPF_CGC])
);
GO


CREATE TABLE [NotasFiscais_Clientes] (
    [Codigo] int NOT NULL IDENTITY,
    [RazaoSocial] nvarchar(100) NULL,
    [NomeFantasia] nvarchar(100) NULL,
    [CPF_CNPJ] nvarchar(18) NOT NULL,
    [Endereco] nvarchar(100) NULL,
    [Bairro] nvarchar(60) NULL,
    [CEP] nvarchar(10) NULL,
    [Municipio] nvarchar(60) NULL,
    [Telefone] nvarchar(15) NULL,
    [UF] nvarchar(2) NOT NULL,
    [IE] nvarchar(15) NULL,
    [Complemento] nvarchar(100) NULL,
    [Numero] nvarchar(20) NULL,
    [EMail] ntext NULL,
    [IsContribuinteICMS] bit NOT NULL,
    CONSTRAINT [PK_NotasFiscais_Clientes] PRIMARY KEY ([Codigo])
);
GO


CREATE TABLE [Plano de Contas] (
    [Código] nvarchar(12) NOT NULL,
    [Básico] bit NOT NULL,
    [Descrição] nvarchar(30) NOT NULL,
    [Supervisor] bit NOT NULL,
    [SemPartida] bit NOT NULL,
    [Desativado] bit NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Plano de Contas] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [R014_Biometria] (
    [R014_ID] int NOT NULL IDENTITY,
    [R014_TipoEntidade] nvarchar(max) NOT NULL,
    [R014_ID_Entidade] nvarchar(max) NOT NULL,
    [R014_QtdeDigital] int NOT NULL,
    [R014_Digital] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_R014_Biometria] PRIMARY KEY ([R014_ID])
);
GO


CREATE TABLE [Reajustes] (
    [Código] int NOT NULL IDENTITY,
    [Código_Documento] bigint NULL,
    [Data] datetime2 NULL,
    [Histórico] nvarchar(100) NULL,
    [Hora] datetime2 NULL,
    [Origem] nvarchar(50) NULL,
    [Tipo] int NULL,
    [Usuário] nvarchar(20) NULL,
    [Valor_Qtde] float NULL,
    [Valor_Qtde_Anterior] float NULL,
    [IsRealizado] bit NULL,
    [IsBalancete] bit NOT NULL,
    CONSTRAINT [PK_Reajustes] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [S003_Modulos] (
    [S003_ID] int NOT NULL IDENTITY,
    [S003_Descricao] nvarchar(200) NOT NULL,
    [S003_Rotulo] nvarchar(200) NOT NULL,
    CONSTRAINT [PK_S003_Modulos] PRIMARY KEY ([S003_ID])
);
GO


CREATE TABLE [S010_CFOP] (
    [S010_ID] nvarchar(6) NOT NULL,
    [S010_Descricao] nvarchar(400) NOT NULL,
    [S010_Aplicacao] nvarchar(800) NOT NULL,
    [S010_Tipo] nvarchar(1) NOT NULL,
    [S010_Origem] nvarchar(1) NOT NULL,
    [S010_IsPodeUtilizar] bit NOT NULL,
    [S010_CFOP_Pai] nvarchar(6) NULL,
    [S010_IsSistema] bit NOT NULL,
    [S010_IsNaoGerarCreditoICMS] bit NOT NULL,
    [S010_IsNaoGerarCreditoPISCOFINS] bit NOT NULL,
    [S010_IsPermitirGerarDespesaNFAvulsa] bit NOT NULL,
    [S010_IsExigeL101NFe] bit NOT NULL,
    [S010_IsPermitidoParaNFCe] bit NOT NULL,
    [S010_IsExigeTransportador] bit NOT NULL,
    [S010_IsDevolucaoOuRetorno] bit NOT NULL,
    [S010_IsVenda] bit NOT NULL,
    [S010_IsItensIgualCabecalho] bit NOT NULL,
    CONSTRAINT [PK_S010_CFOP] PRIMARY KEY ([S010_ID])
);
GO


CREATE TABLE [S017_CST_IBSCBS] (
    [S017_ID] nvarchar(3) NOT NULL,
    [S017_Descricao] nvarchar(100) NOT NULL,
    [S017_IsIndDiferimento] bit NOT NULL,
    [S017_IsIndIBSCBS] bit NOT NULL,
    [S017_IsIndIBSCBSMono] bit NOT NULL,
    [S017_IsIndReducao] bit NOT NULL,
    [S017_IsIndTransferenciaCredito] bit NOT NULL,
    [S017_IsIndCredPresIBSZFM] bit NOT NULL,
    [S017_IsIndAjusteCompet] bit NOT NULL,
    [S017_IsIndRedutorBC] bit NOT NULL,
    CONSTRAINT [PK_S017_CST_IBSCBS] PRIMARY KEY ([S017_ID])
);
GO


CREATE TABLE [S018_CT_IBSCBS] (
    [S018_ID] nvarchar(10) NOT NULL,
    [S017_ID] nvarchar(3) NOT NULL,
    [S018_Descricao] nvarchar(1500) NOT NULL,
    [S018_DtFimVigencia] datetime2 NULL,
    [S018_DtInicioVigencia] datetime2 NULL,
    [S018_LeiComplementar] nvarchar(50) NOT NULL,
    [S018_IsIndCreditoPresumido] bit NOT NULL,
    [S018_IsIndMonofasico] bit NOT NULL,
    [S018_IsIndMonofasicoDiferimento] bit NOT NULL,
    [S018_IsIndMonofasicoRetencao] bit NOT NULL,
    [S018_IsIndMonofasicoRetido] bit NOT NULL,
    [S018_IsIndTributacaoRegular] bit NOT NULL,
    [S018_Nome] nvarchar(200) NOT NULL,
    [S018_PercentualReducaoCBS] decimal(10,2) NOT NULL,
    [S018_PercentualReducaoIBS] decimal(10,2) NOT NULL,
    [S018_Redacao] nvarchar(2000) NOT NULL,
    [S018_TipoDeAliquota] nvarchar(50) NOT NULL,
    [S018_IsIndEstornoCredito] bit NOT NULL,
    [S017_IsIndNFeABI] bit NOT NULL,
    [S017_IsIndNFe] bit NOT NULL,
    [S017_IsIndNFCe] bit NOT NULL,
    [S017_IsIndCTe] bit NOT NULL,
    [S017_IsIndCTeOS] bit NOT NULL,
    [S017_IsIndBPe] bit NOT NULL,
    [S017_IsIndBPeTA] bit NOT NULL,
    [S017_IsIndBPeTM] bit NOT NULL,
    [S017_IsIndNF3e] bit NOT NULL,
    [S017_IsIndNFSe] bit NOT NULL,
    [S017_IsIndNFSeVia] bit NOT NULL,
    [S017_IsIndNFCom] bit NOT NULL,
    [S018_IsIndNFAg] bit NOT NULL,
    [S018_IsIndNFGas] bit NOT NULL,
    [S018_IsIndDERE] bit NOT NULL,
    CONSTRAINT [PK_S018_CT_IBSCBS] PRIMARY KEY ([S018_ID])
);
GO


CREATE TABLE [S019_CartaoTipoDF] (
    [S019_Id] nvarchar(5) NOT NULL,
    [S019_Nome] nvarchar(100) NOT NULL,
    [S019_TipoPagamentoDfe] nvarchar(2) NOT NULL,
    [S019_Permiteparcelamento] bit NOT NULL,
    CONSTRAINT [PK_S019_CartaoTipoDF] PRIMARY KEY ([S019_Id])
);
GO


CREATE TABLE [S041_IBPTAX] (
    [S041_ID] int NOT NULL IDENTITY,
    [S041_AliquotaNacional] float NOT NULL,
    [S041_AliquotaImportado] float NOT NULL,
    [S041_Codigo] nvarchar(10) NOT NULL,
    [S041_Excecao] int NOT NULL,
    [S041_Tabela] int NOT NULL,
    [S041_Descricao] nvarchar(1000) NULL,
    [S041_AliquotaEstadual] float NOT NULL,
    [S041_AliquotaMunicipal] float NOT NULL,
    CONSTRAINT [PK_S041_IBPTAX] PRIMARY KEY ([S041_ID])
);
GO


CREATE TABLE [S043_Servicos] (
    [S043_Id] int NOT NULL IDENTITY,
    [S043_Servico] nvarchar(100) NOT NULL,
    [S043_Estacao] nvarchar(20) NOT NULL,
    [S043_Versao] nvarchar(20) NOT NULL,
    [S043_IsDesativado] bit NOT NULL,
    [S043_UltimaComunicacao] datetime2 NULL,
    [S043_ComandoPendente] nvarchar(1) NULL,
    [S043_Check] nvarchar(32) NULL,
    [S043_ProductId] uniqueidentifier NULL,
    [S043_IsSefazNFeDisponivel] bit NOT NULL DEFAULT CAST(0 AS bit),
    [S043_IsSefazNFCeDisponivel] bit NOT NULL DEFAULT CAST(0 AS bit),
    [S043_IsCertificadoVencido] bit NOT NULL DEFAULT CAST(0 AS bit),
    [S043_DtEnvio] datetime2 NULL,
    [S043_ConfigServiceBase64] nvarchar(max) NULL,
    CONSTRAINT [PK_S043_Servicos] PRIMARY KEY ([S043_Id])
);
GO


CREATE TABLE [S050_ServicosSefaz] (
    [S050_UF] nvarchar(78) NOT NULL,
    [S050_Modelo] nvarchar(10) NOT NULL,
    [S050_Ambiente] smallint NOT NULL,
    [S050_Servico] nvarchar(30) NOT NULL,
    [S050_Url] nvarchar(400) NOT NULL,
    [S050_VersaoLayout] nvarchar(5) NOT NULL,
    [S050_Desativado] bit NOT NULL,
    [S050_UrlChave] nvarchar(400) NULL,
    [S050_SoapAction] nvarchar(400) NULL,
    [S050_TargetNS] nvarchar(400) NULL,
    [S050_HasHeader] bit NOT NULL,
    [S050_BodyTagName] nvarchar(30) NULL,
    CONSTRAINT [PK_S050_ServicosSefaz] PRIMARY KEY ([S050_UF], [S050_Modelo], [S050_Ambiente], [S050_Servico])
);
GO


CREATE TABLE [S051_BandeirasCartaoParaNFCe] (
    [S051_ID] nvarchar(2) NOT NULL,
    [S051_Descricao] nvarchar(30) NOT NULL,
    CONSTRAINT [PK_S051_BandeirasCartaoParaNFCe] PRIMARY KEY ([S051_ID])
);
GO


CREATE TABLE [S058_SN_Aliq] (
    [S058_ID] int NOT NULL IDENTITY,
    [S058_Descricao] nvarchar(100) NOT NULL,
    [S058_Aliquota] float NOT NULL,
    [S058_IRPJ] float NOT NULL,
    [S058_CSLL] float NOT NULL,
    [S058_COFINS] float NOT NULL,
    [S058_PIS] float NOT NULL,
    [S058_CPP] float NOT NULL,
    [S058_ICMS] float NOT NULL,
    CONSTRAINT [PK_S058_SN_Aliq] PRIMARY KEY ([S058_ID])
);
GO


CREATE TABLE [S065_PrintClientSetup] (
    [S065_ID] int NOT NULL IDENTITY,
    [S065_Estacao] nvarchar(250) NOT NULL,
    [S065_NFe_Is80mm] bit NULL,
    [S065_UsuarioSO] nvarchar(40) NOT NULL,
    [S065_MobileStations] nvarchar(max) NULL,
    [S065_IsEscPos] bit NULL,
    CONSTRAINT [PK_S065_PrintClientSetup] PRIMARY KEY ([S065_ID])
);
GO


CREATE TABLE [S074_ANP_Produtos] (
    [S074_ID] nvarchar(9) NOT NULL,
    [S074_Nome] nvarchar(45) NOT NULL,
    [S074_UnidadeGrandeza] nvarchar(25) NOT NULL,
    [S074_UnidadeMedida] nvarchar(5) NOT NULL,
    [S074_pBio] int NOT NULL,
    [S074_AdRemICMS] decimal(18,2) NOT NULL,
    [S074_DtUltConsultaWS] datetime2 NULL,
    CONSTRAINT [PK_S074_ANP_Produtos] PRIMARY KEY ([S074_ID])
);
GO


CREATE TABLE [S081_GTS] (
    [S081_ID] int NOT NULL IDENTITY,
    [S081_Combustivel] nvarchar(100) NOT NULL,
    [S081_DtEnvio] datetime2 NULL,
    [S081_IsAutomacao] bit NOT NULL,
    [S081_Periodo] nvarchar(7) NOT NULL,
    [S081_Qtde] float NOT NULL,
    [S081_IDANP] nvarchar(9) NULL,
    CONSTRAINT [PK_S081_GTS] PRIMARY KEY ([S081_ID])
);
GO


CREATE TABLE [S082_ExcecoesConsCadDFe] (
    [S082_CPFCNPJ] nvarchar(18) NOT NULL,
    CONSTRAINT [PK_S082_ExcecoesConsCadDFe] PRIMARY KEY ([S082_CPFCNPJ])
);
GO


CREATE TABLE [S084_SysCfg] (
    [S084_Owner] nvarchar(250) NOT NULL,
    [S084_Resource] nvarchar(250) NOT NULL,
    [S084_Value] nvarchar(4000) NULL,
    CONSTRAINT [PK_S084_SysCfg] PRIMARY KEY ([S084_Owner], [S084_Resource])
);
GO


CREATE TABLE [T022_CT_Modal] (
    [T022_ID] int NOT NULL IDENTITY,
    [T022_IDModal] int NULL,
    [T022_Data] datetime2 NOT NULL,
    [T022_Rodoviario_Rntc] nvarchar(8) NULL,
    [T022_Aereo_AerodromoEmb] nvarchar(4) NULL,
    [T022_Aereo_AerodromoDest] nvarchar(4) NULL,
    [T022_Aereo_MarcaNacionalidade] nvarchar(4) NULL,
    [T022_Aereo_Matricula] nvarchar(6) NULL,
    [T022_Aereo_NumeroVoo] nvarchar(9) NULL,
    [T022_Aquaviario_Irin] nvarchar(10) NULL,
    [T022_Aquaviario_TipoEmbarcacao] int NULL,
    [T022_Aquaviario_CodigoEmbarcacao] nvarchar(10) NULL,
    [T022_Aquaviario_NomeEmbarcacao] nvarchar(60) NULL,
    [T022_Aquaviario_NumeroViagem] nvarchar(10) NULL,
    [T022_Aquaviario_PortoDest] nvarchar(5) NULL,
    [T022_Aquaviario_PortoTransbordo] nvarchar(60) NULL,
    [T022_Aquaviario_TipoNavegacao] nvarchar(1) NULL,
    [T022_Ferroviario_PrefixoTrem] nvarchar(10) NULL,
    [T022_Ferroviario_UF_Orig] nvarchar(3) NULL,
    [T022_Ferroviario_UF_Dest] nvarchar(3) NULL,
    [T022_Ferroviario_QtdeVagoes] int NOT NULL,
    CONSTRAINT [PK_T022_CT_Modal] PRIMARY KEY ([T022_ID])
);
GO


CREATE TABLE [T027_EventosNFe] (
    [T027_Id] int NOT NULL IDENTITY,
    [T027_ChaveAcesso] nvarchar(44) NOT NULL,
    [T027_Tipo] nvarchar(6) NOT NULL,
    [T027_Sequencial] int NOT NULL,
    [T027_dhEvento] datetime2 NOT NULL,
    [T027_dhRegEvento] datetime2 NULL,
    [T027_Protocolo] nvarchar(20) NULL,
    [T027_xTExto] nvarchar(max) NULL,
    [T027_Cidade] nvarchar(60) NULL,
    [T027_UF] nvarchar(2) NULL,
    [T027_DataEncerramento] datetime2 NULL,
    [T027_ChaveAcessoCancelamento] nvarchar(44) NULL,
    [T027_QrCodeParamsCancelamento] nvarchar(max) NULL,
    CONSTRAINT [PK_T027_EventosNFe] PRIMARY KEY ([T027_Id])
);
GO


CREATE TABLE [T030_IDGestao_FP] (
    [T030_ID] int NOT NULL IDENTITY,
    [IDGestao] int NOT NULL,
    [S038_ID] nvarchar(1) NOT NULL,
    [T030_Valor] money NOT NULL,
    CONSTRAINT [PK_T030_IDGestao_FP] PRIMARY KEY ([T030_ID])
);
GO


CREATE TABLE [T033_NFeDestinadas] (
    [T033_ID] int NOT NULL IDENTITY,
    [T033_NSU] bigint NOT NULL,
    [T033_chNFe] nvarchar(44) NOT NULL,
    [T033_CNPJ] nvarchar(14) NOT NULL,
    [T033_xNome] nvarchar(255) NOT NULL,
    [T033_IE] nvarchar(14) NOT NULL,
    [T033_dEmi] datetime2 NOT NULL,
    [T033_tpNF] smallint NOT NULL,
    [T033_vNF] float NOT NULL,
    [T033_dhRecbto] datetime2 NOT NULL,
    [T033_cSitNFe] smallint NOT NULL,
    [T033_cSitConf] smallint NOT NULL,
    [T033_resNFe] xml NOT NULL,
    [T033_IsRemovido] bit NOT NULL,
    [T033_Schema] nvarchar(50) NULL,
    CONSTRAINT [PK_T033_NFeDestinadas] PRIMARY KEY ([T033_ID])
);
GO


CREATE TABLE [T035_ContingenciaOffLine_Ocorrencias] (
    [T035_ID] int NOT NULL IDENTITY,
    [T035_DataHoraEntrada] datetime2 NOT NULL,
    [T035_Motivo] nvarchar(200) NOT NULL,
    [T035_DataHoraSaida] datetime2 NULL,
    CONSTRAINT [PK_T035_ContingenciaOffLine_Ocorrencias] PRIMARY KEY ([T035_ID])
);
GO


CREATE TABLE [T038_PreVenda] (
    [T038_ID] int NOT NULL IDENTITY,
    [T038_CodigoProduto] nvarchar(14) NOT NULL,
    [T038_IDProduto] nvarchar(14) NOT NULL,
    [T038_Tipo] nvarchar(1) NOT NULL,
    [T038_Qtde] float NULL,
    [T038_EncerranteInicial] float NULL,
    [T038_Encerrante] float NULL,
    [T038_ValorUnitario] money NOT NULL,
    [T038_ValorVenda] money NOT NULL,
    [T038_DataMovimento] datetime2 NULL,
    [T038_HoraMovimento] datetime2 NULL,
    [T038_IsVenda] bit NULL,
    [T038_TipoDeUso] nvarchar(1) NULL,
    [T038_IDVenda] int NULL,
    [T038_IDFuncionario] nvarchar(6) NULL,
    [T038_IDIdentFID] nvarchar(20) NULL,
    [T038_CPFCNPJ] nvarchar(20) NULL,
    [T038_KM] float NULL,
    [T038_Placa] nvarchar(10) NULL,
    [T038_IDBico] nvarchar(3) NULL,
    [T038_IDBomba] nvarchar(3) NULL,
    [T038_IDTanque] nvarchar(3) NULL,
    CONSTRAINT [PK_T038_PreVenda] PRIMARY KEY ([T038_ID])
);
GO


CREATE TABLE [T039_SolicitacoesGerais] (
    [T039_ID] int NOT NULL IDENTITY,
    [T039_DataHora] datetime2 NOT NULL,
    [T039_Tipo] int NOT NULL,
    [T039_Estacao] nvarchar(250) NOT NULL,
    [T039_UsuarioSO] nvarchar(100) NOT NULL,
    [T039_XML] xml NULL,
    [T039_MensagemErro] nvarchar(max) NULL,
    [T039_UF] nvarchar(2) NULL,
    [T039_Cliente_Documento] nvarchar(20) NULL,
    [T039_Produto_Filtro] nvarchar(500) NULL,
    [T039_EmailParaEnvio] nvarchar(max) NULL,
    [T039_Email_IDVenda] int NULL,
    [T039_EscPos_Espelho] nvarchar(max) NULL,
    [T039_EscPos_Tipo] nvarchar(10) NULL,
    [T039_EscPos_IDRef] nvarchar(20) NULL,
    [T039_EscPos_QrCode] nvarchar(max) NULL,
    CONSTRAINT [PK_T039_SolicitacoesGerais] PRIMARY KEY ([T039_ID])
);
GO


CREATE TABLE [T048_CT_DocumentosAnterior] (
    [T048_ID] int NOT NULL IDENTITY,
    [T048_NomeRazaoSocial] nvarchar(60) NOT NULL,
    [T048_CpfCnpj] nvarchar(18) NOT NULL,
    [T048_IE] nvarchar(18) NULL,
    [T048_UF] nvarchar(2) NULL,
    CONSTRAINT [PK_T048_CT_DocumentosAnterior] PRIMARY KEY ([T048_ID])
);
GO


CREATE TABLE [Turnos] (
    [Código] nvarchar(3) NOT NULL,
    [Hora_Final] datetime2 NULL,
    [Hora_Inicial] datetime2 NULL,
    [Desativado] bit NULL,
    [RespeitarHorarioAbertura] bit NULL,
    [RespeitarHorarioFechamento] bit NULL,
    [RestritoAdministrador] bit NULL,
    [MultiCaixa_Bicos] nvarchar(max) NULL,
    [IsIndividualizado] bit NOT NULL,
    [IsCaixeiro] bit NOT NULL,
    CONSTRAINT [PK_Turnos] PRIMARY KEY ([Código])
);
GO


CREATE TABLE [C006_BoletoCobranca_Carteiras] (
    [C006_ID] int NOT NULL IDENTITY,
    [IDBanco] nvarchar(3) NULL,
    [C006_Carteira] nvarchar(10) NOT NULL,
    CONSTRAINT [PK_C006_BoletoCobranca_Carteiras] PRIMARY KEY ([C006_ID]),
    CONSTRAINT [FK_C006_BoletoCobranca_Carteiras_Bancos_IDBanco] FOREIGN KEY ([IDBanco]) REFERENCES [Bancos] ([Código])
);
GO


CREATE TABLE [C002_Municipios] (
    [C002_ID] int NOT NULL IDENTITY,
    [C002_GeoCodigo] nvarchar(7) NOT NULL,
    [C002_Nome] nvarchar(60) NOT NULL,
    [C002_UF] nvarchar(2) NOT NULL,
    [C002_IDANP] nvarchar(2) NULL,
    [C002_InicioValidade] nvarchar(6) NULL,
    [C002_FinalValidade] nvarchar(6) NULL,
    CONSTRAINT [PK_C002_Municipios] PRIMARY KEY ([C002_ID]),
    CONSTRAINT [FK_C002_Municipios_C005_UF_C002_UF] FOREIGN KEY ([C002_UF]) REFERENCES [C005_UF] ([C005_Sigla]) ON DELETE CASCADE
);
GO


CREATE TABLE [S057_ICMS_AL_OP_Interestaduais] (
    [S057_ID] int NOT NULL IDENTITY,
    [S057_Aliquota] float NOT NULL,
    [S057_UF_Destino] nvarchar(2) NOT NULL,
    [S057_UF_Origem] nvarchar(2) NOT NULL,
    CONSTRAINT [PK_S057_ICMS_AL_OP_Interestaduais] PRIMARY KEY ([S057_ID]),
    CONSTRAINT [FK_S057_ICMS_AL_OP_Interestaduais_C005_UF_S057_UF_Destino] FOREIGN KEY ([S057_UF_Destino]) REFERENCES [C005_UF] ([C005_Sigla]) ON DELETE CASCADE,
    CONSTRAINT [FK_S057_ICMS_AL_OP_Interestaduais_C005_UF_S057_UF_Origem] FOREIGN KEY ([S057_UF_Origem]) REFERENCES [C005_UF] ([C005_Sigla]) ON DELETE CASCADE
);
GO


CREATE TABLE [Clientes] (
    [Código] nvarchar(6) NOT NULL,
    [Nome] nvarchar(60) NULL,
    [Endereço] nvarchar(60) NULL,
    [Numero] nvarchar(10) NOT NULL,
    [Complemento] nvarchar(60) NULL,
    [Bairro] nvarchar(30) NULL,
    [Cidade] nvarchar(60) NULL,
    [UF] nvarchar(2) NULL,
    [CEP] nvarchar(10) NULL,
    [CGC] nvarchar(18) NULL,
    [CPF] nvarchar(14) NULL,
    [IE] nvarchar(18) NULL,
    [RG] nvarchar(18) NULL,
    [Contato] nvarchar(20) NULL,
    [EMail] nvarchar(max) NULL,
    [Bloqueado] bit NULL,
    [Cheque] bit NULL,
    [Requisição] bit NULL,
    [Vale_Cliente] bit NULL,
    [Vale_Frete] bit NULL,
    [Arquivo_Morto] bit NULL,
    [ClienteEspecial] bit NULL,
    [Limite] decimal(18,2) NULL,
    [Saldo] decimal(18,2) NULL,
    [IsValorPersonalizadoSetaBico] bit NOT NULL,
    [C018_ID] int NULL,
    [SynchPS_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Clientes] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Clientes_C018_PersonalizacaoVectoCliente_C018_ID] FOREIGN KEY ([C018_ID]) REFERENCES [C018_PersonalizacaoVectoCliente] ([C018_ID])
);
GO


CREATE TABLE [R028_C027xC004] (
    [C027_ID] int NOT NULL,
    [C004_ID] nvarchar(20) NOT NULL,
    [R028_PosicaoMemoria] nvarchar(10) NULL,
    CONSTRAINT [PK_R028_C027xC004] PRIMARY KEY ([C027_ID], [C004_ID]),
    CONSTRAINT [FK_R028_C027xC004_C004_CartoesIdentFID_C004_ID] FOREIGN KEY ([C004_ID]) REFERENCES [C004_CartoesIdentFID] ([C004_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_R028_C027xC004_C027_Automacoes_C027_ID] FOREIGN KEY ([C027_ID]) REFERENCES [C027_Automacoes] ([C027_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [Mapa Resumo] (
    [CodigoPK] int NOT NULL IDENTITY,
    [Código] int NOT NULL,
    [Código_ECF] int NOT NULL,
    [Contador_Reduções] int NULL,
    [COO_Final] int NULL,
    [COO_Inicial] int NULL,
    [Data] datetime2 NULL,
    [GT_Final] money NULL,
    [GT_Inicial] money NULL,
    [T01] money NULL,
    [T02] money NULL,
    [T03] money NULL,
    [T04] money NULL,
    [T05] money NULL,
    [T06] money NULL,
    [T07] money NULL,
    [T08] money NULL,
    [T09] money NULL,
    [T10] money NULL,
    [T11] money NULL,
    [T12] money NULL,
    [T13] money NULL,
    [T14] money NULL,
    [T15] money NULL,
    [T16] money NULL,
    [Valor_Acrescimos] money NULL,
    [Valor_Acrescimos_IOF] money NULL,
    [Valor_Cancelamentos] money NULL,
    [Valor_Contábil] money NULL,
    [Valor_Departamento_Terceiros] money NULL,
    [Valor_Descontos] money NULL,
    [Valor_Isenção] money NULL,
    [Valor_Ñ_Incidência] money NULL,
    [Valor_Substituição] money NULL,
    [Contador_Reinício_Operação] int NULL,
    [Valor_Departamento_Combustíveis] money NULL,
    [Valor_Departamento_Lubrificantes] money NULL,
    [Valor_Departamento_Serviços] money NULL,
    [DataEmissao] datetime2 NULL,
    [HoraEmissao] datetime2 NULL,
    [Valor_Servico_Substituicao] money NOT NULL,
    [Valor_Servico_Isencao] money NOT NULL,
    [Valor_Servico_NaoIncidencia] money NOT NULL,
    [Valor_Servico_Descontos] money NOT NULL,
    [Valor_Servico_Acrescimos] money NOT NULL,
    [Valor_Servico_Cancelamentos] money NOT NULL,
    [Valor_OPNF] money NOT NULL,
    [SynchExport_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Mapa Resumo] PRIMARY KEY ([CodigoPK]),
    CONSTRAINT [FK_Mapa Resumo_Impressoras Fiscais_Código_ECF] FOREIGN KEY ([Código_ECF]) REFERENCES [Impressoras Fiscais] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T002_BufferDaTelaPDV] (
    [T002_ID] int NOT NULL IDENTITY,
    [IDECF] int NOT NULL,
    [T002_IDProduto] nvarchar(14) NOT NULL,
    [T002_DataMovimento] datetime2 NOT NULL,
    [T002_Descricao] nvarchar(60) NOT NULL,
    [T002_COO] int NOT NULL,
    [T002_Qtde] float NOT NULL,
    [T002_IDTanque] nvarchar(3) NULL,
    [T002_Tipo] nvarchar(1) NOT NULL,
    [T002_ValorDesconto] money NOT NULL,
    [T002_ValorCusto] float NOT NULL,
    [T002_ValorDaVenda] money NOT NULL,
    [T002_IsAutomacao] bit NOT NULL,
    [T002_CodigoItem] int NOT NULL,
    [T002_ST] nvarchar(2) NOT NULL,
    [T002_AliquotaICMS] float NOT NULL,
    [T002_LeituraDoEncerrante] float NOT NULL,
    [T002_IAT] nvarchar(1) NOT NULL,
    [T002_IPPT] nvarchar(1) NOT NULL,
    [T002_Unidade] nvarchar(6) NULL,
    [T002_CCF] int NOT NULL,
    [T002_GNF] int NOT NULL,
    [T002_IsServico] bit NOT NULL,
    [T002_TotalizadorParcial] nvarchar(20) NULL,
    [T002_ValorAcrescimoNoItem] money NOT NULL,
    [T002_ValorDescontoNoItem] money NOT NULL,
    [T002_ValorTotalDaVenda] money NOT NULL,
    [T002_IDIdentFID] nvarchar(20) NULL,
    [T002_IDFuncionario] nvarchar(6) NULL,
    [T002_IDTurno] nvarchar(3) NULL,
    [T002_DataAbertura] datetime2 NULL,
    [T002_IDClienteEspecial] nvarchar(6) NULL,
    [T002_IsClienteEspecial] bit NOT NULL,
    [T002_VUClienteEspecial] money NOT NULL,
    [T002_IsCupomComplementar] bit NULL,
    CONSTRAINT [PK_T002_BufferDaTelaPDV] PRIMARY KEY ([T002_ID]),
    CONSTRAINT [FK_T002_BufferDaTelaPDV_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T010_NumerosDeNFEmitidas] (
    [T010_ID] int NOT NULL,
    [IDModelo] nvarchar(6) NOT NULL,
    [T010_DataHora] datetime2 NOT NULL,
    [T010_IsInutilizado] bit NOT NULL,
    CONSTRAINT [PK_T010_NumerosDeNFEmitidas] PRIMARY KEY ([T010_ID], [IDModelo]),
    CONSTRAINT [FK_T010_NumerosDeNFEmitidas_Modelo - Notas Fiscais_IDModelo] FOREIGN KEY ([IDModelo]) REFERENCES [Modelo - Notas Fiscais] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Movimentacoes_CancelamentosNaECF] (
    [IDCancelamentoECF] int NOT NULL IDENTITY,
    [COO] int NOT NULL,
    [DataHora_Movimento] datetime2 NOT NULL,
    [Historico] ntext NOT NULL,
    [IDCaixa] int NULL,
    [IDECF] int NOT NULL,
    [IsCancelamentoDeItemDeCF] bit NOT NULL,
    [S001_ID] int NULL,
    [Valor] money NOT NULL,
    [CCF] int NOT NULL,
    [IsPDVChecked] bit NULL,
    [SynchExport_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Movimentacoes_CancelamentosNaECF] PRIMARY KEY ([IDCancelamentoECF]),
    CONSTRAINT [FK_Movimentacoes_CancelamentosNaECF_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_Movimentacoes_CancelamentosNaECF_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código])
);
GO


CREATE TABLE [Boletim de Caixa] (
    [Código] int NOT NULL IDENTITY,
    [Anterior] bit NULL,
    [Data_Movimento] datetime2 NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Tipo] nvarchar(1) NULL,
    [Valor] money NULL,
    CONSTRAINT [PK_Boletim de Caixa] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Boletim de Caixa_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [Contas a Pagar] (
    [Código] int NOT NULL IDENTITY,
    [Plano_Conta] nvarchar(12) NULL,
    [C023_ID] int NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Contas a Pagar] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Contas a Pagar_C023_TipoDoc_CtasPagar_C023_ID] FOREIGN KEY ([C023_ID]) REFERENCES [C023_TipoDoc_CtasPagar] ([C023_ID]),
    CONSTRAINT [FK_Contas a Pagar_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [Contas Correntes] (
    [Código] nvarchar(3) NOT NULL,
    [Agência] nvarchar(6) NULL,
    [Banco] nvarchar(3) NULL,
    [Bloqueado] bit NULL,
    [Cheque_Troco] bit NULL,
    [Conta] nvarchar(15) NULL,
    [Limite] money NULL,
    [Número_Cheque] nvarchar(6) NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Saldo_Bancário] money NULL,
    [Saldo_Real] money NULL,
    [PC_Custodia] nvarchar(12) NULL,
    [IsPermitirCustodiaDeCheques] bit NOT NULL,
    [Area] nvarchar(60) NULL,
    [Bairro] nvarchar(60) NULL,
    [CEP] nvarchar(10) NULL,
    [Cidade] nvarchar(60) NULL,
    [Contato] nvarchar(60) NULL,
    [Endereco] nvarchar(60) NULL,
    [Complemento] nvarchar(60) NULL,
    [CaixaPostal] nvarchar(20) NULL,
    [Numero] nvarchar(10) NULL,
    [Telefone1] nvarchar(15) NULL,
    [Telefone2] nvarchar(15) NULL,
    [Telefone3] nvarchar(15) NULL,
    [FAX] nvarchar(15) NULL,
    [UF] nvarchar(2) NULL,
    [HP] ntext NULL,
    [OBS] ntext NULL,
    [OutrasFormasDeContato] ntext NULL,
    [EMail] ntext NULL,
    [LayoutCNAB] nvarchar(3) NULL,
    [Data_UltConciliacao] datetime2 NULL,
    [ChavePix] nvarchar(200) NULL,
    [ClientIdPix] nvarchar(max) NULL,
    [ClientSecretPix] nvarchar(max) NULL,
    [ClientApplicationPix] nvarchar(max) NULL,
    [TipoChavePix] int NULL,
    [DigitalCertificate] varbinary(max) NULL,
    [DigitalCertificateSenha] nvarchar(15) NULL,
    [DigitalCertificateExtension] nvarchar(5) NULL,
    CONSTRAINT [PK_Contas Correntes] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Contas Correntes_Bancos_Banco] FOREIGN KEY ([Banco]) REFERENCES [Bancos] ([Código]),
    CONSTRAINT [FK_Contas Correntes_Plano de Contas_PC_Custodia] FOREIGN KEY ([PC_Custodia]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Contas Correntes_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [Fornecedores] (
    [Código] nvarchar(6) NOT NULL,
    [Área] nvarchar(60) NULL,
    [Bairro] nvarchar(60) NULL,
    [CEP] nvarchar(10) NULL,
    [CGC] nvarchar(18) NULL,
    [Cidade] nvarchar(60) NULL,
    [Contato] nvarchar(60) NULL,
    [CPF] nvarchar(14) NULL,
    [Data_Cadastro] datetime2 NULL,
    [Data_Último_Movimento] datetime2 NULL,
    [EMail] ntext NULL,
    [Endereço] nvarchar(60) NULL,
    [FAX] nvarchar(15) NULL,
    [HP] ntext NULL,
    [IE] nvarchar(30) NULL,
    [Nome] nvarchar(60) NULL,
    [OBS] ntext NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [RG] nvarchar(30) NULL,
    [Saldo] money NULL,
    [Telefone1] nvarchar(15) NULL,
    [Telefone2] nvarchar(15) NULL,
    [Telefone3] nvarchar(15) NULL,
    [UF] nvarchar(2) NULL,
    [Valor_Último_Movimento] money NULL,
    [Desativado] bit NULL,
    [NomeFantasia] nvarchar(60) NULL,
    [CaixaPostal] nvarchar(20) NULL,
    [OutrasFormasDeContato] ntext NULL,
    [Complemento] nvarchar(60) NULL,
    [Numero] nvarchar(10) NULL,
    [IsInscritoNoSIMPLESNACIONAL] bit NOT NULL,
    [IsFornecedorDeServicos] bit NOT NULL,
    [IsPermitirNFEntrada] bit NOT NULL,
    [Plano_Conta_Servico] nvarchar(12) NULL,
    [ID] int NOT NULL IDENTITY,
    CONSTRAINT [PK_Fornecedores] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Fornecedores_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Fornecedores_Plano de Contas_Plano_Conta_Servico] FOREIGN KEY ([Plano_Conta_Servico]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [Funcionários] (
    [Código] nvarchar(6) NOT NULL,
    [Bairro] nvarchar(60) NULL,
    [CEP] nvarchar(10) NULL,
    [Cidade] nvarchar(60) NULL,
    [Cliente] nvarchar(6) NULL,
    [CPF] nvarchar(14) NULL,
    [Data_Cadastro] datetime2 NULL,
    [Data_Nascimento] datetime2 NULL,
    [Data_Última_Venda] datetime2 NULL,
    [EMail] ntext NULL,
    [Endereço] nvarchar(60) NULL,
    [Nome] nvarchar(60) NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [OBS] ntext NULL,
    [RG] nvarchar(30) NULL,
    [Salário] money NULL,
    [Telefone1] nvarchar(15) NULL,
    [UF] nvarchar(2) NULL,
    [Valor_Última_Venda] money NULL,
    [Senha] nvarchar(30) NULL,
    [Cargo] int NULL,
    [Desativado] bit NULL,
    [CaixaPostal] nvarchar(20) NULL,
    [OutrasFormasDeContato] ntext NULL,
    [Complemento] nvarchar(60) NULL,
    [Numero] nvarchar(10) NULL,
    [HP] ntext NULL,
    [Telefone2] nvarchar(15) NULL,
    [Celular1] nvarchar(15) NULL,
    [Celular2] nvarchar(15) NULL,
    [Referencia_Comercial_Nome] nvarchar(60) NULL,
    [Referencia_Comercial_Contato] nvarchar(30) NULL,
    [Referencia_Comercial_Telefone] nvarchar(15) NULL,
    [Referencia_Pessoal_Nome] nvarchar(60) NULL,
    [Referencia_Pessoal_Telefone] nvarchar(15) NULL,
    [Referencia_Profissional_Nome] nvarchar(60) NULL,
    [Referencia_Profissional_Contato] nvarchar(30) NULL,
    [Referencia_Profissional_Telefone] nvarchar(15) NULL,
    [Referencia_Profissional_UF] nvarchar(2) NULL,
    [Referencia_Profissional_Municipio] nvarchar(60) NULL,
    [IDIdentFID] nvarchar(20) NULL,
    [Cofre_IdUsuarioCofre] nvarchar(10) NULL,
    [IsSistema] bit NOT NULL,
    [IDIdentFID_1] nvarchar(20) NULL,
    [IDIdentFID_2] nvarchar(20) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Funcionários] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Funcionários_Cargos_Cargo] FOREIGN KEY ([Cargo]) REFERENCES [Cargos] ([Código]),
    CONSTRAINT [FK_Funcionários_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [Grupos] (
    [Código] int NOT NULL IDENTITY,
    [Descrição] nvarchar(25) NULL,
    [Plano_Conta_Custo] nvarchar(12) NULL,
    [Plano_Conta_Estoque] nvarchar(12) NULL,
    [Plano_Conta_Venda] nvarchar(12) NULL,
    [MultiCaixa_Turnos] ntext NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    CONSTRAINT [PK_Grupos] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Grupos_Plano de Contas_Plano_Conta_Custo] FOREIGN KEY ([Plano_Conta_Custo]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Grupos_Plano de Contas_Plano_Conta_Estoque] FOREIGN KEY ([Plano_Conta_Estoque]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Grupos_Plano de Contas_Plano_Conta_Venda] FOREIGN KEY ([Plano_Conta_Venda]) REFERENCES [Plano de Contas] ([Código])
);
GO


CREATE TABLE [S004_Recursos] (
    [S004_ID] int NOT NULL IDENTITY,
    [S003_ID] int NOT NULL,
    [S004_ChildID] int NOT NULL,
    [S004_Descricao] nvarchar(200) NOT NULL,
    [S004_Rotulo] nvarchar(200) NOT NULL,
    [Icone] nvarchar(50) NULL,
    CONSTRAINT [PK_S004_Recursos] PRIMARY KEY ([S004_ID]),
    CONSTRAINT [FK_S004_Recursos_S003_Modulos_S003_ID] FOREIGN KEY ([S003_ID]) REFERENCES [S003_Modulos] ([S003_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [NotasFiscais_Movimentos] (
    [Codigo] int NOT NULL IDENTITY,
    [Codigo_Cliente] int NULL,
    [DataHora_Movimento] datetime2 NULL,
    [Codigo_Modelo] nvarchar(6) NULL,
    [Numero_Nota_Fiscal] int NOT NULL,
    [S010_ID] nvarchar(6) NULL,
    [IsEstornado] bit NOT NULL,
    [ValorBaseCalculoICMSRetido] decimal(19,4) NOT NULL,
    [ValorICMSRetido] decimal(19,4) NOT NULL,
    [IsAgrupadoPorValorVenda] bit NOT NULL,
    [KM] int NOT NULL,
    [Placa] nvarchar(8) NULL,
    [DadosAdicionais] ntext NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [ValorBaseDeCalculoDoICMS] decimal(19,4) NOT NULL,
    [ValorDoICMS] decimal(19,4) NOT NULL,
    [ValorFrete] decimal(19,4) NOT NULL,
    [ValorSeguro] decimal(19,4) NOT NULL,
    [ValorDesconto] decimal(19,4) NOT NULL,
    [ValorOutrasDespesasAcessorias] decimal(19,4) NOT NULL,
    [ValorIPI] decimal(19,4) NOT NULL,
    [ValorTotalDosProdutos] decimal(19,4) NOT NULL,
    [ValorTotalDaNota] decimal(19,4) NOT NULL,
    [ValorDePauta_VU] decimal(19,4) NOT NULL,
    [ValorDePauta_TaxaDoICMS] float NOT NULL,
    [IsImprimirDataHoraSaida] bit NOT NULL,
    [IsSelecionar] bit NOT NULL,
    [JustificativaDeCancelamento] ntext NULL,
    [DataHora_Cancelamento] datetime2 NULL,
    [IsNFAvulsa] bit NOT NULL,
    [Observacao] ntext NULL,
    [IsEntrada] bit NOT NULL,
    [Finalidade] smallint NOT NULL,
    [IsDenegada] bit NOT NULL,
    [ProtocoloCancelamentoExtemporaneo] nvarchar(17) NULL,
    [IsEmissaoPropria] bit NOT NULL,
    [NFTerceiro_Serie] nvarchar(3) NULL,
    [NFTerceiro_Modelo] nvarchar(2) NULL,
    [CodigoAleatorio] nvarchar(8) NULL,
    [ChaveAutenticacaoFidelizacao] nvarchar(250) NULL,
    [JsonFidelidade] nvarchar(max) NULL,
    [SynchFidelidade_Stamp] datetime2 NULL,
    CONSTRAINT [PK_NotasFiscais_Movimentos] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_NotasFiscais_Movimentos_Modelo - Notas Fiscais_Codigo_Modelo] FOREIGN KEY ([Codigo_Modelo]) REFERENCES [Modelo - Notas Fiscais] ([Código]),
    CONSTRAINT [FK_NotasFiscais_Movimentos_NotasFiscais_Clientes_Codigo_Cliente] FOREIGN KEY ([Codigo_Cliente]) REFERENCES [NotasFiscais_Clientes] ([Codigo]),
    CONSTRAINT [FK_NotasFiscais_Movimentos_S010_CFOP_S010_ID] FOREIGN KEY ([S010_ID]) REFERENCES [S010_CFOP] ([S010_ID])
);
GO


CREATE TABLE [T043_CT_Modal_InfAdicionais] (
    [T043_ID] int NOT NULL IDENTITY,
    [T022_ID] int NOT NULL,
    [T043_TipoReg] int NULL,
    [T043_Aquaviario_Identificacao] nvarchar(20) NULL,
    [T043_Aquaviario_Nome] nvarchar(60) NULL,
    [T043_Ferroviario_PesoBC] float NULL,
    [T043_Ferroviario_PesoR] float NULL,
    [T043_Ferroviario_TU] float NULL,
    [T043_Ferroviario_TipoVagao] nvarchar(3) NULL,
    [T043_Ferroviario_Serie] nvarchar(3) NULL,
    [T043_Ferroviario_Sequencia] nvarchar(3) NULL,
    [T043_Ferroviario_NumeroVagao] nvarchar(8) NULL,
    [T043_Rodoviario_Serie] nvarchar(50) NULL,
    [T043_Rodoviario_Numero] nvarchar(50) NULL,
    [T043_Rodoviario_DataEmissao] datetime2 NULL,
    [T043_Rodoviario_Doc] nvarchar(18) NULL,
    [T043_Rodoviario_CNPJ] nvarchar(18) NULL,
    [T043_Rodoviario_UF] nvarchar(2) NULL,
    [T043_Rodoviario_IE] nvarchar(20) NULL,
    [T043_Rodoviario_Telefone] nvarchar(20) NULL,
    [T042_Rodoviario_Valor] float NULL,
    [T043_Rodoviario_CodigoInterno] nvarchar(15) NULL,
    [T043_Rodoviario_Contratante] nvarchar(max) NULL,
    CONSTRAINT [PK_T043_CT_Modal_InfAdicionais] PRIMARY KEY ([T043_ID]),
    CONSTRAINT [FK_T043_CT_Modal_InfAdicionais_T022_CT_Modal_T022_ID] FOREIGN KEY ([T022_ID]) REFERENCES [T022_CT_Modal] ([T022_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [T052_CT_Veiculos] (
    [T052_ID] int NOT NULL IDENTITY,
    [T022_ID] int NOT NULL,
    [T052_TipoVeiculo] nvarchar(50) NOT NULL,
    [T052_TipoRodado] nvarchar(50) NULL,
    [T052_TipoCarroceria] nvarchar(50) NOT NULL,
    [T052_CodigoInterno] nvarchar(10) NOT NULL,
    [T052_Placa] nvarchar(4) NULL,
    [T052_Renavam] nvarchar(18) NULL,
    [T052_Tara] float NOT NULL,
    [T052_CapKG] float NOT NULL,
    [T052_CapM3] float NOT NULL,
    [T052_Condutor_CpfCnpj] nvarchar(18) NULL,
    [T052_Condutor_Nome] nvarchar(60) NULL,
    [T052_UF] nvarchar(2) NOT NULL,
    CONSTRAINT [PK_T052_CT_Veiculos] PRIMARY KEY ([T052_ID]),
    CONSTRAINT [FK_T052_CT_Veiculos_T022_CT_Modal_T022_ID] FOREIGN KEY ([T022_ID]) REFERENCES [T022_CT_Modal] ([T022_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [C001_Clientes_DiasDeFaturamento] (
    [C001_Dia] int NOT NULL,
    [IDCliente] nvarchar(6) NOT NULL,
    CONSTRAINT [PK_C001_Clientes_DiasDeFaturamento] PRIMARY KEY ([C001_Dia], [IDCliente]),
    CONSTRAINT [FK_C001_Clientes_DiasDeFaturamento_Clientes_IDCliente] FOREIGN KEY ([IDCliente]) REFERENCES [Clientes] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [C011_Clientes_AutorizadosDownloadXML] (
    [C011_Id] nvarchar(18) NOT NULL,
    [Cliente_Id] nvarchar(6) NULL,
    [C011_Nome] nvarchar(40) NOT NULL,
    CONSTRAINT [PK_C011_Clientes_AutorizadosDownloadXML] PRIMARY KEY ([C011_Id]),
    CONSTRAINT [FK_C011_Clientes_AutorizadosDownloadXML_Clientes_Cliente_Id] FOREIGN KEY ([Cliente_Id]) REFERENCES [Clientes] ([Código])
);
GO


CREATE TABLE [Dependentes] (
    [ID] int NOT NULL IDENTITY,
    [Cliente] nvarchar(6) NULL,
    [Nome] nvarchar(60) NULL,
    [Placa] nvarchar(9) NULL,
    [Veículo] nvarchar(60) NULL,
    [Senha] nvarchar(30) NULL,
    [CPFCNPJ] nvarchar(18) NULL,
    [IE] nvarchar(18) NULL,
    [RG] nvarchar(18) NULL,
    [Arquivo_Morto] bit NOT NULL,
    [IDIdentFID] nvarchar(20) NULL,
    CONSTRAINT [PK_Dependentes] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_Dependentes_Clientes_Cliente] FOREIGN KEY ([Cliente]) REFERENCES [Clientes] ([Código])
);
GO


CREATE TABLE [Faturas] (
    [Código] int NOT NULL IDENTITY,
    [Cliente] nvarchar(6) NULL,
    [Conta_Corrente] nvarchar(3) NULL,
    [Data] datetime2 NULL,
    [Imprimir] bit NULL,
    [Saldo_Anterior] money NULL,
    [Saldo_Atual] money NULL,
    CONSTRAINT [PK_Faturas] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Faturas_Clientes_Cliente] FOREIGN KEY ([Cliente]) REFERENCES [Clientes] ([Código])
);
GO


CREATE TABLE [Movimentações em Vendas] (
    [Código] int NOT NULL IDENTITY,
    [Código_ECF] int NULL,
    [Código_Produto] nvarchar(14) NOT NULL,
    [Código_Venda] int NULL,
    [Cupom_Complementar] bit NULL,
    [Data_Movimento] datetime2 NULL,
    [Descrição] nvarchar(60) NULL,
    [ECF] bit NULL,
    [Estornado] bit NULL,
    [Forma_Pagto] nvarchar(10) NULL,
    [Funcionário] nvarchar(6) NULL,
    [Hora_Movimento] datetime2 NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Número_Documento] int NULL,
    [Qtde] float NULL,
    [Tanque] nvarchar(3) NULL,
    [Terceiros] bit NULL,
    [Tipo] nvarchar(1) NULL,
    [Transferência] bit NULL,
    [Valor_Acrescimo] float NULL,
    [Valor_Desconto] float NULL,
    [Valor_Custo] float NULL,
    [Valor_Venda] float NULL,
    [NF] bit NULL,
    [Número_NF] int NULL,
    [Automação] bit NULL,
    [Código_Ítem] int NULL,
    [Situação_Tributária] nvarchar(2) NULL,
    [Alíquota] float NULL,
    [Data_ECF] datetime2 NOT NULL,
    [Cliente] nvarchar(6) NULL,
    [CPF_CNPJ] nvarchar(18) NULL,
    [Placa] nvarchar(10) NULL,
    [ValorDiferencaArredondamento] float NULL,
    [LeituraDoEncerrante] float NOT NULL,
    [IAT] nvarchar(1) NOT NULL,
    [IPPT] nvarchar(1) NOT NULL,
    [Unidade] nvarchar(6) NOT NULL,
    [CCF] int NULL,
    [GNF] int NULL,
    [IsEstornado] bit NOT NULL,
    [NomeDoCliente] nvarchar(100) NULL,
    [ValorAcrescimoNoItem] float NULL,
    [ValorDescontoNoItem] float NULL,
    [TotalizadorParcial] nvarchar(20) NULL,
    [IsServico] bit NOT NULL,
    [IsCanceladoAntesDeTotalizado] bit NOT NULL,
    [Valor_Unitario] float NOT NULL,
    [NFConsumidor_Modelo] nvarchar(2) NULL,
    [NFConsumidor_Serie] nvarchar(3) NULL,
    [NFConsumidor_SubSerie] nvarchar(2) NULL,
    [ValorCOFINS] decimal(19,4) NOT NULL,
    [ValorPIS] decimal(19,4) NOT NULL,
    [IDProduto] nvarchar(14) NULL,
    [IDIdentFID] nvarchar(20) NULL,
    [S017_ID] nvarchar(3) NULL,
    [S018_ID] nvarchar(10) NULL,
    [AL_IBS] float NOT NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [AL_CBS] float NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [AL_IS] float NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [CST_ICMS] nvarchar(2) NULL,
    [CST_PISCOFINS] nvarchar(2) NULL,
    [Aliquota_PIS] float NULL,
    [Aliquota_COFINS] float NULL,
    [Aliquota_IPI] float NULL,
    [Aliquota_ICMS_ST] float NULL,
    [BaseDeCalculo_ICMS] decimal(19,4) NULL,
    [BaseDeCalculo_ICMS_ST] decimal(19,4) NULL,
    [BaseDeCalculo_PIS] decimal(19,4) NULL,
    [BaseDeCalculo_COFINS] decimal(19,4) NULL,
    [Valor_ICMS] decimal(19,4) NULL,
    [Valor_ICMS_ST] decimal(19,4) NULL,
    [Valor_IPI] decimal(19,4) NULL,
    [ValorDePauta] decimal(19,4) NULL,
    [TaxaDoICMSDePauta] float NULL,
    [S010_ID] nvarchar(6) NULL,
    [BC_IPI] decimal(19,4) NULL,
    [VL_Frete] decimal(19,4) NULL,
    [VL_Seguro] decimal(19,4) NULL,
    [VL_Outras] decimal(19,4) NULL,
    [IsMovimentacaoFisicaDoEstoque] bit NULL,
    [CST_COFINS] nvarchar(2) NULL,
    [IsClienteEspecial] bit NOT NULL,
    [ValorUnitarioClienteEspecial] decimal(19,4) NOT NULL,
    [IDClienteEspecial] nvarchar(6) NULL,
    [ValorTotalImpostos] decimal(19,4) NOT NULL,
    [Valor_Acrescimo_SemRateio] float NULL,
    [Valor_Desconto_SemRateio] float NULL,
    [IsNFAvulsa] bit NOT NULL,
    [IsChecked] bit NULL,
    [IsPDVSpooling] bit NULL,
    [ValorTotalImpostos_Federal] decimal(19,4) NULL,
    [ValorTotalImpostos_Estadual] decimal(19,4) NULL,
    [ValorTotalImpostos_Municipal] decimal(19,4) NULL,
    [ValorTotalImpostos_Importacao] decimal(19,4) NULL,
    [IsNFTerceiro] bit NOT NULL,
    [IsPDVChecked] bit NULL,
    [ValorUnitarioTerceiro] decimal(19,4) NULL,
    [IDCaixa] int NULL,
    [VlAdRem] money NULL,
    [AliquotaIrrf] decimal(19,4) NULL,
    [ValorIrrf] decimal(19,4) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Movimentações em Vendas] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas_C003_UnidadesDeMedida_Unidade] FOREIGN KEY ([Unidade]) REFERENCES [C003_UnidadesDeMedida] ([C003_Unidade]) ON DELETE CASCADE,
    CONSTRAINT [FK_Movimentações em Vendas_Clientes_Cliente] FOREIGN KEY ([Cliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas_Impressoras Fiscais_Código_ECF] FOREIGN KEY ([Código_ECF]) REFERENCES [Impressoras Fiscais] ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas_S010_CFOP_S010_ID] FOREIGN KEY ([S010_ID]) REFERENCES [S010_CFOP] ([S010_ID]),
    CONSTRAINT [FK_Movimentações em Vendas_S017_CST_IBSCBS_S017_ID] FOREIGN KEY ([S017_ID]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_Movimentações em Vendas_S018_CT_IBSCBS_S018_ID] FOREIGN KEY ([S018_ID]) REFERENCES [S018_CT_IBSCBS] ([S018_ID])
);
GO


CREATE TABLE [Modelo - Boletos Bancários] (
    [Código] nvarchar(6) NOT NULL,
    [Conta_Corrente] nvarchar(3) NULL,
    [Descrição] nvarchar(50) NULL,
    [Texto_Instrução_1] nvarchar(50) NULL,
    [Texto_Instrução_2] nvarchar(50) NULL,
    [Texto_Instrução_3] nvarchar(50) NULL,
    [Texto_Instrução_4] nvarchar(50) NULL,
    [Texto_Instrução_5] nvarchar(50) NULL,
    [NumeroContrato] nvarchar(20) NOT NULL,
    [Carteira] nvarchar(10) NOT NULL,
    [TipoDeJuro] nvarchar(1) NOT NULL,
    [TV_Juros] float NOT NULL,
    [TV_Mora] float NOT NULL,
    [OutrasInstrucoes] nvarchar(max) NOT NULL,
    [PrazoMaximoEmDiasParaVecto] int NOT NULL,
    [PrazoSugerirEmDiasParaVecto] int NOT NULL,
    [Convenio] int NOT NULL,
    [IsConverterPercentualEmValorNaImpressao] bit NOT NULL,
    [Taxa_Administracao] float NOT NULL,
    [IsGeraInstrucaoProtesto] bit NOT NULL,
    [Desativado] bit NULL,
    [CarenciaParaProtesto] int NULL,
    [IsFazerBaixaAutomatica] bit NOT NULL,
    [CarenciaParaBaixa] int NOT NULL,
    CONSTRAINT [PK_Modelo - Boletos Bancários] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Modelo - Boletos Bancários_Contas Correntes_Conta_Corrente] FOREIGN KEY ([Conta_Corrente]) REFERENCES [Contas Correntes] ([Código])
);
GO


CREATE TABLE [Cartões de Crédito] (
    [Código] int NOT NULL IDENTITY,
    [Descrição] nvarchar(30) NULL,
    [IDFornecedor] nvarchar(6) NULL,
    [Conta_Corrente] nvarchar(3) NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Plano_Conta_Juros] nvarchar(12) NULL,
    [Rede] nvarchar(50) NULL,
    [Desativado] bit NOT NULL,
    [IsCartaoDeDebito] bit NOT NULL,
    [IsFrota] bit NOT NULL,
    [IsPix] bit NOT NULL,
    [IsCarteiraDigital] bit NOT NULL,
    [OperadoraDigital] int NULL,
    [Integradora] int NULL,
    [S051_ID] nvarchar(2) NULL,
    [S019_Id] nvarchar(5) NULL,
    CONSTRAINT [PK_Cartões de Crédito] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Cartões de Crédito_Contas Correntes_Conta_Corrente] FOREIGN KEY ([Conta_Corrente]) REFERENCES [Contas Correntes] ([Código]),
    CONSTRAINT [FK_Cartões de Crédito_Fornecedores_IDFornecedor] FOREIGN KEY ([IDFornecedor]) REFERENCES [Fornecedores] ([Código]),
    CONSTRAINT [FK_Cartões de Crédito_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Cartões de Crédito_Plano de Contas_Plano_Conta_Juros] FOREIGN KEY ([Plano_Conta_Juros]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Cartões de Crédito_S019_CartaoTipoDF_S019_Id] FOREIGN KEY ([S019_Id]) REFERENCES [S019_CartaoTipoDF] ([S019_Id]),
    CONSTRAINT [FK_Cartões de Crédito_S051_BandeirasCartaoParaNFCe_S051_ID] FOREIGN KEY ([S051_ID]) REFERENCES [S051_BandeirasCartaoParaNFCe] ([S051_ID])
);
GO


CREATE TABLE [Entradas Combustíveis] (
    [Código] int NOT NULL IDENTITY,
    [Data_Movimento] datetime2 NULL,
    [Fornecedor] nvarchar(6) NULL,
    [Número_Nota_Fiscal] nvarchar(15) NULL,
    [Terceiros] nvarchar(6) NULL,
    [Valor_Cheque] money NULL,
    [Valor_Dinheiro] money NULL,
    [Valor_Duplicata] money NULL,
    [Valor_Frete] money NULL,
    [Valor_Total] money NULL,
    [Modelo] nvarchar(2) NULL,
    [Serie] nvarchar(3) NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [Base_Calculo_ICMS] money NULL,
    [Valor_ICMS] money NULL,
    [Valor_Isenta_NTributada] money NULL,
    [Base_Calculo_ICMS_Retido] money NULL,
    [Valor_ICMS_Retido] money NULL,
    [Total_Produtos] money NULL,
    [Valor_Seguro] money NULL,
    [Valor_Outras_Despesas_Acessorias] money NULL,
    [Valor_IPI] money NULL,
    [Hora] datetime2 NULL,
    [DataEmissao] datetime2 NULL,
    [DataEscrituracao] datetime2 NULL,
    [SubSerie] nvarchar(10) NULL,
    [ModalidadeFrete] nvarchar(1) NULL,
    [BC_COFINS] money NOT NULL,
    [BC_PIS] money NOT NULL,
    [VL_COFINS] money NOT NULL,
    [VL_PIS] money NOT NULL,
    [Valor_Desconto] money NOT NULL,
    [TipoDeFrete] int NOT NULL,
    [TipoDeCTe] nvarchar(1) NOT NULL,
    [InformacoesComplementares] nvarchar(1000) NULL,
    [ObservacoesFiscais] nvarchar(1000) NULL,
    [ChaveNFe] nvarchar(44) NOT NULL,
    [ObservacoesEntrada] nvarchar(1000) NULL,
    [Valor_ChequeTerceiro] money NOT NULL,
    [FinalidadeNF] int NOT NULL,
    [BC_ICMS_SN] money NOT NULL,
    [VL_ICMS_SN] money NOT NULL,
    [IsDocExtemporaneo] bit NOT NULL,
    [IsVlFreteNoTotalNF] bit NOT NULL,
    CONSTRAINT [PK_Entradas Combustíveis] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Entradas Combustíveis_Fornecedores_Fornecedor] FOREIGN KEY ([Fornecedor]) REFERENCES [Fornecedores] ([Código])
);
GO


CREATE TABLE [Entradas Produtos] (
    [Código] int NOT NULL IDENTITY,
    [Data_Movimento] datetime2 NULL,
    [Fornecedor] nvarchar(6) NULL,
    [Número_Nota_Fiscal] nvarchar(15) NULL,
    [Plano_Contas_Despesas] nvarchar(max) NULL,
    [Plano_Contas_Valores] nvarchar(max) NULL,
    [Valor_Cheque] money NULL,
    [Valor_Dinheiro] money NULL,
    [Valor_Duplicata] money NULL,
    [Valor_Frete] money NULL,
    [Valor_Produtos_Internos] money NULL,
    [Valor_Total] money NULL,
    [Código_Gestão] int NULL,
    [Modelo] nvarchar(2) NULL,
    [Serie] nvarchar(3) NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [Base_Calculo_ICMS] money NULL,
    [Valor_ICMS] money NULL,
    [Valor_Isenta_NTributada] money NULL,
    [Base_Calculo_ICMS_Retido] money NULL,
    [Valor_ICMS_Retido] money NULL,
    [Total_Produtos] money NULL,
    [Valor_Seguro] money NULL,
    [Valor_Outras_Despesas_Acessorias] money NULL,
    [Valor_IPI] money NULL,
    [Hora] datetime2 NULL,
    [DataEmissao] datetime2 NULL,
    [DataEscrituracao] datetime2 NULL,
    [SubSerie] nvarchar(10) NULL,
    [ModalidadeFrete] nvarchar(1) NULL,
    [BC_COFINS] money NOT NULL,
    [BC_PIS] money NOT NULL,
    [VL_COFINS] money NOT NULL,
    [VL_PIS] money NOT NULL,
    [Valor_Desconto] money NOT NULL,
    [TipoDeFrete] int NOT NULL,
    [TipoDeCTe] nvarchar(1) NOT NULL,
    [InformacoesComplementares] nvarchar(1000) NULL,
    [ObservacoesFiscais] nvarchar(1000) NULL,
    [ChaveNFe] nvarchar(44) NOT NULL,
    [ObservacoesEntrada] nvarchar(1000) NULL,
    [Valor_ChequeTerceiro] money NOT NULL,
    [FinalidadeNF] int NOT NULL,
    [BC_ICMS_SN] money NOT NULL,
    [VL_ICMS_SN] money NOT NULL,
    [IsDocExtemporaneo] bit NOT NULL,
    [IsVlFreteNoTotalNF] bit NOT NULL,
    CONSTRAINT [PK_Entradas Produtos] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Entradas Produtos_Fornecedores_Fornecedor] FOREIGN KEY ([Fornecedor]) REFERENCES [Fornecedores] ([Código])
);
GO


CREATE TABLE [T016_NFeEntradaCAB] (
    [T016_IDNF] int NOT NULL IDENTITY,
    [T016_IDFornecedor] nvarchar(6) NOT NULL,
    [T016_cNF] int NOT NULL,
    [S010_Id] nvarchar(6) NOT NULL,
    [T016_Emissao] datetime2 NOT NULL,
    [T016_Saida] datetime2 NOT NULL,
    [T016_Serie] nvarchar(3) NOT NULL,
    [T016_Modelo] nvarchar(2) NOT NULL,
    [T016_modFrete] int NOT NULL,
    [T016_BC_IBS] money NOT NULL,
    [T016_VL_IBS] money NOT NULL,
    [T016_BC_CBS] money NOT NULL,
    [T016_VL_CBS] money NOT NULL,
    [T016_BC_IS] money NOT NULL,
    [T016_VL_IS] money NOT NULL,
    [T016_vBaseICMS] float NOT NULL,
    [T016_vICMS] float NOT NULL,
    [T016_vBaseICMSST] float NOT NULL,
    [T016_vICMSST] float NOT NULL,
    [T016_vDesconto] float NOT NULL,
    [T016_vFrete] float NOT NULL,
    [T016_vIPI] float NOT NULL,
    [T016_vII] float NOT NULL,
    [T016_vPIS] float NOT NULL,
    [T016_vCOFINS] float NOT NULL,
    [T016_vProduto] float NOT NULL,
    [T016_vOutros] float NOT NULL,
    [T016_vSeguro] float NOT NULL,
    [T016_vTotalNF] float NOT NULL,
    [T016_ChaveAcesso] nvarchar(44) NOT NULL,
    [T016_Situacao] smallint NOT NULL,
    [T016_XML] xml NOT NULL,
    [T016_nNF] nvarchar(9) NOT NULL,
    [T016_infCpl] nvarchar(max) NULL,
    [T016_infFisco] nvarchar(max) NULL,
    [T016_finNFe] int NOT NULL,
    [T016_NSU] nvarchar(15) NULL,
    [T016_BC_ICMS_SN] money NOT NULL,
    [T016_VL_ICMS_SN] money NOT NULL,
    CONSTRAINT [PK_T016_NFeEntradaCAB] PRIMARY KEY ([T016_IDNF]),
    CONSTRAINT [FK_T016_NFeEntradaCAB_Fornecedores_T016_IDFornecedor] FOREIGN KEY ([T016_IDFornecedor]) REFERENCES [Fornecedores] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Códigos de Vendas] (
    [Código] int NOT NULL IDENTITY,
    [Data] datetime2 NULL,
    [IDFuncionario] nvarchar(6) NULL,
    [IDECF] int NULL,
    [IDCaixa] int NULL,
    CONSTRAINT [PK_Códigos de Vendas] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Códigos de Vendas_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Códigos de Vendas_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]),
    CONSTRAINT [FK_Códigos de Vendas_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código])
);
GO


CREATE TABLE [R013_ControleTurnoPorFuncionario] (
    [IDFuncionario] nvarchar(6) NOT NULL,
    [IDCaixa] nvarchar(3) NOT NULL,
    CONSTRAINT [PK_R013_ControleTurnoPorFuncionario] PRIMARY KEY ([IDFuncionario], [IDCaixa]),
    CONSTRAINT [FK_R013_ControleTurnoPorFuncionario_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_R013_ControleTurnoPorFuncionario_Turnos_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Turnos] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [S001_LoginInfo] (
    [S001_ID] int NOT NULL IDENTITY,
    [Código] nvarchar(6) NULL,
    [S001_IsAdministrador] bit NOT NULL,
    [S001_IsDesativado] bit NOT NULL,
    [S001_NomeDeUsuario] nvarchar(20) NOT NULL,
    [S001_Senha] nvarchar(30) NOT NULL,
    [S001_LembreteDeSenha] nvarchar(100) NULL,
    CONSTRAINT [PK_S001_LoginInfo] PRIMARY KEY ([S001_ID]),
    CONSTRAINT [FK_S001_LoginInfo_Funcionários_Código] FOREIGN KEY ([Código]) REFERENCES [Funcionários] ([Código])
);
GO


CREATE TABLE [SubGrupos] (
    [Código] int NOT NULL IDENTITY,
    [Descrição] nvarchar(25) NULL,
    [Grupo] int NULL,
    CONSTRAINT [PK_SubGrupos] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_SubGrupos_Grupos_Grupo] FOREIGN KEY ([Grupo]) REFERENCES [Grupos] ([Código])
);
GO


CREATE TABLE [NotasFiscais_Itens] (
    [Codigo_NF] int NOT NULL,
    [Codigo_Venda] int NOT NULL,
    CONSTRAINT [PK_NotasFiscais_Itens] PRIMARY KEY ([Codigo_NF], [Codigo_Venda]),
    CONSTRAINT [FK_NotasFiscais_Itens_NotasFiscais_Movimentos_Codigo_NF] FOREIGN KEY ([Codigo_NF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE
);
GO


CREATE TABLE [T008_Nfe_Solicitacoes] (
    [T008_IDNF] int NOT NULL,
    [T008_Tipo] int NOT NULL,
    [T008_Estacao] nvarchar(450) NOT NULL,
    [T008_DataHora] datetime2 NOT NULL,
    [T008_NumeroTentativas] int NOT NULL,
    [T008_MensagemErro] nvarchar(4000) NULL,
    [T008_XML] xml NULL,
    [T008_ChaveAcesso] nvarchar(47) NULL,
    [T008_IsPrintDANFE] bit NOT NULL,
    [T008_Modelo] nvarchar(2) NULL,
    [T008_IsContingenciaOffLine] bit NOT NULL,
    [T008_Danfe] varbinary(max) NULL,
    [T008_CCe] varbinary(max) NULL,
    [T008_Destinatarios] nvarchar(max) NULL,
    [T008_UsuarioSO] nvarchar(40) NULL,
    CONSTRAINT [PK_T008_Nfe_Solicitacoes] PRIMARY KEY ([T008_IDNF], [T008_Tipo], [T008_Estacao]),
    CONSTRAINT [FK_T008_Nfe_Solicitacoes_NotasFiscais_Movimentos_T008_IDNF] FOREIGN KEY ([T008_IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE
);
GO


CREATE TABLE [T009_Nfe_Retornos] (
    [T009_IDNF] int NOT NULL,
    [T009_NumeroTentativas] int NOT NULL,
    [T009_DataHora_Solicitacao] datetime2 NOT NULL,
    [T009_DataHora_Retorno] datetime2 NOT NULL,
    [T009_NumeroImpressoes] int NOT NULL,
    [T009_ChaveAcesso] nvarchar(47) NULL,
    [T009_Protocolo] nvarchar(17) NULL,
    [T009_Danfe] varbinary(max) NULL,
    [T009_CCe] varbinary(max) NULL,
    [T009_Modelo] nvarchar(2) NOT NULL,
    [T009_IsContingenciaOffLine] bit NOT NULL,
    [T009_Estacao] nvarchar(250) NULL,
    [T009_UsuarioSO] nvarchar(40) NULL,
    [T009_QrCodeParams] nvarchar(max) NULL,
    [T009_dtVerificacao] datetime2 NULL,
    [T009_dtAtualizacaoStatusDFe] datetime2 NULL,
    [T009_QRCode] varbinary(max) NULL,
    [T009_XML_Zip] varbinary(max) NULL,
    CONSTRAINT [PK_T009_Nfe_Retornos] PRIMARY KEY ([T009_IDNF]),
    CONSTRAINT [FK_T009_Nfe_Retornos_NotasFiscais_Movimentos_T009_IDNF] FOREIGN KEY ([T009_IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE
);
GO


CREATE TABLE [T013_NFSaida_Transportadores] (
    [T013_ID] int NOT NULL IDENTITY,
    [IDNF] int NOT NULL,
    [T013_ModalidadeDoFrete] int NULL,
    [T013_Transportador_Bairro] nvarchar(60) NULL,
    [T013_Transportador_CEP] nvarchar(10) NULL,
    [T013_Transportador_CodigoANTT] nvarchar(20) NULL,
    [T013_Transportador_Complemento] nvarchar(60) NULL,
    [T013_Transportador_CPFCNPJ] nvarchar(18) NULL,
    [T013_Transportador_Endereco] nvarchar(100) NULL,
    [T013_Transportador_IE] nvarchar(30) NULL,
    [T013_Transportador_Municipio] nvarchar(60) NULL,
    [T013_Transportador_Numero] nvarchar(10) NULL,
    [T013_Transportador_Placa] nvarchar(8) NULL,
    [T013_Transportador_PlacaUF] nvarchar(2) NULL,
    [T013_Transportador_RazaoSocial] nvarchar(100) NULL,
    [T013_Transportador_UF] nvarchar(2) NULL,
    [T013_Volume_Especie] nvarchar(60) NULL,
    [T013_Volume_Marca] nvarchar(60) NULL,
    [T013_Volume_Numero] nvarchar(60) NULL,
    [T013_Volume_PesoBruto] float NULL,
    [T013_Volume_PesoLiquido] float NULL,
    [T013_Volume_Quantidade] int NULL,
    CONSTRAINT [PK_T013_NFSaida_Transportadores] PRIMARY KEY ([T013_ID]),
    CONSTRAINT [FK_T013_NFSaida_Transportadores_NotasFiscais_Movimentos_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE
);
GO


CREATE TABLE [T014_NFSaida_CFReferenciado] (
    [T014_ID] int NOT NULL IDENTITY,
    [IDECF] int NOT NULL,
    [IDNF] int NOT NULL,
    [T014_COO] int NOT NULL,
    [T014_DataDeEmissao] datetime2 NOT NULL,
    CONSTRAINT [PK_T014_NFSaida_CFReferenciado] PRIMARY KEY ([T014_ID]),
    CONSTRAINT [FK_T014_NFSaida_CFReferenciado_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_T014_NFSaida_CFReferenciado_NotasFiscais_Movimentos_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE
);
GO


CREATE TABLE [T023_CTe] (
    [T023_ID] int NOT NULL IDENTITY,
    [IDNF] int NOT NULL,
    [T022_ID] int NULL,
    [T023_IDFuncionario] nvarchar(6) NULL,
    [T023_Uf_Emissao] nvarchar(2) NULL,
    [T023_Municipio_Emissao] nvarchar(60) NULL,
    [T023_Uf_InicioServico] nvarchar(2) NULL,
    [T023_Municipio_InicioServico] nvarchar(60) NULL,
    [T023_Uf_FinalServico] nvarchar(2) NULL,
    [T023_Municipio_FinalServico] nvarchar(60) NULL,
    [T023_IDServico] int NULL,
    [T023_IsRecebedorRetira] bit NULL,
    [T023_DetalheRetirada] nvarchar(160) NULL,
    [T023_IsIndicadorCteGlobalizado] bit NULL,
    [T023_Tomador_ID] nvarchar(60) NULL,
    [T023_Tomador_Indicador] nvarchar(60) NULL,
    [T023_Tomador_IDEntidade] int NULL,
    [T023_Remetente_IDEntidade] int NULL,
    [T023_Expedidor_IDEntidade] int NULL,
    [T023_Recebedor_IDEntidade] int NULL,
    [T023_CaracteristicaAdicionalTransporte] nvarchar(15) NULL,
    [T023_CaracteristicaAdicionalServico] nvarchar(30) NULL,
    [T023_Origem] nvarchar(60) NULL,
    [T023_Destino] nvarchar(60) NULL,
    [T023_CodigoRotaEntrega] nvarchar(10) NULL,
    [T023_PrevisaoData] int NULL,
    [T023_PrevisaoData_Inicio] datetime2 NULL,
    [T023_PrevisaoData_Final] datetime2 NULL,
    [T023_PrevisaoHora] int NULL,
    [T023_PrevisaoHora_Inicio] datetime2 NULL,
    [T023_PrevisaoHora_Final] datetime2 NULL,
    [T023_Servicos_CstIcms] nvarchar(100) NULL,
    [T023_Servicos_Aliq_Icms] float NULL,
    [T023_Servicos_Aliq_ReducaoBc] float NULL,
    [T023_Normal_ProdutoPredominante] nvarchar(60) NULL,
    [T023_Normal_ValorCarga] float NULL,
    [T023_Outros_ChaveAcesso] nvarchar(44) NULL,
    [T023_Substituicao_Tomador_IDTipo] int NOT NULL,
    [S017_ID] nvarchar(3) NULL,
    [S018_ID] nvarchar(10) NULL,
    [T023_BC_CBS] money NOT NULL,
    [T023_AL_CBS] decimal(18,4) NOT NULL,
    [T023_VL_CBS] money NOT NULL,
    [T023_AL_IBS] decimal(18,4) NOT NULL,
    [T023_VL_IBS] money NOT NULL,
    CONSTRAINT [PK_T023_CTe] PRIMARY KEY ([T023_ID]),
    CONSTRAINT [FK_T023_CTe_Funcionários_T023_IDFuncionario] FOREIGN KEY ([T023_IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_T023_CTe_NotasFiscais_Clientes_T023_Expedidor_IDEntidade] FOREIGN KEY ([T023_Expedidor_IDEntidade]) REFERENCES [NotasFiscais_Clientes] ([Codigo]),
    CONSTRAINT [FK_T023_CTe_NotasFiscais_Clientes_T023_Recebedor_IDEntidade] FOREIGN KEY ([T023_Recebedor_IDEntidade]) REFERENCES [NotasFiscais_Clientes] ([Codigo]),
    CONSTRAINT [FK_T023_CTe_NotasFiscais_Clientes_T023_Remetente_IDEntidade] FOREIGN KEY ([T023_Remetente_IDEntidade]) REFERENCES [NotasFiscais_Clientes] ([Codigo]),
    CONSTRAINT [FK_T023_CTe_NotasFiscais_Clientes_T023_Tomador_IDEntidade] FOREIGN KEY ([T023_Tomador_IDEntidade]) REFERENCES [NotasFiscais_Clientes] ([Codigo]),
    CONSTRAINT [FK_T023_CTe_NotasFiscais_Movimentos_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE,
    CONSTRAINT [FK_T023_CTe_S017_CST_IBSCBS_S017_ID] FOREIGN KEY ([S017_ID]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_T023_CTe_S018_CT_IBSCBS_S018_ID] FOREIGN KEY ([S018_ID]) REFERENCES [S018_CT_IBSCBS] ([S018_ID]),
    CONSTRAINT [FK_T023_CTe_T022_CT_Modal_T022_ID] FOREIGN KEY ([T022_ID]) REFERENCES [T022_CT_Modal] ([T022_ID])
);
GO


CREATE TABLE [T024_MDFe] (
    [T024_ID] int NOT NULL IDENTITY,
    [IDNF] int NOT NULL,
    [T022_ID] int NULL,
    [T024_TipoEmissao] int NOT NULL,
    [T024_TipoTransporte] int NOT NULL,
    [T024_UF_Inicio] nvarchar(2) NULL,
    [T024_UF_Fim] nvarchar(2) NULL,
    [T024_UFs_Percurso] nvarchar(100) NULL,
    [T024_DataInicioViagem] datetime2 NULL,
    [T024_TipoCarga] int NULL,
    [T024_ProdutoPredominante] nvarchar(120) NULL,
    [T024_CepCarregamento] nvarchar(9) NULL,
    [T024_CepDescarregamento] nvarchar(9) NULL,
    [T024_QtdeCarga] decimal(18,4) NOT NULL,
    [T024_CodigoUnidadeMedida] int NOT NULL,
    [T024_QuantidadeCTe] int NOT NULL,
    [T024_QuantidadeNFe] int NOT NULL,
    [T024_QuantidadeMDFe] int NOT NULL,
    CONSTRAINT [PK_T024_MDFe] PRIMARY KEY ([T024_ID]),
    CONSTRAINT [FK_T024_MDFe_NotasFiscais_Movimentos_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE,
    CONSTRAINT [FK_T024_MDFe_T022_CT_Modal_T022_ID] FOREIGN KEY ([T022_ID]) REFERENCES [T022_CT_Modal] ([T022_ID])
);
GO


CREATE TABLE [C013_CartoesFidelidade] (
    [C013_ID] int NOT NULL IDENTITY,
    [C013_DataAdicao] datetime2 NOT NULL,
    [C013_DataDesativacao] datetime2 NULL,
    [C013_IDCliente] nvarchar(6) NOT NULL,
    [C013_IsDesativado] bit NOT NULL,
    [C013_NumeroCartao] nvarchar(120) NOT NULL,
    [C013_Observacao] ntext NULL,
    [S001_ID] int NULL,
    [IDDependente] int NULL,
    [C013_Arquivo_Morto] bit NOT NULL,
    CONSTRAINT [PK_C013_CartoesFidelidade] PRIMARY KEY ([C013_ID]),
    CONSTRAINT [FK_C013_CartoesFidelidade_Clientes_C013_IDCliente] FOREIGN KEY ([C013_IDCliente]) REFERENCES [Clientes] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_C013_CartoesFidelidade_Dependentes_IDDependente] FOREIGN KEY ([IDDependente]) REFERENCES [Dependentes] ([ID])
);
GO


CREATE TABLE [T006_CupomNominalPorMovimento] (
    [T006_ID] int NOT NULL IDENTITY,
    [T006_NomeCliente] nvarchar(100) NULL,
    [T006_Endereco] nvarchar(100) NULL,
    [T006_Numero] nvarchar(10) NULL,
    [T006_Complemento] nvarchar(100) NULL,
    [T006_CEP] nvarchar(10) NULL,
    [T006_Bairro] nvarchar(100) NULL,
    [T006_Telefone] nvarchar(15) NULL,
    [T006_UF] nvarchar(2) NULL,
    [T006_Municipio] nvarchar(100) NULL,
    [T006_CPFCNPJ] nvarchar(18) NULL,
    [T006_IE] nvarchar(15) NULL,
    [T006_Carro] nvarchar(50) NULL,
    [T006_KM] int NOT NULL,
    [T006_Placa] nvarchar(8) NULL,
    [T006_Media] float NULL,
    [T006_Motorista] nvarchar(50) NULL,
    [IDVenda] int NULL,
    [S010_ID] nvarchar(6) NULL,
    [IDNF] nvarchar(6) NULL,
    [T006_MensagemRodape] nvarchar(max) NULL,
    [T006_EMail] ntext NULL,
    [IDDependente] int NULL,
    CONSTRAINT [PK_T006_CupomNominalPorMovimento] PRIMARY KEY ([T006_ID]),
    CONSTRAINT [FK_T006_CupomNominalPorMovimento_Dependentes_IDDependente] FOREIGN KEY ([IDDependente]) REFERENCES [Dependentes] ([ID]),
    CONSTRAINT [FK_T006_CupomNominalPorMovimento_Modelo - Notas Fiscais_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [Modelo - Notas Fiscais] ([Código]),
    CONSTRAINT [FK_T006_CupomNominalPorMovimento_S010_CFOP_S010_ID] FOREIGN KEY ([S010_ID]) REFERENCES [S010_CFOP] ([S010_ID])
);
GO


CREATE TABLE [Faturas - Ítens] (
    [Código] int NOT NULL IDENTITY,
    [Código_Origem] int NULL,
    [Data] datetime2 NULL,
    [Fatura] int NULL,
    [Histórico] nvarchar(80) NULL,
    [Qtde] int NULL,
    [Valor_Crédito] money NULL,
    [Valor_Débito] money NULL,
    [Data_Vencimento] datetime2 NULL,
    [IDGestao] int NULL,
    CONSTRAINT [PK_Faturas - Ítens] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Faturas - Ítens_Faturas_Fatura] FOREIGN KEY ([Fatura]) REFERENCES [Faturas] ([Código])
);
GO


CREATE TABLE [T001_NumerosDeBoletoEmitido] (
    [T001_ID] int NOT NULL IDENTITY,
    [IDModelo] nvarchar(6) NOT NULL,
    [T001_DataHora] datetime2 NOT NULL,
    [T001_Numero] int NOT NULL,
    CONSTRAINT [PK_T001_NumerosDeBoletoEmitido] PRIMARY KEY ([T001_ID]),
    CONSTRAINT [FK_T001_NumerosDeBoletoEmitido_Modelo - Boletos Bancários_IDModelo] FOREIGN KEY ([IDModelo]) REFERENCES [Modelo - Boletos Bancários] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T004_RemessaDeBoletoEmitido] (
    [T004_ID] int NOT NULL IDENTITY,
    [IDModelo] nvarchar(6) NOT NULL,
    [T004_DataHora] datetime2 NOT NULL,
    [T004_Numero] int NOT NULL,
    [T004_ArquivoRemessa] varbinary(max) NULL,
    [T004_NomeArquivo] nvarchar(max) NULL,
    CONSTRAINT [PK_T004_RemessaDeBoletoEmitido] PRIMARY KEY ([T004_ID]),
    CONSTRAINT [FK_T004_RemessaDeBoletoEmitido_Modelo - Boletos Bancários_IDModelo] FOREIGN KEY ([IDModelo]) REFERENCES [Modelo - Boletos Bancários] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T018_BoletosEmitidos] (
    [T018_ID] int NOT NULL IDENTITY,
    [IDModelo] nvarchar(6) NULL,
    [IDCliente] nvarchar(6) NULL,
    CONSTRAINT [PK_T018_BoletosEmitidos] PRIMARY KEY ([T018_ID]),
    CONSTRAINT [FK_T018_BoletosEmitidos_Clientes_IDCliente] FOREIGN KEY ([IDCliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_T018_BoletosEmitidos_Modelo - Boletos Bancários_IDModelo] FOREIGN KEY ([IDModelo]) REFERENCES [Modelo - Boletos Bancários] ([Código])
);
GO


CREATE TABLE [R011_Cartao_TEF] (
    [R011_ID] int NOT NULL IDENTITY,
    [ID_Cartao] int NOT NULL,
    [R011_ProdutoTef] nvarchar(30) NOT NULL,
    CONSTRAINT [PK_R011_Cartao_TEF] PRIMARY KEY ([R011_ID]),
    CONSTRAINT [FK_R011_Cartao_TEF_Cartões de Crédito_ID_Cartao] FOREIGN KEY ([ID_Cartao]) REFERENCES [Cartões de Crédito] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T017_NFeEntradaITEMS] (
    [T016_IDNF] int NOT NULL,
    [T017_nItem] int NOT NULL,
    [T017_cProduto] nvarchar(60) NOT NULL,
    [T017_xProduto] nvarchar(120) NOT NULL,
    [T017_cEAN] nvarchar(14) NULL,
    [T017_NCM] nvarchar(8) NULL,
    [T017_CFOP] nvarchar(4) NULL,
    [T017_Unidade] nvarchar(6) NULL,
    [T017_Origem] int NOT NULL,
    [T017_CSTICMS] nvarchar(3) NULL,
    [T017_CSOSN] nvarchar(3) NULL,
    [T017_CSTPIS] nvarchar(2) NULL,
    [T017_CSTCOFINS] nvarchar(2) NULL,
    [T017_IndTot] int NOT NULL,
    [T017_Quantidade] float NOT NULL,
    [T017_vUnitario] float NOT NULL,
    [T017_vFrete] float NOT NULL,
    [T017_vSeguro] float NOT NULL,
    [T017_vDesconto] float NOT NULL,
    [T017_vOutras] float NOT NULL,
    [T017_vTotal] float NOT NULL,
    [T017_vBaseICMS] float NOT NULL,
    [T017_vAliquotaICMS] float NOT NULL,
    [T017_vICMS] float NOT NULL,
    [T017_vBaseICMSS] float NOT NULL,
    [T017_vAliquotaICMSS] float NOT NULL,
    [T017_vICMSS] float NOT NULL,
    [T017_vBC_ST_Ret] float NOT NULL,
    [T017_pST] float NOT NULL,
    [T017_vICMS_ST] float NOT NULL,
    [T017_vICMS_ST_Ret] float NOT NULL,
    [T017_vBC_ST_Dest] float NOT NULL,
    [T017_vICMS_ST_Dest] float NOT NULL,
    [T017_vBCFCP] float NOT NULL,
    [T017_pFCP] float NOT NULL,
    [T017_vFCP] float NOT NULL,
    [T017_vBCFCPST] float NOT NULL,
    [T017_pFCPST] float NOT NULL,
    [T017_vFCPST] float NOT NULL,
    [T017_vBaseIPI] float NOT NULL,
    [T017_vAliquotaIPI] float NOT NULL,
    [T017_vIPI] float NOT NULL,
    [T017_vBasePIS] float NOT NULL,
    [T017_vAliquotaPIS] float NOT NULL,
    [T017_vPIS] float NOT NULL,
    [T017_vBaseCOFINS] float NOT NULL,
    [T017_vAliquotaCOFINS] float NOT NULL,
    [T017_vCOFINS] float NOT NULL,
    [T017_AL_ICMS_SN] float NOT NULL,
    [T017_AL_IBS] float NOT NULL,
    [T017_AL_CBS] float NOT NULL,
    [T017_AL_IS] float NOT NULL,
    [T017_BC_ICMS_SN] money NOT NULL,
    [T017_VL_ICMS_SN] money NOT NULL,
    [T017_BC_IBS] money NOT NULL,
    [T017_VL_IBS] money NOT NULL,
    [T017_BC_CBS] money NOT NULL,
    [T017_VL_CBS] money NOT NULL,
    [T017_BC_IS] money NOT NULL,
    [T017_VL_IS] money NOT NULL,
    [S017_ID] nvarchar(3) NULL,
    [S018_ID] nvarchar(10) NULL,
    CONSTRAINT [PK_T017_NFeEntradaITEMS] PRIMARY KEY ([T016_IDNF], [T017_nItem]),
    CONSTRAINT [FK_T017_NFeEntradaITEMS_S017_CST_IBSCBS_S017_ID] FOREIGN KEY ([S017_ID]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_T017_NFeEntradaITEMS_S018_CT_IBSCBS_S018_ID] FOREIGN KEY ([S018_ID]) REFERENCES [S018_CT_IBSCBS] ([S018_ID]),
    CONSTRAINT [FK_T017_NFeEntradaITEMS_T016_NFeEntradaCAB_T016_IDNF] FOREIGN KEY ([T016_IDNF]) REFERENCES [T016_NFeEntradaCAB] ([T016_IDNF]) ON DELETE CASCADE
);
GO


CREATE TABLE [L030_MC_LivroCaixa] (
    [L030_ID] int NOT NULL IDENTITY,
    [IDCaixa] int NOT NULL,
    [IDFuncionario] nvarchar(6) NULL,
    [IDGestao] int NULL,
    [IDVenda] int NULL,
    [L030_ComputerName] nvarchar(250) NOT NULL,
    [L030_DataHoraMovimento] datetime2 NOT NULL,
    [L030_Valor] float NOT NULL,
    [L030_Tipo] nvarchar(1) NOT NULL,
    CONSTRAINT [PK_L030_MC_LivroCaixa] PRIMARY KEY ([L030_ID]),
    CONSTRAINT [FK_L030_MC_LivroCaixa_Códigos de Vendas_IDVenda] FOREIGN KEY ([IDVenda]) REFERENCES [Códigos de Vendas] ([Código]),
    CONSTRAINT [FK_L030_MC_LivroCaixa_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_L030_MC_LivroCaixa_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [S009_MediaDeConsumoPorPlaca] (
    [S009_ID] int NOT NULL IDENTITY,
    [CodigoDeVenda] int NOT NULL,
    [S009_DataHoraDoMovimento] datetime2 NOT NULL,
    [S009_KM] int NOT NULL,
    [S009_Litros] float NOT NULL,
    [S009_Media] float NOT NULL,
    [S009_Placa] nvarchar(8) NOT NULL,
    [IDCaixa] int NOT NULL,
    CONSTRAINT [PK_S009_MediaDeConsumoPorPlaca] PRIMARY KEY ([S009_ID]),
    CONSTRAINT [FK_S009_MediaDeConsumoPorPlaca_Códigos de Vendas_CodigoDeVenda] FOREIGN KEY ([CodigoDeVenda]) REFERENCES [Códigos de Vendas] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_S009_MediaDeConsumoPorPlaca_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [T011_ImagemDosMeiosDePagtoUtilizados] (
    [T011_ID] int NOT NULL IDENTITY,
    [IDCaixa] int NULL,
    [IDECF] int NULL,
    [IDVenda] int NULL,
    [T011_CCF] int NULL,
    [T011_COO] int NULL,
    [T011_DataHoraMovimento] datetime2 NOT NULL,
    [T011_FormaDePagto] nvarchar(30) NOT NULL,
    [T011_GNF] int NULL,
    [T011_Historico] ntext NOT NULL,
    [T011_IsEstornado] bit NOT NULL,
    [T011_Percentual] float NOT NULL,
    [T011_Valor] decimal(19,4) NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_T011_ImagemDosMeiosDePagtoUtilizados] PRIMARY KEY ([T011_ID]),
    CONSTRAINT [FK_T011_ImagemDosMeiosDePagtoUtilizados_Códigos de Vendas_IDVenda] FOREIGN KEY ([IDVenda]) REFERENCES [Códigos de Vendas] ([Código]),
    CONSTRAINT [FK_T011_ImagemDosMeiosDePagtoUtilizados_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]),
    CONSTRAINT [FK_T011_ImagemDosMeiosDePagtoUtilizados_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código])
);
GO


CREATE TABLE [T012_ImagemDosMeiosDeTrocoUtilizados] (
    [T012_ID] int NOT NULL IDENTITY,
    [IDCaixa] int NULL,
    [IDECF] int NULL,
    [IDVenda] int NULL,
    [T012_CCF] int NULL,
    [T012_COO] int NULL,
    [T012_DataHoraMovimento] datetime2 NOT NULL,
    [T012_FormaDePagto] nvarchar(30) NOT NULL,
    [T012_GNF] int NULL,
    [T012_Historico] ntext NOT NULL,
    [T012_IsEstornado] bit NOT NULL,
    [T012_Percentual] float NOT NULL,
    [T012_Valor] decimal(19,4) NOT NULL,
    CONSTRAINT [PK_T012_ImagemDosMeiosDeTrocoUtilizados] PRIMARY KEY ([T012_ID]),
    CONSTRAINT [FK_T012_ImagemDosMeiosDeTrocoUtilizados_Códigos de Vendas_IDVenda] FOREIGN KEY ([IDVenda]) REFERENCES [Códigos de Vendas] ([Código]),
    CONSTRAINT [FK_T012_ImagemDosMeiosDeTrocoUtilizados_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código]),
    CONSTRAINT [FK_T012_ImagemDosMeiosDeTrocoUtilizados_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código])
);
GO


CREATE TABLE [T036_Ticket] (
    [T036_ID] int NOT NULL IDENTITY,
    [T036_Codigo_venda] int NOT NULL,
    [T036_Data_Retirada] datetime2 NULL,
    [T036_Nome_Maquina] nvarchar(max) NULL,
    [Entregador] nvarchar(6) NULL,
    CONSTRAINT [PK_T036_Ticket] PRIMARY KEY ([T036_ID]),
    CONSTRAINT [FK_T036_Ticket_Códigos de Vendas_T036_Codigo_venda] FOREIGN KEY ([T036_Codigo_venda]) REFERENCES [Códigos de Vendas] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_T036_Ticket_Funcionários_Entregador] FOREIGN KEY ([Entregador]) REFERENCES [Funcionários] ([Código])
);
GO


CREATE TABLE [R024_S001Grupo] (
    [S001_ID_Grupo] int NOT NULL,
    [S001_ID_Membro] int NOT NULL,
    CONSTRAINT [PK_R024_S001Grupo] PRIMARY KEY ([S001_ID_Grupo], [S001_ID_Membro]),
    CONSTRAINT [FK_R024_S001Grupo_S001_LoginInfo_S001_ID_Grupo] FOREIGN KEY ([S001_ID_Grupo]) REFERENCES [S001_LoginInfo] ([S001_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_R024_S001Grupo_S001_LoginInfo_S001_ID_Membro] FOREIGN KEY ([S001_ID_Membro]) REFERENCES [S001_LoginInfo] ([S001_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [S005_PermissoesParaRecursos] (
    [S001_ID] int NOT NULL,
    [S004_ID] int NOT NULL,
    [favorite] bit NULL,
    CONSTRAINT [PK_S005_PermissoesParaRecursos] PRIMARY KEY ([S001_ID], [S004_ID]),
    CONSTRAINT [FK_S005_PermissoesParaRecursos_S001_LoginInfo_S001_ID] FOREIGN KEY ([S001_ID]) REFERENCES [S001_LoginInfo] ([S001_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_S005_PermissoesParaRecursos_S004_Recursos_S004_ID] FOREIGN KEY ([S004_ID]) REFERENCES [S004_Recursos] ([S004_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [S006_PermissoesParaModulos] (
    [S001_ID] int NOT NULL,
    [S003_ID] int NOT NULL,
    CONSTRAINT [PK_S006_PermissoesParaModulos] PRIMARY KEY ([S001_ID], [S003_ID]),
    CONSTRAINT [FK_S006_PermissoesParaModulos_S001_LoginInfo_S001_ID] FOREIGN KEY ([S001_ID]) REFERENCES [S001_LoginInfo] ([S001_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_S006_PermissoesParaModulos_S003_Modulos_S003_ID] FOREIGN KEY ([S003_ID]) REFERENCES [S003_Modulos] ([S003_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [S007_Auditoria] (
    [S007_ID] int NOT NULL IDENTITY,
    [S001_ID] int NULL,
    [S004_ID] int NULL,
    [S007_ComputerName] nvarchar(250) NOT NULL,
    [S007_DataHora] datetime2 NOT NULL,
    [S007_IP] nvarchar(30) NOT NULL,
    [S007_OBS] nvarchar(4000) NOT NULL,
    [S007_WindowsUserName] nvarchar(20) NOT NULL,
    [IDEmpresa] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_S007_Auditoria] PRIMARY KEY ([S007_ID]),
    CONSTRAINT [FK_S007_Auditoria_S001_LoginInfo_S001_ID] FOREIGN KEY ([S001_ID]) REFERENCES [S001_LoginInfo] ([S001_ID]),
    CONSTRAINT [FK_S007_Auditoria_S004_Recursos_S004_ID] FOREIGN KEY ([S004_ID]) REFERENCES [S004_Recursos] ([S004_ID])
);
GO


CREATE TABLE [Produtos] (
    [Código] nvarchar(14) NOT NULL,
    [Alíquota] float NULL,
    [Aplicação] ntext NULL,
    [Composto] bit NULL,
    [Data_Última_Entrada] datetime2 NULL,
    [Data_Última_Venda] datetime2 NULL,
    [Decimais] bit NULL,
    [Desconto] bit NULL,
    [Descrição] nvarchar(60) NULL,
    [Grupo] int NULL,
    [Impressão] nvarchar(1) NULL,
    [OBS] nvarchar(60) NULL,
    [Percentual_Desconto] float NULL,
    [Qtde_Atual] float NULL,
    [Qtde_Máxima] float NULL,
    [Qtde_Mínima] float NULL,
    [Qtde_Vendida] float NULL,
    [Serviço] bit NULL,
    [Situação_Tributária] nvarchar(2) NULL,
    [SubGrupo] int NULL,
    [Unidade] nvarchar(6) NULL,
    [Valor_Custo] float NULL,
    [Valor_Custo_Médio] float NULL,
    [Valor_Venda] decimal(19,4) NULL,
    [Venda_Média_Trimestral] float NULL,
    [Grupo_Ticket_Card_Smart] nvarchar(6) NULL,
    [Arquivo_Morto] bit NULL,
    [QtdeMaximaPorItemECF] int NULL,
    [Qtde_Almoxarifado] float NULL,
    [QtdeFixaPrateleira] float NULL,
    [IsSomenteDeUsoInterno] bit NOT NULL,
    [IAT] nvarchar(1) NOT NULL,
    [IPPT] nvarchar(1) NOT NULL,
    [CST_Entrada] nvarchar(2) NOT NULL,
    [CST_Saida] nvarchar(2) NOT NULL,
    [TipoTributacao_PISCOFINS] nvarchar(1) NOT NULL,
    [OrigemDaCompra] int NOT NULL,
    [MargemDeLucro] float NOT NULL,
    [IsCombustivel] bit NOT NULL,
    [PISCOFINS_CST_Entrada] nvarchar(2) NOT NULL,
    [PISCOFINS_CST_Saida] nvarchar(2) NOT NULL,
    [TipoDeItemParaSPEDFISCAL] nvarchar(2) NOT NULL,
    [ValorDePauta] decimal(19,4) NOT NULL,
    [TaxaDoICMSDePauta] float NOT NULL,
    [NCM] nvarchar(8) NOT NULL,
    [BonificacaoBrinde_Tipo] nvarchar(1) NOT NULL,
    [BonificacaoBrinde_Qtde] int NOT NULL,
    [BonificacaoBrinde_Pontos] int NOT NULL,
    [BonificacaoBrinde_IsPermitir] bit NOT NULL,
    [S017_ID_Entrada] nvarchar(3) NULL,
    [S017_ID_Saida] nvarchar(3) NULL,
    [S018_ID_Entrada] nvarchar(10) NULL,
    [S018_ID_Saida] nvarchar(10) NULL,
    [AL_IBS] float NOT NULL,
    [AL_CBS] float NOT NULL,
    [AL_IS] float NOT NULL,
    [COFINS_CST_Entrada] nvarchar(2) NOT NULL,
    [COFINS_CST_Saida] nvarchar(2) NOT NULL,
    [C009_ID_PIS] int NULL,
    [C009_ID_COFINS] int NULL,
    [CodigoDeBarra] nvarchar(14) NOT NULL,
    [BalancaCB_CasasDecimais] int NOT NULL,
    [IsBalancaCB_Qtde] bit NOT NULL,
    [IsBalancaCB_Valor] bit NOT NULL,
    [IDANP] nvarchar(9) NULL,
    [ID] int NOT NULL IDENTITY,
    [IsPermitirAlterarPVEmEntradaNF] bit NOT NULL,
    [CEST] nvarchar(7) NOT NULL,
    [Codigo_PlacarEletronico] int NOT NULL,
    [IsOcultarLMC] bit NOT NULL,
    [IsForcaVendaCodigoBarra] bit NOT NULL,
    [UnidadeTributada] nvarchar(6) NULL,
    [UnidadeTributada_Equivale] float NULL,
    [IsConverterParaUnidadeTributavelVendaPorDFe] bit NOT NULL,
    [DataApp_Stamp] datetime2 NULL,
    [CodBenefFiscal] nvarchar(15) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Produtos] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Produtos_C003_UnidadesDeMedida_Unidade] FOREIGN KEY ([Unidade]) REFERENCES [C003_UnidadesDeMedida] ([C003_Unidade]),
    CONSTRAINT [FK_Produtos_C009_TabelasEFD_PISCOFINS_C009_ID_COFINS] FOREIGN KEY ([C009_ID_COFINS]) REFERENCES [C009_TabelasEFD_PISCOFINS] ([C009_ID]),
    CONSTRAINT [FK_Produtos_C009_TabelasEFD_PISCOFINS_C009_ID_PIS] FOREIGN KEY ([C009_ID_PIS]) REFERENCES [C009_TabelasEFD_PISCOFINS] ([C009_ID]),
    CONSTRAINT [FK_Produtos_Grupos_Grupo] FOREIGN KEY ([Grupo]) REFERENCES [Grupos] ([Código]),
    CONSTRAINT [FK_Produtos_S017_CST_IBSCBS_S017_ID_Entrada] FOREIGN KEY ([S017_ID_Entrada]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_Produtos_S017_CST_IBSCBS_S017_ID_Saida] FOREIGN KEY ([S017_ID_Saida]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_Produtos_S018_CT_IBSCBS_S018_ID_Entrada] FOREIGN KEY ([S018_ID_Entrada]) REFERENCES [S018_CT_IBSCBS] ([S018_ID]),
    CONSTRAINT [FK_Produtos_S018_CT_IBSCBS_S018_ID_Saida] FOREIGN KEY ([S018_ID_Saida]) REFERENCES [S018_CT_IBSCBS] ([S018_ID]),
    CONSTRAINT [FK_Produtos_SubGrupos_SubGrupo] FOREIGN KEY ([SubGrupo]) REFERENCES [SubGrupos] ([Código])
);
GO


CREATE TABLE [L038_CT_ServicoComposicao] (
    [L038_ID] int NOT NULL IDENTITY,
    [T023_ID] int NOT NULL,
    [L038_Descricao] nvarchar(200) NOT NULL,
    [L038_Valor] float NOT NULL,
    CONSTRAINT [PK_L038_CT_ServicoComposicao] PRIMARY KEY ([L038_ID]),
    CONSTRAINT [FK_L038_CT_ServicoComposicao_T023_CTe_T023_ID] FOREIGN KEY ([T023_ID]) REFERENCES [T023_CTe] ([T023_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [T047_CT_QtdeCargas] (
    [T047_ID] int NOT NULL IDENTITY,
    [T023_ID] int NOT NULL,
    [T047_UnidadeMedida] nvarchar(30) NOT NULL,
    [T047_TipoUnidadeMedida] nvarchar(50) NOT NULL,
    [T047_Qtde] float NOT NULL,
    CONSTRAINT [PK_T047_CT_QtdeCargas] PRIMARY KEY ([T047_ID]),
    CONSTRAINT [FK_T047_CT_QtdeCargas_T023_CTe_T023_ID] FOREIGN KEY ([T023_ID]) REFERENCES [T023_CTe] ([T023_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [T044_CT_Passagem] (
    [T044_ID] int NOT NULL IDENTITY,
    [T023_ID] int NULL,
    [T044_Descricao] nvarchar(15) NOT NULL,
    [T044_Cidade] nvarchar(60) NOT NULL,
    [T044_UF] nvarchar(2) NOT NULL,
    [T044_TipoDePassagem] int NOT NULL,
    [T024_ID] int NULL,
    CONSTRAINT [PK_T044_CT_Passagem] PRIMARY KEY ([T044_ID]),
    CONSTRAINT [FK_T044_CT_Passagem_T023_CTe_T023_ID] FOREIGN KEY ([T023_ID]) REFERENCES [T023_CTe] ([T023_ID]),
    CONSTRAINT [FK_T044_CT_Passagem_T024_MDFe_T024_ID] FOREIGN KEY ([T024_ID]) REFERENCES [T024_MDFe] ([T024_ID])
);
GO


CREATE TABLE [T051_CT_Seguro] (
    [T051_ID] int NOT NULL IDENTITY,
    [T024_ID] int NOT NULL,
    [T051_ResponsavelSeguro] nvarchar(100) NOT NULL,
    [T051_CpfCnpj] nvarchar(18) NOT NULL,
    [T051_NomeSeguradora] nvarchar(30) NULL,
    [T051_CnpjSeguradora] nvarchar(18) NULL,
    [T051_NumeroApolice] nvarchar(20) NULL,
    [T051_NumeroAverbacoes] nvarchar(max) NULL,
    CONSTRAINT [PK_T051_CT_Seguro] PRIMARY KEY ([T051_ID]),
    CONSTRAINT [FK_T051_CT_Seguro_T024_MDFe_T024_ID] FOREIGN KEY ([T024_ID]) REFERENCES [T024_MDFe] ([T024_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [Contas a Receber] (
    [Código] int NOT NULL IDENTITY,
    [AssinaturaDigital] ntext NULL,
    [AB] bit NULL,
    [Boleto_Bancário] bit NULL,
    [Cliente] nvarchar(6) NULL,
    [Código_Venda] int NULL,
    [Data_Movimento] datetime2 NULL,
    [Data_Pagamento] datetime2 NULL,
    [Data_Vencimento] datetime2 NULL,
    [Dias_Atraso] int NULL,
    [Faturado] bit NULL,
    [Histórico] nvarchar(100) NULL,
    [Juros_Capitalizados] bit NULL,
    [LI] bit NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Número_Documento] nvarchar(30) NULL,
    [Número_Fatura] int NULL,
    [Origem] nvarchar(20) NULL,
    [Percentual_Juros] float NULL,
    [PG] bit NULL,
    [Tipo_Documento] nvarchar(1) NULL,
    [Valor] money NULL,
    [Valor_Juros] money NULL,
    [Valor_Pago] money NULL,
    [NF] bit NULL,
    [Número_NF] int NULL,
    [Data_Movimento_Fatura] datetime2 NULL,
    [Data_Vencimento_Fatura] datetime2 NULL,
    [T006_ID] int NULL,
    [Placa] nvarchar(8) NULL,
    [KM] int NULL,
    [Motorista] nvarchar(50) NULL,
    [Media] float NULL,
    [Carro] nvarchar(50) NULL,
    [Peso] float NULL,
    [CalculoDeValeFrete] ntext NULL,
    [T018_ID] int NULL,
    [IDGestao] int NULL,
    [IDFuncionario] nvarchar(6) NULL,
    [IsPDVChecked] bit NULL,
    [IDCaixa] int NULL,
    [IDDependente] int NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Contas a Receber] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Contas a Receber_Clientes_Cliente] FOREIGN KEY ([Cliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_Contas a Receber_Dependentes_IDDependente] FOREIGN KEY ([IDDependente]) REFERENCES [Dependentes] ([ID]),
    CONSTRAINT [FK_Contas a Receber_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Contas a Receber_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]),
    CONSTRAINT [FK_Contas a Receber_T006_CupomNominalPorMovimento_T006_ID] FOREIGN KEY ([T006_ID]) REFERENCES [T006_CupomNominalPorMovimento] ([T006_ID])
);
GO


CREATE TABLE [Movimentações em Cartões de Crédito] (
    [Código] int NOT NULL IDENTITY,
    [Cartão] int NULL,
    [Código_Venda] int NULL,
    [Data_Compensado] datetime2 NULL,
    [Data_Factory] datetime2 NULL,
    [Data_Movimento] datetime2 NULL,
    [Data_Vencimento] datetime2 NULL,
    [DataHora_Transacao] datetime2 NULL,
    [Dias_Factory] int NULL,
    [Factory] nvarchar(6) NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Origem] nvarchar(20) NULL,
    [Remessa] int NULL,
    [Valor] money NULL,
    [Valor_Juros_Factory] money NULL,
    [Valor_Líquido_Factory] money NULL,
    [IsSelecionar] bit NOT NULL,
    [Conta_Corrente] nvarchar(3) NULL,
    [Plano_Conta_Juros] nvarchar(12) NULL,
    [T006_ID] int NULL,
    [Placa] nvarchar(8) NULL,
    [KM] int NULL,
    [Motorista] nvarchar(50) NULL,
    [Media] float NULL,
    [Carro] nvarchar(50) NULL,
    [Peso] float NULL,
    [IsParcela] bit NOT NULL,
    [IDGestao] int NULL,
    [CodigoNSU] nvarchar(1000) NULL,
    [CodigoAUT] nvarchar(1000) NULL,
    [NumParcela] int NOT NULL,
    [IDFuncionario] nvarchar(6) NULL,
    [IsPDVChecked] bit NULL,
    [IDCaixa] int NULL,
    [TaxaAplicada] float NOT NULL,
    [TaxaAdiantamento] float NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Movimentações em Cartões de Crédito] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Cartões de Crédito_Cartão] FOREIGN KEY ([Cartão]) REFERENCES [Cartões de Crédito] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Contas Correntes_Conta_Corrente] FOREIGN KEY ([Conta_Corrente]) REFERENCES [Contas Correntes] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_Plano de Contas_Plano_Conta_Juros] FOREIGN KEY ([Plano_Conta_Juros]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Movimentações em Cartões de Crédito_T006_CupomNominalPorMovimento_T006_ID] FOREIGN KEY ([T006_ID]) REFERENCES [T006_CupomNominalPorMovimento] ([T006_ID])
);
GO


CREATE TABLE [Movimentações em Cheques] (
    [Código] int NOT NULL IDENTITY,
    [Agência] nvarchar(6) NULL,
    [Banco] nvarchar(6) NULL,
    [Código_Venda] int NULL,
    [Conta_Corrente] nvarchar(15) NULL,
    [CPF_CGC] nvarchar(18) NULL,
    [Data_Compensado] datetime2 NULL,
    [Data_Devolvido] datetime2 NULL,
    [Data_Factory] datetime2 NULL,
    [Data_Movimento] datetime2 NULL,
    [Data_Pagamento] datetime2 NULL,
    [Data_Vencimento] datetime2 NULL,
    [Dias_Factory] int NULL,
    [Factory] nvarchar(6) NULL,
    [Juro_Capitalizado] bit NULL,
    [Número_Cheque] nvarchar(6) NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Número_Documento] int NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Origem] nvarchar(20) NULL,
    [Percentual_Factory] float NULL,
    [Remessa] int NULL,
    [Tipo] nvarchar(1) NULL,
    [Valor] money NULL,
    [Valor_Juros_Factory] money NULL,
    [Valor_Líquido_Factory] money NULL,
    [CMC7] nvarchar(40) NULL,
    [S008_ID] nvarchar(2) NULL,
    [Compensado_CC] nvarchar(3) NULL,
    [Data_Custodia] datetime2 NULL,
    [Data_EnvioParaCobranca] datetime2 NULL,
    [FuncionarioID] nvarchar(6) NULL,
    [IsSelecionar] bit NOT NULL,
    [T006_ID] int NULL,
    [Placa] nvarchar(8) NULL,
    [KM] int NULL,
    [Motorista] nvarchar(50) NULL,
    [Media] float NULL,
    [Carro] nvarchar(50) NULL,
    [Peso] float NULL,
    [IDGestao] int NULL,
    [IDGestaoLast] int NULL,
    [IsUtilizadoComoFP] bit NOT NULL,
    [IDGestaoLast2] int NULL,
    [IDGestaoLast3] int NULL,
    [IDGestaoLast4] int NULL,
    [IDGestaoLast5] int NULL,
    [IDGestaoLast6] int NULL,
    [IDGestaoLast7] int NULL,
    [IDGestaoLast8] int NULL,
    [IDGestaoLast9] int NULL,
    [IDGestaoLast10] int NULL,
    [IDCliente] nvarchar(6) NULL,
    [IsPDVChecked] bit NULL,
    [FuncionarioIDCobranca] nvarchar(6) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Movimentações em Cheques] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_Clientes_IDCliente] FOREIGN KEY ([IDCliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_Contas Correntes_Conta_Corrente] FOREIGN KEY ([Conta_Corrente]) REFERENCES [Contas Correntes] ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_Funcionários_FuncionarioID] FOREIGN KEY ([FuncionarioID]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_Funcionários_FuncionarioIDCobranca] FOREIGN KEY ([FuncionarioIDCobranca]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Movimentações em Cheques_T006_CupomNominalPorMovimento_T006_ID] FOREIGN KEY ([T006_ID]) REFERENCES [T006_CupomNominalPorMovimento] ([T006_ID])
);
GO


CREATE TABLE [T025_Boleto_Solicitacoes] (
    [T025_Tipo] int NOT NULL,
    [T025_Estacao] nvarchar(50) NOT NULL,
    [T018_ID] int NOT NULL,
    [T004_ID] int NULL,
    CONSTRAINT [PK_T025_Boleto_Solicitacoes] PRIMARY KEY ([T025_Tipo], [T025_Estacao], [T018_ID]),
    CONSTRAINT [FK_T025_Boleto_Solicitacoes_T004_RemessaDeBoletoEmitido_T004_ID] FOREIGN KEY ([T004_ID]) REFERENCES [T004_RemessaDeBoletoEmitido] ([T004_ID])
);
GO


CREATE TABLE [Clientes - Valores Personalizados] (
    [Código] int NOT NULL IDENTITY,
    [Cliente] nvarchar(6) NULL,
    [Produto] nvarchar(14) NULL,
    [IDGrupoProduto] int NULL,
    [Valor] float NULL,
    [TipoValor] int NOT NULL,
    [TipoFP] nvarchar(1) NULL,
    CONSTRAINT [PK_Clientes - Valores Personalizados] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Clientes - Valores Personalizados_Clientes_Cliente] FOREIGN KEY ([Cliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_Clientes - Valores Personalizados_Grupos_IDGrupoProduto] FOREIGN KEY ([IDGrupoProduto]) REFERENCES [Grupos] ([Código]),
    CONSTRAINT [FK_Clientes - Valores Personalizados_Produtos_Produto] FOREIGN KEY ([Produto]) REFERENCES [Produtos] ([Código])
);
GO


CREATE TABLE [L021_MC_Leituras] (
    [IDCaixa] int NOT NULL,
    [L021_IDBico] nvarchar(3) NOT NULL,
    [IDProduto] nvarchar(14) NULL,
    [L021_Abertura] float NOT NULL,
    [L021_Afericao] float NOT NULL,
    [L021_CM] float NOT NULL,
    [L021_Combustivel] nvarchar(60) NOT NULL,
    [L021_Fechamento] float NOT NULL,
    [L021_IDBomba] nvarchar(3) NOT NULL,
    [L021_IDTanque] nvarchar(3) NOT NULL,
    [L021_IsDiferenca] bit NOT NULL,
    [L021_TanqueLMC] nvarchar(20) NULL,
    [L021_VolumeVendido] float NOT NULL,
    [L021_VPL] float NOT NULL,
    [L021_Ajuste] float NOT NULL,
    [L021_IDFiltro] nvarchar(3) NULL,
    CONSTRAINT [PK_L021_MC_Leituras] PRIMARY KEY ([IDCaixa], [L021_IDBico]),
    CONSTRAINT [FK_L021_MC_Leituras_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_L021_MC_Leituras_Produtos_IDProduto] FOREIGN KEY ([IDProduto]) REFERENCES [Produtos] ([Código])
);
GO


CREATE TABLE [L022_MC_Tanques] (
    [IDCaixa] int NOT NULL,
    [IDProduto] nvarchar(14) NOT NULL,
    [L022_IDTanque] nvarchar(3) NOT NULL,
    [L022_IDFiltro] nvarchar(3) NULL,
    CONSTRAINT [PK_L022_MC_Tanques] PRIMARY KEY ([IDCaixa], [IDProduto], [L022_IDTanque]),
    CONSTRAINT [FK_L022_MC_Tanques_Movimentações_IDCaixa] FOREIGN KEY ([IDCaixa]) REFERENCES [Movimentações] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_L022_MC_Tanques_Produtos_IDProduto] FOREIGN KEY ([IDProduto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [L035_PersonalizacaoDePrecoNoBico] (
    [L035_ID] int NOT NULL IDENTITY,
    [L035_IDBico] nvarchar(3) NOT NULL,
    [L035_IDProduto] nvarchar(14) NOT NULL,
    [L035_Valor_Antigo] decimal(18,2) NOT NULL,
    [L035_Valor_Novo] decimal(18,2) NOT NULL,
    [L035_IDIdentFID] nvarchar(20) NULL,
    [L035_IDCliente] nvarchar(6) NULL,
    [L035_Historico] nvarchar(max) NULL,
    [L035_StringAutomacao] nvarchar(max) NULL,
    CONSTRAINT [PK_L035_PersonalizacaoDePrecoNoBico] PRIMARY KEY ([L035_ID]),
    CONSTRAINT [FK_L035_PersonalizacaoDePrecoNoBico_Clientes_L035_IDCliente] FOREIGN KEY ([L035_IDCliente]) REFERENCES [Clientes] ([Código]),
    CONSTRAINT [FK_L035_PersonalizacaoDePrecoNoBico_Produtos_L035_IDProduto] FOREIGN KEY ([L035_IDProduto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Lista Entradas Produtos] (
    [Codigo] int NOT NULL IDENTITY,
    [Código_Entrada] int NULL,
    [Qtde] float NULL,
    [Percentual_ICMS] float NULL,
    [Percentual_IPI] float NULL,
    [Percentual_Lucro] float NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Produto] nvarchar(14) NOT NULL,
    [Valor_Frete] float NOT NULL,
    [Valor_Pago] float NOT NULL,
    [Valor_Desconto] float NOT NULL,
    [Entrada_Interna] bit NULL,
    [CFOP] nvarchar(6) NULL,
    [Unidade] nvarchar(6) NOT NULL,
    [Estoque_Inicial] float NULL,
    [Estoque_Final] float NULL,
    [Valor_Custo_Medio_Inicial] float NOT NULL,
    [Valor_Custo_Medio_Final] float NOT NULL,
    [Valor_Venda_Inicial] float NOT NULL,
    [Valor_Venda_Final] float NOT NULL,
    [Valor_Unitario] float NOT NULL,
    [Valor_ICMS_Retido] float NOT NULL,
    [Valor_Seguro] float NOT NULL,
    [Valor_Outras_Despesas_Acessorias] float NOT NULL,
    [S017_ID] nvarchar(3) NULL,
    [S018_ID] nvarchar(10) NULL,
    [AL_IBS] float NOT NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [AL_CBS] float NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [AL_IS] float NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [CST] nvarchar(2) NULL,
    [Origem] nvarchar(2) NULL,
    [Custo_Real] float NULL,
    [Almoxarifado] bit NULL,
    [BC_ICMS] money NOT NULL,
    [BC_ICMS_Substituicao] money NOT NULL,
    [VL_ICMS] money NOT NULL,
    [VL_IPI] money NOT NULL,
    [AL_ICMS_Substituicao] money NOT NULL,
    [CST_PIS] nvarchar(2) NULL,
    [CST_COFINS] nvarchar(2) NULL,
    [Bonificacao] bit NOT NULL,
    [VL_PIS] money NOT NULL,
    [VL_COFINS] money NOT NULL,
    [AL_PIS] float NOT NULL,
    [AL_COFINS] float NOT NULL,
    [BC_IPI] money NOT NULL,
    [BC_COFINS] money NOT NULL,
    [BC_PIS] money NOT NULL,
    [IsGeraFinanceiro] bit NOT NULL,
    [IsMovimentaEstoque] bit NOT NULL,
    [AL_ICMS_SN] float NOT NULL,
    [BC_ICMS_SN] money NOT NULL,
    [VL_ICMS_SN] money NOT NULL,
    [IsCompraAtivoImobilizado] bit NOT NULL,
    [AL_ICMS_DIF] float NOT NULL,
    [VL_ICMS_DIF] money NOT NULL,
    [BC_ICMS_DIF] money NOT NULL,
    [BC_FCP] money NOT NULL,
    [AL_FCP] money NOT NULL,
    [VL_FCP] money NOT NULL,
    [BC_FCPST] money NOT NULL,
    [AL_FCPST] money NOT NULL,
    [VL_FCPST] money NOT NULL,
    CONSTRAINT [PK_Lista Entradas Produtos] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_Lista Entradas Produtos_C003_UnidadesDeMedida_Unidade] FOREIGN KEY ([Unidade]) REFERENCES [C003_UnidadesDeMedida] ([C003_Unidade]) ON DELETE CASCADE,
    CONSTRAINT [FK_Lista Entradas Produtos_Entradas Produtos_Código_Entrada] FOREIGN KEY ([Código_Entrada]) REFERENCES [Entradas Produtos] ([Código]),
    CONSTRAINT [FK_Lista Entradas Produtos_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Lista Entradas Produtos_Produtos_Produto] FOREIGN KEY ([Produto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_Lista Entradas Produtos_S010_CFOP_CFOP] FOREIGN KEY ([CFOP]) REFERENCES [S010_CFOP] ([S010_ID]),
    CONSTRAINT [FK_Lista Entradas Produtos_S017_CST_IBSCBS_S017_ID] FOREIGN KEY ([S017_ID]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_Lista Entradas Produtos_S018_CT_IBSCBS_S018_ID] FOREIGN KEY ([S018_ID]) REFERENCES [S018_CT_IBSCBS] ([S018_ID])
);
GO


CREATE TABLE [R001_ProdutosComercializados_CFOP] (
    [R001_ID] int NOT NULL IDENTITY,
    [IDProduto] nvarchar(14) NOT NULL,
    [R001_IsDentroUF] bit NOT NULL,
    [S010_ID] nvarchar(6) NOT NULL,
    [R001_Modelo] nvarchar(2) NOT NULL,
    CONSTRAINT [PK_R001_ProdutosComercializados_CFOP] PRIMARY KEY ([R001_ID]),
    CONSTRAINT [FK_R001_ProdutosComercializados_CFOP_Produtos_IDProduto] FOREIGN KEY ([IDProduto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_R001_ProdutosComercializados_CFOP_S010_CFOP_S010_ID] FOREIGN KEY ([S010_ID]) REFERENCES [S010_CFOP] ([S010_ID]) ON DELETE CASCADE
);
GO


CREATE TABLE [S013_Produtos_ControleDeAlteracoes] (
    [S013_ID] int NOT NULL IDENTITY,
    [IDProduto] nvarchar(14) NOT NULL,
    [S013_Campo] nvarchar(255) NOT NULL,
    [S013_DataHora] datetime2 NOT NULL,
    [S013_ValorAnterior] nvarchar(100) NOT NULL,
    [S013_ValorAtual] nvarchar(100) NOT NULL,
    [S013_AppName] nvarchar(250) NOT NULL,
    CONSTRAINT [PK_S013_Produtos_ControleDeAlteracoes] PRIMARY KEY ([S013_ID]),
    CONSTRAINT [FK_S013_Produtos_ControleDeAlteracoes_Produtos_IDProduto] FOREIGN KEY ([IDProduto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Saldo em Estoque - Produtos] (
    [Codigo] int NOT NULL IDENTITY,
    [Data] datetime2 NULL,
    [Produto] nvarchar(14) NOT NULL,
    [Qtde_Atual] float NULL,
    [Valor_Custo] float NULL,
    [Valor_Venda] decimal(19,4) NULL,
    [Qtde_Almoxarifado] float NULL,
    CONSTRAINT [PK_Saldo em Estoque - Produtos] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_Saldo em Estoque - Produtos_Produtos_Produto] FOREIGN KEY ([Produto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Tanques] (
    [Código] nvarchar(3) NOT NULL,
    [ID] int NOT NULL IDENTITY,
    [Alíquota] float NULL,
    [Data_Última_Entrada] datetime2 NULL,
    [Descrição] nvarchar(60) NULL,
    [Qtde_Atual] float NULL,
    [Qtde_Máxima] float NULL,
    [Qtde_Vendida] float NULL,
    [Plano_Conta_Custo] nvarchar(12) NULL,
    [Plano_Conta_Estoque] nvarchar(12) NULL,
    [Plano_Conta_Venda] nvarchar(12) NULL,
    [Situação_Tributária] nvarchar(2) NULL,
    [Valor] float NULL,
    [Valor_Médio] float NULL,
    [QtdeMaximaPorItemECF] int NULL,
    [Desativado] bit NULL,
    [GTIN] nvarchar(14) NULL,
    [IAT] nvarchar(1) NULL,
    [IPPT] nvarchar(1) NULL,
    [Unidade] nvarchar(6) NULL,
    [CST_Entrada] nvarchar(2) NULL,
    [CST_Saida] nvarchar(2) NULL,
    [TipoTributacao_PISCOFINS] nvarchar(1) NULL,
    [OrigemDaCompra] int NOT NULL,
    [MargemDeLucro] float NOT NULL,
    [IDCombustivel] nvarchar(14) NULL,
    [PISCOFINS_CST_Entrada] nvarchar(2) NULL,
    [PISCOFINS_CST_Saida] nvarchar(2) NULL,
    [TipoDeItemParaSPEDFISCAL] nvarchar(2) NULL,
    [COFINS_CST_Entrada] nvarchar(2) NULL,
    [COFINS_CST_Saida] nvarchar(2) NULL,
    [Codigo_Medidor] nvarchar(5) NULL,
    [Qtde_Monitorador] float NULL,
    [SynchExport_Stamp] datetime2 NULL,
    [Data_Ult_Synch_Monit] datetime2 NULL,
    [IDFiltro] nvarchar(3) NULL,
    [C027_ID] int NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Tanques] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Tanques_C003_UnidadesDeMedida_Unidade] FOREIGN KEY ([Unidade]) REFERENCES [C003_UnidadesDeMedida] ([C003_Unidade]),
    CONSTRAINT [FK_Tanques_C027_Automacoes_C027_ID] FOREIGN KEY ([C027_ID]) REFERENCES [C027_Automacoes] ([C027_ID]),
    CONSTRAINT [FK_Tanques_Plano de Contas_Plano_Conta_Custo] FOREIGN KEY ([Plano_Conta_Custo]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Tanques_Plano de Contas_Plano_Conta_Estoque] FOREIGN KEY ([Plano_Conta_Estoque]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Tanques_Plano de Contas_Plano_Conta_Venda] FOREIGN KEY ([Plano_Conta_Venda]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Tanques_Produtos_IDCombustivel] FOREIGN KEY ([IDCombustivel]) REFERENCES [Produtos] ([Código])
);
GO


CREATE TABLE [T015_NFSaida_NFReferenciada] (
    [T015_ID] int NOT NULL IDENTITY,
    [IDNF] int NOT NULL,
    [T015_CPFCNPJ] nvarchar(18) NOT NULL,
    [T015_DataDeEmissao] datetime2 NOT NULL,
    [T015_Modelo] nvarchar(100) NOT NULL,
    [T015_Numero] int NOT NULL,
    [T015_Serie] nvarchar(3) NOT NULL,
    [T015_UF] nvarchar(2) NOT NULL,
    [T015_ChaveAcesso] nvarchar(44) NULL,
    [T015_IsEstornado] bit NOT NULL,
    [T015_TipoDoc] nvarchar(100) NULL,
    [T015_SubSerie] nvarchar(15) NULL,
    [T015_PinSuframa] nvarchar(10) NULL,
    [T015_Outro] nvarchar(100) NULL,
    [T015_TipoTransporte] nvarchar(100) NULL,
    [T015_DataPrevista] datetime2 NULL,
    [T015_Valor] float NULL,
    [T048_ID] int NULL,
    [T044_ID] int NULL,
    CONSTRAINT [PK_T015_NFSaida_NFReferenciada] PRIMARY KEY ([T015_ID]),
    CONSTRAINT [FK_T015_NFSaida_NFReferenciada_NotasFiscais_Movimentos_IDNF] FOREIGN KEY ([IDNF]) REFERENCES [NotasFiscais_Movimentos] ([Codigo]) ON DELETE CASCADE,
    CONSTRAINT [FK_T015_NFSaida_NFReferenciada_T044_CT_Passagem_T044_ID] FOREIGN KEY ([T044_ID]) REFERENCES [T044_CT_Passagem] ([T044_ID]),
    CONSTRAINT [FK_T015_NFSaida_NFReferenciada_T048_CT_DocumentosAnterior_T048_ID] FOREIGN KEY ([T048_ID]) REFERENCES [T048_CT_DocumentosAnterior] ([T048_ID])
);
GO


CREATE TABLE [Bombas] (
    [Código] nvarchar(3) NOT NULL,
    [Tanque] nvarchar(3) NULL,
    [Última_Abertura] float NULL,
    [Última_Aferição] float NULL,
    [Último_Fechamento] float NULL,
    [Valor] float NULL,
    [Tanque_LMC] nvarchar(20) NULL,
    [Código_Automação] nvarchar(10) NULL,
    [Aferição] float NULL,
    [Último_Encerrante] float NULL,
    [Status] bit NULL,
    [Grupo_Ticket_Card_Smart] nvarchar(6) NULL,
    [BicoFisico] nvarchar(1) NULL,
    [Desativado] bit NULL,
    [IsAbastecendo] bit NOT NULL,
    [IsBombaMecanica] bit NOT NULL,
    [IsBloqueado] bit NOT NULL,
    [IDBomba] nvarchar(3) NOT NULL,
    [Fabricante] nvarchar(60) NOT NULL,
    [Modelo] nvarchar(100) NOT NULL,
    [TipoDeMedicao] int NOT NULL,
    [Serie] nvarchar(100) NOT NULL,
    [IsControlaEncerrante] bit NOT NULL,
    [ID] int NOT NULL IDENTITY,
    [BicosAtreladoSensor] nvarchar(max) NULL,
    [IDIdentFID_Cliente] nvarchar(max) NULL,
    [IsBloquearAutomacao] bit NOT NULL,
    [ValorPersonalizado] float NOT NULL,
    [DateChangePrice] datetime2 NULL,
    [DateCheckPrice] datetime2 NULL,
    [C027_ID] int NULL,
    [QtdeCasasVpl] int NOT NULL,
    [IsVlPersonalizadoEmNiveis] bit NOT NULL,
    [Valor_1] float NULL,
    [Valor_2] float NULL,
    CONSTRAINT [PK_Bombas] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Bombas_C027_Automacoes_C027_ID] FOREIGN KEY ([C027_ID]) REFERENCES [C027_Automacoes] ([C027_ID]),
    CONSTRAINT [FK_Bombas_Tanques_Tanque] FOREIGN KEY ([Tanque]) REFERENCES [Tanques] ([Código])
);
GO


CREATE TABLE [L015_Inventario_MedidorTanque] (
    [L015_ID] int NOT NULL IDENTITY,
    [L015_IDMedidor] nvarchar(5) NOT NULL,
    [L015_IDTanque] nvarchar(3) NOT NULL,
    [L015_Data] datetime2 NOT NULL,
    [L015_Volume] float NOT NULL,
    [L015_Volume_20C] float NULL,
    [L015_Volume_Complementar] float NULL,
    [L015_Altura_Produto] float NULL,
    [L015_Altura_Agua] float NULL,
    [L015_Temperatura] float NULL,
    [L015_Volume_Agua] float NULL,
    [L015_IsPrimeiraLeituraDia] bit NOT NULL,
    [L015_IsByRequest] bit NOT NULL,
    CONSTRAINT [PK_L015_Inventario_MedidorTanque] PRIMARY KEY ([L015_ID]),
    CONSTRAINT [FK_L015_Inventario_MedidorTanque_Tanques_L015_IDTanque] FOREIGN KEY ([L015_IDTanque]) REFERENCES [Tanques] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [L023_Descarga_MedidorTanque] (
    [L023_ID] int NOT NULL IDENTITY,
    [L023_IDMedidor] nvarchar(5) NOT NULL,
    [L023_IDTanque] nvarchar(3) NOT NULL,
    [L023_Data] datetime2 NOT NULL,
    [L023_Data_Inicial] datetime2 NOT NULL,
    [L023_Volume_Inicial] float NOT NULL,
    [L023_Volume_20C_Inicial] float NULL,
    [L023_Volume_Agua_Inicial] float NULL,
    [L023_Temperatura_Inicial] float NULL,
    [L023_Altura_Produto_Inicial] float NULL,
    [L023_Data_Final] datetime2 NOT NULL,
    [L023_Volume_Final] float NOT NULL,
    [L023_Volume_20C_Final] float NULL,
    [L023_Volume_Agua_Final] float NULL,
    [L023_Temperatura_Final] float NULL,
    [L023_Altura_Produto_Final] float NULL,
    [L023_StringDescarga] nvarchar(120) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_L023_Descarga_MedidorTanque] PRIMARY KEY ([L023_ID]),
    CONSTRAINT [FK_L023_Descarga_MedidorTanque_Tanques_L023_IDTanque] FOREIGN KEY ([L023_IDTanque]) REFERENCES [Tanques] ([Código]) ON DELETE CASCADE
);
GO


CREATE TABLE [Lista Entradas Combustíveis] (
    [Codigo] int NOT NULL IDENTITY,
    [Código_Entrada] int NULL,
    [Qtde] float NULL,
    [Percentual_ICMS] float NULL,
    [Percentual_IPI] float NULL,
    [Percentual_Lucro] float NULL,
    [Plano_Conta] nvarchar(12) NULL,
    [Tanque] nvarchar(3) NULL,
    [Valor_Frete] float NOT NULL,
    [Valor_Pago] float NOT NULL,
    [Valor_Desconto] float NOT NULL,
    [Entrada_Interna] bit NULL,
    [CFOP] nvarchar(6) NULL,
    [Unidade] nvarchar(6) NOT NULL,
    [Estoque_Inicial] float NULL,
    [Estoque_Final] float NULL,
    [Valor_Custo_Medio_Inicial] float NOT NULL,
    [Valor_Custo_Medio_Final] float NOT NULL,
    [Valor_Venda_Inicial] float NOT NULL,
    [Valor_Venda_Final] float NOT NULL,
    [Valor_Unitario] float NOT NULL,
    [Valor_ICMS_Retido] float NOT NULL,
    [Valor_Seguro] float NOT NULL,
    [Valor_Outras_Despesas_Acessorias] float NOT NULL,
    [S017_ID] nvarchar(3) NULL,
    [S018_ID] nvarchar(10) NULL,
    [AL_IBS] float NOT NULL,
    [BC_IBS] money NOT NULL,
    [VL_IBS] money NOT NULL,
    [AL_CBS] float NOT NULL,
    [BC_CBS] money NOT NULL,
    [VL_CBS] money NOT NULL,
    [AL_IS] float NOT NULL,
    [BC_IS] money NOT NULL,
    [VL_IS] money NOT NULL,
    [CST] nvarchar(2) NULL,
    [Origem] nvarchar(2) NULL,
    [Custo_Real] float NULL,
    [Almoxarifado] bit NULL,
    [BC_ICMS] money NOT NULL,
    [BC_ICMS_Substituicao] money NOT NULL,
    [VL_ICMS] money NOT NULL,
    [VL_IPI] money NOT NULL,
    [AL_ICMS_Substituicao] money NOT NULL,
    [CST_PIS] nvarchar(2) NULL,
    [CST_COFINS] nvarchar(2) NULL,
    [Bonificacao] bit NOT NULL,
    [VL_PIS] money NOT NULL,
    [VL_COFINS] money NOT NULL,
    [AL_PIS] float NOT NULL,
    [AL_COFINS] float NOT NULL,
    [BC_IPI] money NOT NULL,
    [BC_COFINS] money NOT NULL,
    [BC_PIS] money NOT NULL,
    [IsGeraFinanceiro] bit NOT NULL,
    [IsMovimentaEstoque] bit NOT NULL,
    [IDProduto] nvarchar(14) NOT NULL,
    [AL_ICMS_SN] float NOT NULL,
    [BC_ICMS_SN] money NOT NULL,
    [VL_ICMS_SN] money NOT NULL,
    [IsCompraAtivoImobilizado] bit NOT NULL,
    [AL_ICMS_DIF] float NOT NULL,
    [VL_ICMS_DIF] money NOT NULL,
    [BC_ICMS_DIF] money NOT NULL,
    [BC_FCP] money NOT NULL,
    [AL_FCP] money NOT NULL,
    [VL_FCP] money NOT NULL,
    [BC_FCPST] money NOT NULL,
    [AL_FCPST] money NOT NULL,
    [VL_FCPST] money NOT NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Lista Entradas Combustíveis] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_C003_UnidadesDeMedida_Unidade] FOREIGN KEY ([Unidade]) REFERENCES [C003_UnidadesDeMedida] ([C003_Unidade]) ON DELETE CASCADE,
    CONSTRAINT [FK_Lista Entradas Combustíveis_Entradas Combustíveis_Código_Entrada] FOREIGN KEY ([Código_Entrada]) REFERENCES [Entradas Combustíveis] ([Código]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_Plano de Contas_Plano_Conta] FOREIGN KEY ([Plano_Conta]) REFERENCES [Plano de Contas] ([Código]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_Produtos_IDProduto] FOREIGN KEY ([IDProduto]) REFERENCES [Produtos] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_Lista Entradas Combustíveis_S010_CFOP_CFOP] FOREIGN KEY ([CFOP]) REFERENCES [S010_CFOP] ([S010_ID]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_S017_CST_IBSCBS_S017_ID] FOREIGN KEY ([S017_ID]) REFERENCES [S017_CST_IBSCBS] ([S017_ID]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_S018_CT_IBSCBS_S018_ID] FOREIGN KEY ([S018_ID]) REFERENCES [S018_CT_IBSCBS] ([S018_ID]),
    CONSTRAINT [FK_Lista Entradas Combustíveis_Tanques_Tanque] FOREIGN KEY ([Tanque]) REFERENCES [Tanques] ([Código])
);
GO


CREATE TABLE [Saldo dos Tanques] (
    [Codigo] int NOT NULL IDENTITY,
    [Qtde_Abertura] float NULL,
    [Qtde_Fechamento] float NULL,
    [Tanque] nvarchar(3) NULL,
    CONSTRAINT [PK_Saldo dos Tanques] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_Saldo dos Tanques_Tanques_Tanque] FOREIGN KEY ([Tanque]) REFERENCES [Tanques] ([Código])
);
GO


CREATE TABLE [Saldo em Estoque - Combustíveis] (
    [Codigo] int NOT NULL IDENTITY,
    [Data] datetime2 NULL,
    [Qtde] float NULL,
    [Tanque] nvarchar(3) NULL,
    [Valor_Custo] float NULL,
    [Código_Terceiro] nvarchar(6) NULL,
    [Valor_Venda] decimal(19,4) NULL,
    [QtdeSped] float NULL,
    CONSTRAINT [PK_Saldo em Estoque - Combustíveis] PRIMARY KEY ([Codigo]),
    CONSTRAINT [FK_Saldo em Estoque - Combustíveis_Tanques_Tanque] FOREIGN KEY ([Tanque]) REFERENCES [Tanques] ([Código])
);
GO


CREATE TABLE [T046_CT_ProdutosPerigosos] (
    [T046_ID] int NOT NULL IDENTITY,
    [T023_ID] int NULL,
    [T015_ID] int NULL,
    [T046_NomeApropriado] nvarchar(150) NULL,
    [T046_ClasseRisco] nvarchar(40) NULL,
    [T046_GrupoEmbalagem] nvarchar(6) NULL,
    [T046_NumeroONU] int NOT NULL,
    [T046_UnidadeMedida] nvarchar(60) NULL,
    [T046_QtdeTotalProduto] float NOT NULL,
    [T046_QtdeTotalVolume] float NULL,
    CONSTRAINT [PK_T046_CT_ProdutosPerigosos] PRIMARY KEY ([T046_ID]),
    CONSTRAINT [FK_T046_CT_ProdutosPerigosos_T015_NFSaida_NFReferenciada_T015_ID] FOREIGN KEY ([T015_ID]) REFERENCES [T015_NFSaida_NFReferenciada] ([T015_ID]),
    CONSTRAINT [FK_T046_CT_ProdutosPerigosos_T023_CTe_T023_ID] FOREIGN KEY ([T023_ID]) REFERENCES [T023_CTe] ([T023_ID])
);
GO


CREATE TABLE [T049_CT_Unidades] (
    [T049_ID] int NOT NULL IDENTITY,
    [T015_ID] int NOT NULL,
    [T049_TipoUnidade] nvarchar(100) NOT NULL,
    [T049_Tipo] nvarchar(100) NOT NULL,
    [T049_Identificacao] nvarchar(20) NOT NULL,
    [T049_Qtde] float NOT NULL,
    [T049_ID_Pai] int NULL,
    CONSTRAINT [PK_T049_CT_Unidades] PRIMARY KEY ([T049_ID]),
    CONSTRAINT [FK_T049_CT_Unidades_T015_NFSaida_NFReferenciada_T015_ID] FOREIGN KEY ([T015_ID]) REFERENCES [T015_NFSaida_NFReferenciada] ([T015_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_T049_CT_Unidades_T049_CT_Unidades_T049_ID_Pai] FOREIGN KEY ([T049_ID_Pai]) REFERENCES [T049_CT_Unidades] ([T049_ID])
);
GO


CREATE TABLE [Movimentações em Vendas - Automação] (
    [Código] int NOT NULL IDENTITY,
    [Qtde] float NULL,
    [Data_Movimento] datetime2 NULL,
    [Hora_Movimento] datetime2 NULL,
    [Venda] bit NULL,
    [ECF] int NULL,
    [Bomba] nvarchar(3) NULL,
    [IsBuffer] bit NULL,
    [Encerrante] float NULL,
    [ValorPorLitro] decimal(19,4) NOT NULL,
    [ValorTotalDaVenda] decimal(19,4) NOT NULL,
    [IDIdentFID] nvarchar(20) NULL,
    [IsPrestadoConta] bit NOT NULL,
    [IsUtilizado] bit NOT NULL,
    [TipoDeUso] nvarchar(1) NULL,
    [IDVenda] int NULL,
    [IDFuncionario] nvarchar(6) NULL,
    [IDCliente] nvarchar(6) NULL,
    [IDBomba] nvarchar(3) NULL,
    [IDTanque] nvarchar(3) NULL,
    [EncerranteInicial] float NULL,
    [IDECF] int NULL,
    [COO] int NULL,
    [StringAbastecimento] nvarchar(200) NULL,
    [ValorCusto] decimal(19,4) NOT NULL,
    [IsPDVChecked] bit NULL,
    [ValorPorLitroOriginal] decimal(18,2) NULL,
    [IDIdentFID_Cliente] nvarchar(20) NULL,
    [IDCaixeiro] nvarchar(6) NULL,
    [SynchPS_Stamp] datetime2 NULL,
    [Synch_ID] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_Movimentações em Vendas - Automação] PRIMARY KEY ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas - Automação_Bombas_Bomba] FOREIGN KEY ([Bomba]) REFERENCES [Bombas] ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas - Automação_Funcionários_IDFuncionario] FOREIGN KEY ([IDFuncionario]) REFERENCES [Funcionários] ([Código]),
    CONSTRAINT [FK_Movimentações em Vendas - Automação_Impressoras Fiscais_IDECF] FOREIGN KEY ([IDECF]) REFERENCES [Impressoras Fiscais] ([Código])
);
GO


CREATE TABLE [T050_CT_Lacres] (
    [T050_ID] int NOT NULL IDENTITY,
    [T049_ID_Unid] int NULL,
    [T049_ID_Transp] int NULL,
    [T050_Lacre] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_T050_CT_Lacres] PRIMARY KEY ([T050_ID]),
    CONSTRAINT [FK_T050_CT_Lacres_T049_CT_Unidades_T049_ID_Transp] FOREIGN KEY ([T049_ID_Transp]) REFERENCES [T049_CT_Unidades] ([T049_ID]),
    CONSTRAINT [FK_T050_CT_Lacres_T049_CT_Unidades_T049_ID_Unid] FOREIGN KEY ([T049_ID_Unid]) REFERENCES [T049_CT_Unidades] ([T049_ID])
);
GO


CREATE TABLE [L034_ReservaAbastecimento] (
    [L034_ID] int NOT NULL IDENTITY,
    [IDMovAbastecimento] int NOT NULL,
    [IDPDV] int NOT NULL,
    [L034_App] nvarchar(100) NOT NULL,
    [L034_HostName] nvarchar(100) NOT NULL,
    [L034_Reserva_DataHora] datetime2 NOT NULL,
    [L034_IsReservado] bit NOT NULL,
    [L034_Retorno] nvarchar(200) NULL,
    CONSTRAINT [PK_L034_ReservaAbastecimento] PRIMARY KEY ([L034_ID]),
    CONSTRAINT [FK_L034_ReservaAbastecimento_Impressoras Fiscais_IDPDV] FOREIGN KEY ([IDPDV]) REFERENCES [Impressoras Fiscais] ([Código]) ON DELETE CASCADE,
    CONSTRAINT [FK_L034_ReservaAbastecimento_Movimentações em Vendas - Automação_IDMovAbastecimento] FOREIGN KEY ([IDMovAbastecimento]) REFERENCES [Movimentações em Vendas - Automação] ([Código]) ON DELETE CASCADE
);
GO


CREATE INDEX [IX_Boletim de Caixa_Plano_Conta] ON [Boletim de Caixa] ([Plano_Conta]);
GO


CREATE INDEX [IX_Bombas_C027_ID] ON [Bombas] ([C027_ID]);
GO


CREATE INDEX [IX_Bombas_Tanque] ON [Bombas] ([Tanque]);
GO


CREATE INDEX [IX_C001_Clientes_DiasDeFaturamento_IDCliente] ON [C001_Clientes_DiasDeFaturamento] ([IDCliente]);
GO


CREATE INDEX [IX_C002_Municipios_C002_UF] ON [C002_Municipios] ([C002_UF]);
GO


CREATE INDEX [IX_C006_BoletoCobranca_Carteiras_IDBanco] ON [C006_BoletoCobranca_Carteiras] ([IDBanco]);
GO


CREATE INDEX [IX_C011_Clientes_AutorizadosDownloadXML_Cliente_Id] ON [C011_Clientes_AutorizadosDownloadXML] ([Cliente_Id]);
GO


CREATE INDEX [IX_C013_CartoesFidelidade_C013_IDCliente] ON [C013_CartoesFidelidade] ([C013_IDCliente]);
GO


CREATE INDEX [IX_C013_CartoesFidelidade_IDDependente] ON [C013_CartoesFidelidade] ([IDDependente]);
GO


CREATE INDEX [IX_Cartões de Crédito_Conta_Corrente] ON [Cartões de Crédito] ([Conta_Corrente]);
GO


CREATE INDEX [IX_Cartões de Crédito_IDFornecedor] ON [Cartões de Crédito] ([IDFornecedor]);
GO


CREATE INDEX [IX_Cartões de Crédito_Plano_Conta] ON [Cartões de Crédito] ([Plano_Conta]);
GO


CREATE INDEX [IX_Cartões de Crédito_Plano_Conta_Juros] ON [Cartões de Crédito] ([Plano_Conta_Juros]);
GO


CREATE INDEX [IX_Cartões de Crédito_S019_Id] ON [Cartões de Crédito] ([S019_Id]);
GO


CREATE INDEX [IX_Cartões de Crédito_S051_ID] ON [Cartões de Crédito] ([S051_ID]);
GO


CREATE INDEX [IX_Clientes_C018_ID] ON [Clientes] ([C018_ID]);
GO


CREATE INDEX [IX_Clientes - Valores Personalizados_Cliente] ON [Clientes - Valores Personalizados] ([Cliente]);
GO


CREATE INDEX [IX_Clientes - Valores Personalizados_IDGrupoProduto] ON [Clientes - Valores Personalizados] ([IDGrupoProduto]);
GO


CREATE INDEX [IX_Clientes - Valores Personalizados_Produto] ON [Clientes - Valores Personalizados] ([Produto]);
GO


CREATE INDEX [IX_Códigos de Vendas_IDCaixa] ON [Códigos de Vendas] ([IDCaixa]);
GO


CREATE INDEX [IX_Códigos de Vendas_IDECF] ON [Códigos de Vendas] ([IDECF]);
GO


CREATE INDEX [IX_Códigos de Vendas_IDFuncionario] ON [Códigos de Vendas] ([IDFuncionario]);
GO


CREATE INDEX [IX_Contas a Pagar_C023_ID] ON [Contas a Pagar] ([C023_ID]);
GO


CREATE INDEX [IX_Contas a Pagar_Plano_Conta] ON [Contas a Pagar] ([Plano_Conta]);
GO


CREATE INDEX [IX_Contas a Receber_Cliente] ON [Contas a Receber] ([Cliente]);
GO


CREATE INDEX [IX_Contas a Receber_IDCaixa] ON [Contas a Receber] ([IDCaixa]);
GO


CREATE INDEX [IX_Contas a Receber_IDDependente] ON [Contas a Receber] ([IDDependente]);
GO


CREATE INDEX [IX_Contas a Receber_IDFuncionario] ON [Contas a Receber] ([IDFuncionario]);
GO


CREATE INDEX [IX_Contas a Receber_T006_ID] ON [Contas a Receber] ([T006_ID]);
GO


CREATE INDEX [IX_Contas Correntes_Banco] ON [Contas Correntes] ([Banco]);
GO


CREATE INDEX [IX_Contas Correntes_PC_Custodia] ON [Contas Correntes] ([PC_Custodia]);
GO


CREATE INDEX [IX_Contas Correntes_Plano_Conta] ON [Contas Correntes] ([Plano_Conta]);
GO


CREATE INDEX [IX_Dependentes_Cliente] ON [Dependentes] ([Cliente]);
GO


CREATE INDEX [IX_Entradas Combustíveis_Fornecedor] ON [Entradas Combustíveis] ([Fornecedor]);
GO


CREATE INDEX [IX_Entradas Produtos_Fornecedor] ON [Entradas Produtos] ([Fornecedor]);
GO


CREATE INDEX [IX_Faturas_Cliente] ON [Faturas] ([Cliente]);
GO


CREATE INDEX [IX_Faturas - Ítens_Fatura] ON [Faturas - Ítens] ([Fatura]);
GO


CREATE INDEX [IX_Fornecedores_Plano_Conta] ON [Fornecedores] ([Plano_Conta]);
GO


CREATE INDEX [IX_Fornecedores_Plano_Conta_Servico] ON [Fornecedores] ([Plano_Conta_Servico]);
GO


CREATE INDEX [IX_Funcionários_Cargo] ON [Funcionários] ([Cargo]);
GO


CREATE INDEX [IX_Funcionários_Plano_Conta] ON [Funcionários] ([Plano_Conta]);
GO


CREATE INDEX [IX_Grupos_Plano_Conta_Custo] ON [Grupos] ([Plano_Conta_Custo]);
GO


CREATE INDEX [IX_Grupos_Plano_Conta_Estoque] ON [Grupos] ([Plano_Conta_Estoque]);
GO


CREATE INDEX [IX_Grupos_Plano_Conta_Venda] ON [Grupos] ([Plano_Conta_Venda]);
GO


CREATE INDEX [IX_L015_Inventario_MedidorTanque_L015_IDTanque] ON [L015_Inventario_MedidorTanque] ([L015_IDTanque]);
GO


CREATE INDEX [IX_L021_MC_Leituras_IDProduto] ON [L021_MC_Leituras] ([IDProduto]);
GO


CREATE INDEX [IX_L022_MC_Tanques_IDProduto] ON [L022_MC_Tanques] ([IDProduto]);
GO


CREATE INDEX [IX_L023_Descarga_MedidorTanque_L023_IDTanque] ON [L023_Descarga_MedidorTanque] ([L023_IDTanque]);
GO


CREATE INDEX [IX_L030_MC_LivroCaixa_IDCaixa] ON [L030_MC_LivroCaixa] ([IDCaixa]);
GO


CREATE INDEX [IX_L030_MC_LivroCaixa_IDFuncionario] ON [L030_MC_LivroCaixa] ([IDFuncionario]);
GO


CREATE INDEX [IX_L030_MC_LivroCaixa_IDVenda] ON [L030_MC_LivroCaixa] ([IDVenda]);
GO


CREATE INDEX [IX_L034_ReservaAbastecimento_IDMovAbastecimento] ON [L034_ReservaAbastecimento] ([IDMovAbastecimento]);
GO


CREATE INDEX [IX_L034_ReservaAbastecimento_IDPDV] ON [L034_ReservaAbastecimento] ([IDPDV]);
GO


CREATE INDEX [IX_L035_PersonalizacaoDePrecoNoBico_L035_IDCliente] ON [L035_PersonalizacaoDePrecoNoBico] ([L035_IDCliente]);
GO


CREATE INDEX [IX_L035_PersonalizacaoDePrecoNoBico_L035_IDProduto] ON [L035_PersonalizacaoDePrecoNoBico] ([L035_IDProduto]);
GO


CREATE INDEX [IX_L038_CT_ServicoComposicao_T023_ID] ON [L038_CT_ServicoComposicao] ([T023_ID]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_CFOP] ON [Lista Entradas Combustíveis] ([CFOP]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_Código_Entrada] ON [Lista Entradas Combustíveis] ([Código_Entrada]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_IDProduto] ON [Lista Entradas Combustíveis] ([IDProduto]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_Plano_Conta] ON [Lista Entradas Combustíveis] ([Plano_Conta]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_S017_ID] ON [Lista Entradas Combustíveis] ([S017_ID]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_S018_ID] ON [Lista Entradas Combustíveis] ([S018_ID]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_Tanque] ON [Lista Entradas Combustíveis] ([Tanque]);
GO


CREATE INDEX [IX_Lista Entradas Combustíveis_Unidade] ON [Lista Entradas Combustíveis] ([Unidade]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_CFOP] ON [Lista Entradas Produtos] ([CFOP]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_Código_Entrada] ON [Lista Entradas Produtos] ([Código_Entrada]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_Plano_Conta] ON [Lista Entradas Produtos] ([Plano_Conta]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_Produto] ON [Lista Entradas Produtos] ([Produto]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_S017_ID] ON [Lista Entradas Produtos] ([S017_ID]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_S018_ID] ON [Lista Entradas Produtos] ([S018_ID]);
GO


CREATE INDEX [IX_Lista Entradas Produtos_Unidade] ON [Lista Entradas Produtos] ([Unidade]);
GO


CREATE INDEX [IX_Mapa Resumo_Código_ECF] ON [Mapa Resumo] ([Código_ECF]);
GO


CREATE INDEX [IX_Modelo - Boletos Bancários_Conta_Corrente] ON [Modelo - Boletos Bancários] ([Conta_Corrente]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_Cartão] ON [Movimentações em Cartões de Crédito] ([Cartão]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_Conta_Corrente] ON [Movimentações em Cartões de Crédito] ([Conta_Corrente]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_IDCaixa] ON [Movimentações em Cartões de Crédito] ([IDCaixa]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_IDFuncionario] ON [Movimentações em Cartões de Crédito] ([IDFuncionario]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_Plano_Conta] ON [Movimentações em Cartões de Crédito] ([Plano_Conta]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_Plano_Conta_Juros] ON [Movimentações em Cartões de Crédito] ([Plano_Conta_Juros]);
GO


CREATE INDEX [IX_Movimentações em Cartões de Crédito_T006_ID] ON [Movimentações em Cartões de Crédito] ([T006_ID]);
GO


CREATE INDEX [IX_Movimentações em Cheques_Conta_Corrente] ON [Movimentações em Cheques] ([Conta_Corrente]);
GO


CREATE INDEX [IX_Movimentações em Cheques_FuncionarioID] ON [Movimentações em Cheques] ([FuncionarioID]);
GO


CREATE INDEX [IX_Movimentações em Cheques_FuncionarioIDCobranca] ON [Movimentações em Cheques] ([FuncionarioIDCobranca]);
GO


CREATE INDEX [IX_Movimentações em Cheques_IDCliente] ON [Movimentações em Cheques] ([IDCliente]);
GO


CREATE INDEX [IX_Movimentações em Cheques_Plano_Conta] ON [Movimentações em Cheques] ([Plano_Conta]);
GO


CREATE INDEX [IX_Movimentações em Cheques_T006_ID] ON [Movimentações em Cheques] ([T006_ID]);
GO


CREATE INDEX [IX_Movimentações em Vendas_Cliente] ON [Movimentações em Vendas] ([Cliente]);
GO


CREATE INDEX [IX_Movimentações em Vendas_Código_ECF] ON [Movimentações em Vendas] ([Código_ECF]);
GO


CREATE INDEX [IX_Movimentações em Vendas_IDCaixa] ON [Movimentações em Vendas] ([IDCaixa]);
GO


CREATE INDEX [IX_Movimentações em Vendas_S010_ID] ON [Movimentações em Vendas] ([S010_ID]);
GO


CREATE INDEX [IX_Movimentações em Vendas_S017_ID] ON [Movimentações em Vendas] ([S017_ID]);
GO


CREATE INDEX [IX_Movimentações em Vendas_S018_ID] ON [Movimentações em Vendas] ([S018_ID]);
GO


CREATE INDEX [IX_Movimentações em Vendas_Unidade] ON [Movimentações em Vendas] ([Unidade]);
GO


CREATE INDEX [IX_Movimentações em Vendas - Automação_Bomba] ON [Movimentações em Vendas - Automação] ([Bomba]);
GO


CREATE INDEX [IX_Movimentações em Vendas - Automação_IDECF] ON [Movimentações em Vendas - Automação] ([IDECF]);
GO


CREATE INDEX [IX_Movimentações em Vendas - Automação_IDFuncionario] ON [Movimentações em Vendas - Automação] ([IDFuncionario]);
GO


CREATE INDEX [IX_Movimentacoes_CancelamentosNaECF_IDCaixa] ON [Movimentacoes_CancelamentosNaECF] ([IDCaixa]);
GO


CREATE INDEX [IX_Movimentacoes_CancelamentosNaECF_IDECF] ON [Movimentacoes_CancelamentosNaECF] ([IDECF]);
GO


CREATE INDEX [IX_NotasFiscais_Movimentos_Codigo_Cliente] ON [NotasFiscais_Movimentos] ([Codigo_Cliente]);
GO


CREATE INDEX [IX_NotasFiscais_Movimentos_Codigo_Modelo] ON [NotasFiscais_Movimentos] ([Codigo_Modelo]);
GO


CREATE INDEX [IX_NotasFiscais_Movimentos_S010_ID] ON [NotasFiscais_Movimentos] ([S010_ID]);
GO


CREATE INDEX [IX_Produtos_C009_ID_COFINS] ON [Produtos] ([C009_ID_COFINS]);
GO


CREATE INDEX [IX_Produtos_C009_ID_PIS] ON [Produtos] ([C009_ID_PIS]);
GO


CREATE INDEX [IX_Produtos_Grupo] ON [Produtos] ([Grupo]);
GO


CREATE INDEX [IX_Produtos_S017_ID_Entrada] ON [Produtos] ([S017_ID_Entrada]);
GO


CREATE INDEX [IX_Produtos_S017_ID_Saida] ON [Produtos] ([S017_ID_Saida]);
GO


CREATE INDEX [IX_Produtos_S018_ID_Entrada] ON [Produtos] ([S018_ID_Entrada]);
GO


CREATE INDEX [IX_Produtos_S018_ID_Saida] ON [Produtos] ([S018_ID_Saida]);
GO


CREATE INDEX [IX_Produtos_SubGrupo] ON [Produtos] ([SubGrupo]);
GO


CREATE INDEX [IX_Produtos_Unidade] ON [Produtos] ([Unidade]);
GO


CREATE INDEX [IX_R001_ProdutosComercializados_CFOP_IDProduto] ON [R001_ProdutosComercializados_CFOP] ([IDProduto]);
GO


CREATE INDEX [IX_R001_ProdutosComercializados_CFOP_S010_ID] ON [R001_ProdutosComercializados_CFOP] ([S010_ID]);
GO


CREATE INDEX [IX_R011_Cartao_TEF_ID_Cartao] ON [R011_Cartao_TEF] ([ID_Cartao]);
GO


CREATE INDEX [IX_R013_ControleTurnoPorFuncionario_IDCaixa] ON [R013_ControleTurnoPorFuncionario] ([IDCaixa]);
GO


CREATE INDEX [IX_R024_S001Grupo_S001_ID_Membro] ON [R024_S001Grupo] ([S001_ID_Membro]);
GO


CREATE INDEX [IX_R028_C027xC004_C004_ID] ON [R028_C027xC004] ([C004_ID]);
GO


CREATE INDEX [IX_S001_LoginInfo_Código] ON [S001_LoginInfo] ([Código]);
GO


CREATE INDEX [IX_S004_Recursos_S003_ID] ON [S004_Recursos] ([S003_ID]);
GO


CREATE INDEX [IX_S005_PermissoesParaRecursos_S004_ID] ON [S005_PermissoesParaRecursos] ([S004_ID]);
GO


CREATE INDEX [IX_S006_PermissoesParaModulos_S003_ID] ON [S006_PermissoesParaModulos] ([S003_ID]);
GO


CREATE INDEX [IX_S007_Auditoria_S001_ID] ON [S007_Auditoria] ([S001_ID]);
GO


CREATE INDEX [IX_S007_Auditoria_S004_ID] ON [S007_Auditoria] ([S004_ID]);
GO


CREATE INDEX [IX_S009_MediaDeConsumoPorPlaca_CodigoDeVenda] ON [S009_MediaDeConsumoPorPlaca] ([CodigoDeVenda]);
GO


CREATE INDEX [IX_S009_MediaDeConsumoPorPlaca_IDCaixa] ON [S009_MediaDeConsumoPorPlaca] ([IDCaixa]);
GO


CREATE INDEX [IX_S013_Produtos_ControleDeAlteracoes_IDProduto] ON [S013_Produtos_ControleDeAlteracoes] ([IDProduto]);
GO


CREATE INDEX [IX_S057_ICMS_AL_OP_Interestaduais_S057_UF_Destino] ON [S057_ICMS_AL_OP_Interestaduais] ([S057_UF_Destino]);
GO


CREATE INDEX [IX_S057_ICMS_AL_OP_Interestaduais_S057_UF_Origem] ON [S057_ICMS_AL_OP_Interestaduais] ([S057_UF_Origem]);
GO


CREATE INDEX [IX_Saldo dos Tanques_Tanque] ON [Saldo dos Tanques] ([Tanque]);
GO


CREATE INDEX [IX_Saldo em Estoque - Combustíveis_Tanque] ON [Saldo em Estoque - Combustíveis] ([Tanque]);
GO


CREATE INDEX [IX_Saldo em Estoque - Produtos_Produto] ON [Saldo em Estoque - Produtos] ([Produto]);
GO


CREATE INDEX [IX_SubGrupos_Grupo] ON [SubGrupos] ([Grupo]);
GO


CREATE INDEX [IX_T001_NumerosDeBoletoEmitido_IDModelo] ON [T001_NumerosDeBoletoEmitido] ([IDModelo]);
GO


CREATE INDEX [IX_T002_BufferDaTelaPDV_IDECF] ON [T002_BufferDaTelaPDV] ([IDECF]);
GO


CREATE INDEX [IX_T004_RemessaDeBoletoEmitido_IDModelo] ON [T004_RemessaDeBoletoEmitido] ([IDModelo]);
GO


CREATE INDEX [IX_T006_CupomNominalPorMovimento_IDDependente] ON [T006_CupomNominalPorMovimento] ([IDDependente]);
GO


CREATE INDEX [IX_T006_CupomNominalPorMovimento_IDNF] ON [T006_CupomNominalPorMovimento] ([IDNF]);
GO


CREATE INDEX [IX_T006_CupomNominalPorMovimento_S010_ID] ON [T006_CupomNominalPorMovimento] ([S010_ID]);
GO


CREATE INDEX [IX_T010_NumerosDeNFEmitidas_IDModelo] ON [T010_NumerosDeNFEmitidas] ([IDModelo]);
GO


CREATE INDEX [IX_T011_ImagemDosMeiosDePagtoUtilizados_IDCaixa] ON [T011_ImagemDosMeiosDePagtoUtilizados] ([IDCaixa]);
GO


CREATE INDEX [IX_T011_ImagemDosMeiosDePagtoUtilizados_IDECF] ON [T011_ImagemDosMeiosDePagtoUtilizados] ([IDECF]);
GO


CREATE INDEX [IX_T011_ImagemDosMeiosDePagtoUtilizados_IDVenda] ON [T011_ImagemDosMeiosDePagtoUtilizados] ([IDVenda]);
GO


CREATE INDEX [IX_T012_ImagemDosMeiosDeTrocoUtilizados_IDCaixa] ON [T012_ImagemDosMeiosDeTrocoUtilizados] ([IDCaixa]);
GO


CREATE INDEX [IX_T012_ImagemDosMeiosDeTrocoUtilizados_IDECF] ON [T012_ImagemDosMeiosDeTrocoUtilizados] ([IDECF]);
GO


CREATE INDEX [IX_T012_ImagemDosMeiosDeTrocoUtilizados_IDVenda] ON [T012_ImagemDosMeiosDeTrocoUtilizados] ([IDVenda]);
GO


CREATE INDEX [IX_T013_NFSaida_Transportadores_IDNF] ON [T013_NFSaida_Transportadores] ([IDNF]);
GO


CREATE INDEX [IX_T014_NFSaida_CFReferenciado_IDECF] ON [T014_NFSaida_CFReferenciado] ([IDECF]);
GO


CREATE INDEX [IX_T014_NFSaida_CFReferenciado_IDNF] ON [T014_NFSaida_CFReferenciado] ([IDNF]);
GO


CREATE INDEX [IX_T015_NFSaida_NFReferenciada_IDNF] ON [T015_NFSaida_NFReferenciada] ([IDNF]);
GO


CREATE INDEX [IX_T015_NFSaida_NFReferenciada_T044_ID] ON [T015_NFSaida_NFReferenciada] ([T044_ID]);
GO


CREATE INDEX [IX_T015_NFSaida_NFReferenciada_T048_ID] ON [T015_NFSaida_NFReferenciada] ([T048_ID]);
GO


CREATE INDEX [IX_T016_NFeEntradaCAB_T016_IDFornecedor] ON [T016_NFeEntradaCAB] ([T016_IDFornecedor]);
GO


CREATE INDEX [IX_T017_NFeEntradaITEMS_S017_ID] ON [T017_NFeEntradaITEMS] ([S017_ID]);
GO


CREATE INDEX [IX_T017_NFeEntradaITEMS_S018_ID] ON [T017_NFeEntradaITEMS] ([S018_ID]);
GO


CREATE INDEX [IX_T018_BoletosEmitidos_IDCliente] ON [T018_BoletosEmitidos] ([IDCliente]);
GO


CREATE INDEX [IX_T018_BoletosEmitidos_IDModelo] ON [T018_BoletosEmitidos] ([IDModelo]);
GO


CREATE UNIQUE INDEX [IX_T023_CTe_IDNF] ON [T023_CTe] ([IDNF]);
GO


CREATE INDEX [IX_T023_CTe_S017_ID] ON [T023_CTe] ([S017_ID]);
GO


CREATE INDEX [IX_T023_CTe_S018_ID] ON [T023_CTe] ([S018_ID]);
GO


CREATE INDEX [IX_T023_CTe_T022_ID] ON [T023_CTe] ([T022_ID]);
GO


CREATE INDEX [IX_T023_CTe_T023_Expedidor_IDEntidade] ON [T023_CTe] ([T023_Expedidor_IDEntidade]);
GO


CREATE INDEX [IX_T023_CTe_T023_IDFuncionario] ON [T023_CTe] ([T023_IDFuncionario]);
GO


CREATE INDEX [IX_T023_CTe_T023_Recebedor_IDEntidade] ON [T023_CTe] ([T023_Recebedor_IDEntidade]);
GO


CREATE INDEX [IX_T023_CTe_T023_Remetente_IDEntidade] ON [T023_CTe] ([T023_Remetente_IDEntidade]);
GO


CREATE INDEX [IX_T023_CTe_T023_Tomador_IDEntidade] ON [T023_CTe] ([T023_Tomador_IDEntidade]);
GO


CREATE UNIQUE INDEX [IX_T024_MDFe_IDNF] ON [T024_MDFe] ([IDNF]);
GO


CREATE INDEX [IX_T024_MDFe_T022_ID] ON [T024_MDFe] ([T022_ID]);
GO


CREATE INDEX [IX_T025_Boleto_Solicitacoes_T004_ID] ON [T025_Boleto_Solicitacoes] ([T004_ID]);
GO


CREATE INDEX [IX_T036_Ticket_Entregador] ON [T036_Ticket] ([Entregador]);
GO


CREATE INDEX [IX_T036_Ticket_T036_Codigo_venda] ON [T036_Ticket] ([T036_Codigo_venda]);
GO


CREATE INDEX [IX_T043_CT_Modal_InfAdicionais_T022_ID] ON [T043_CT_Modal_InfAdicionais] ([T022_ID]);
GO


CREATE INDEX [IX_T044_CT_Passagem_T023_ID] ON [T044_CT_Passagem] ([T023_ID]);
GO


CREATE INDEX [IX_T044_CT_Passagem_T024_ID] ON [T044_CT_Passagem] ([T024_ID]);
GO


CREATE INDEX [IX_T046_CT_ProdutosPerigosos_T015_ID] ON [T046_CT_ProdutosPerigosos] ([T015_ID]);
GO


CREATE INDEX [IX_T046_CT_ProdutosPerigosos_T023_ID] ON [T046_CT_ProdutosPerigosos] ([T023_ID]);
GO


CREATE INDEX [IX_T047_CT_QtdeCargas_T023_ID] ON [T047_CT_QtdeCargas] ([T023_ID]);
GO


CREATE INDEX [IX_T049_CT_Unidades_T015_ID] ON [T049_CT_Unidades] ([T015_ID]);
GO


CREATE INDEX [IX_T049_CT_Unidades_T049_ID_Pai] ON [T049_CT_Unidades] ([T049_ID_Pai]);
GO


CREATE INDEX [IX_T050_CT_Lacres_T049_ID_Transp] ON [T050_CT_Lacres] ([T049_ID_Transp]);
GO


CREATE INDEX [IX_T050_CT_Lacres_T049_ID_Unid] ON [T050_CT_Lacres] ([T049_ID_Unid]);
GO


CREATE INDEX [IX_T051_CT_Seguro_T024_ID] ON [T051_CT_Seguro] ([T024_ID]);
GO


CREATE INDEX [IX_T052_CT_Veiculos_T022_ID] ON [T052_CT_Veiculos] ([T022_ID]);
GO


CREATE INDEX [IX_Tanques_C027_ID] ON [Tanques] ([C027_ID]);
GO


CREATE INDEX [IX_Tanques_IDCombustivel] ON [Tanques] ([IDCombustivel]);
GO


CREATE INDEX [IX_Tanques_Plano_Conta_Custo] ON [Tanques] ([Plano_Conta_Custo]);
GO


CREATE INDEX [IX_Tanques_Plano_Conta_Estoque] ON [Tanques] ([Plano_Conta_Estoque]);
GO


CREATE INDEX [IX_Tanques_Plano_Conta_Venda] ON [Tanques] ([Plano_Conta_Venda]);
GO


CREATE INDEX [IX_Tanques_Unidade] ON [Tanques] ([Unidade]);
GO



ALTER TABLE [Boletim de Caixa] ADD [SynchPS_Stamp] datetime2 NULL;
GO

ALTER TABLE [Boletim de Caixa] ADD [Synch_ID] uniqueidentifier NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000';
GO

ALTER TABLE [Movimentações em Vendas] ADD [SynchExport_Stamp] datetime2 NULL;
GO

ALTER TABLE [Movimentações em Vendas - Automação] ADD [SynchExport_Stamp] datetime2 NULL;
GO

ALTER TABLE [NotasFiscais_Clientes] ADD [SynchPS_Stamp] datetime2 NULL;
GO

ALTER TABLE [NotasFiscais_Movimentos] ADD [SynchExport_Stamp] datetime2 NULL;
GO

-- Section 2: what the other parts read and write in the same database and 009's model does not map:
-- the synch service's model (041) and change tracking (044: S023), the conversion model (027/029),
-- the service registration (035/032: S044), the settings 007 reads ([Configurações do BeltaDex])
-- and the raw SQL of 007/011/044. Written by hand; keep it after the generated part above.

CREATE TABLE [S044_Servicos_Assemblies] (
    [S043_Id] int NOT NULL,
    [S044_Id] nvarchar(50) NOT NULL,
    [S044_Nome] nvarchar(200) NULL,
    [S044_Titulo] nvarchar(200) NULL,
    [S044_Versao] nvarchar(50) NULL,
    [S044_Caminho] nvarchar(max) NULL,
    CONSTRAINT [PK_S044_Servicos_Assemblies] PRIMARY KEY ([S043_Id], [S044_Id])
);
GO

CREATE TABLE [Configurações do BeltaDex] (
    [Ativacao_Provedor] nvarchar(max) NULL,
    [WebService_CargaTP] nvarchar(max) NULL
);
GO

CREATE TABLE [T021_DetalheDosMeiosDePagtoUtilizados_Cartao] (
    [T021_ID] int NOT NULL IDENTITY,
    [IDVenda] int NOT NULL,
    [T021_Valor] money NULL,
    [T021_Comprovante] nvarchar(max) NULL,
    [T021_BandeiraCapturada] nvarchar(50) NULL,
    CONSTRAINT [PK_T021_DetalheDosMeiosDePagtoUtilizados_Cartao] PRIMARY KEY ([T021_ID])
);
GO

CREATE TABLE [T031_IDGestao_IDMovimento] (
    [IDGestao] int NOT NULL,
    [IDMovimento] int NOT NULL,
    CONSTRAINT [PK_T031_IDGestao_IDMovimento] PRIMARY KEY ([IDGestao], [IDMovimento])
);
GO

CREATE TABLE [Terceiros - Estoque] (
    [Código] int NOT NULL IDENTITY,
    [Código_Entrada] int NULL,
    [Data_Última_Entrada] datetime NULL,
    [Qtde_Atual] float NULL,
    [Tanque] nvarchar(max) NULL,
    [Terceiro] nvarchar(max) NULL,
    [Valor_Médio] float NULL,
    [Código_Gestão] int NULL,
    CONSTRAINT [PK_Terceiros - Estoque] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [SubGrupos - Ticket Car Smart] (
    [SubGrupo] nvarchar(128) NOT NULL,
    [Descrição] nvarchar(max) NULL,
    [Grupo] nvarchar(max) NULL,
    CONSTRAINT [PK_SubGrupos - Ticket Car Smart] PRIMARY KEY ([SubGrupo])
);
GO

CREATE TABLE [TabelaReguaMedicao_Valores] (
    [Codigo] int NOT NULL IDENTITY,
    [Tabela] int NULL,
    [Leitura] float NULL,
    [Litros] float NULL,
    CONSTRAINT [PK_TabelaReguaMedicao_Valores] PRIMARY KEY ([Codigo])
);
GO

CREATE TABLE [C008_Brindes_ProdutosAssociados] ([C007_ID] int NOT NULL);
GO

CREATE TABLE [R007_C007_Clientes] ([C007_ID] int NOT NULL);
GO

CREATE TABLE [R008_C007_FP] ([C007_ID] int NOT NULL);
GO

CREATE TABLE [C010_Produtos_TabelaDePara_UnidadesDeMedida] ([IDProduto] nvarchar(14) NOT NULL);
GO

CREATE TABLE [ProdutosCompostos] ([IDProduto] nvarchar(14) NOT NULL);
GO

CREATE TABLE [C007_Brindes] (
    [C007_ID] int NOT NULL IDENTITY,
    CONSTRAINT [PK_C007_Brindes] PRIMARY KEY ([C007_ID])
);
GO

CREATE TABLE [Códigos da Gestão] (
    [Código] int NOT NULL IDENTITY,
    [ComputerName] nvarchar(max) NULL,
    [Código_Pai] int NULL,
    [DataHoraMovimento] datetime NULL,
    [DataHoraSistema] datetime NULL,
    [Histórico] nvarchar(max) NULL,
    [IDCaixa] int NULL,
    [IsConsolidado] bit NOT NULL DEFAULT 0,
    [IsEstornado] bit NOT NULL DEFAULT 0,
    [IsUnmaneged] bit NOT NULL DEFAULT 0,
    [Observacao] nvarchar(max) NULL,
    [Origem] nvarchar(max) NULL,
    [ResumoOperacao] nvarchar(max) NULL,
    [S001_ID] int NULL,
    [ValorOperacao] decimal(18,2) NULL,
    CONSTRAINT [PK_Códigos da Gestão] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Controle Bancário] (
    [Código] int NOT NULL IDENTITY,
    [Abastecimento] int NULL,
    [Caixa] nvarchar(max) NULL,
    [Cancelado] bit NULL,
    [Conta_Corrente] nvarchar(max) NULL,
    [Código_Gestão] int NULL,
    [Código_Origem] int NULL,
    [Código_Venda] int NULL,
    [Data] datetime NULL,
    [Data_Abertura] datetime NULL,
    [Data_Compensado] datetime NULL,
    [Data_Fechamento] datetime NULL,
    [Data_Movimento] datetime NULL,
    [Histórico] nvarchar(max) NULL,
    [Número_Cheque] nvarchar(max) NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Número_Documento] nvarchar(max) NULL,
    [Origem] nvarchar(max) NULL,
    [Plano_Conta] nvarchar(max) NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Controle Bancário_Synch_ID] DEFAULT NEWID(),
    [Tarifa_Bancária] bit NULL,
    [Tipo] nvarchar(max) NULL,
    [Valor] decimal(18,2) NULL,
    [Valor_Tarifa] decimal(18,2) NULL,
    CONSTRAINT [PK_Controle Bancário] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Créditos] (
    [Código] int NOT NULL IDENTITY,
    [CPF_CGC] nvarchar(max) NULL,
    [IDGestao] int NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Créditos_Synch_ID] DEFAULT NEWID(),
    [Valor_Prazo] decimal(18,2) NULL,
    [Valor_Vista] decimal(18,2) NULL,
    CONSTRAINT [PK_Créditos] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Créditos Recebidos] (
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Créditos Recebidos_Synch_ID] DEFAULT NEWID(),
    [IDGestao] int NULL,
    [Código] int NOT NULL DEFAULT 0,
    [CPF_CGC] nvarchar(max) NULL,
    [Caixa] nvarchar(max) NULL,
    [Crédito] decimal(18,2) NULL,
    [Código_Venda] int NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL,
    [Data_Movimento] datetime NULL,
    [Nome] nvarchar(max) NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Valor_Cheque] decimal(18,2) NULL,
    [Valor_Depósito] decimal(18,2) NULL,
    [Valor_Dinheiro] decimal(18,2) NULL,
    [Valor_Prazo] decimal(18,2) NULL,
    [Valor_Vista] decimal(18,2) NULL
);
GO

CREATE TABLE [CreditosRecebidos_CC] (
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_CreditosRecebidos_CC_Synch_ID] DEFAULT NEWID(),
    [DataHora_Movimento] datetime NULL,
    [Historico] nvarchar(max) NULL,
    [IDCaixa] int NULL,
    [IDCodigoGestao] int NULL,
    [IDCodigoVenda] int NULL,
    [IDCredito] int NULL,
    [IDECF] int NULL,
    [IDMovimento] int NULL,
    [Tipo] nvarchar(max) NULL,
    [Valor] decimal(18,2) NULL
);
GO

CREATE TABLE [CreditosRecebidos_ID] (
    [IDCredito] int NOT NULL,
    [CPF_CNPJ] nvarchar(max) NULL,
    [DataHora_Cadastro] datetime NULL,
    [DataHora_UltimoMovimento] datetime NULL,
    [Nome] nvarchar(max) NULL,
    CONSTRAINT [PK_CreditosRecebidos_ID] PRIMARY KEY ([IDCredito])
);
GO

CREATE TABLE [Despesas] (
    [Código] int NOT NULL IDENTITY,
    [Caixa] nvarchar(max) NULL,
    [Código_Origem] int NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL,
    [Data_Movimento] datetime NULL,
    [Histórico] nvarchar(max) NULL,
    [Origem] nvarchar(max) NULL,
    [Plano_Conta] nvarchar(max) NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Despesas_Synch_ID] DEFAULT NEWID(),
    [Valor] decimal(18,2) NULL,
    CONSTRAINT [PK_Despesas] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Factory] (
    [Código] nvarchar(128) NOT NULL,
    [CEP] nvarchar(max) NULL,
    [CGC] nvarchar(max) NULL,
    [CPF] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [FAX] nvarchar(max) NULL,
    [Telefone1] nvarchar(max) NULL,
    [Telefone2] nvarchar(max) NULL,
    [Telefone3] nvarchar(max) NULL,
    CONSTRAINT [PK_Factory] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Feriados] (
    [Código] int NOT NULL IDENTITY,
    CONSTRAINT [PK_Feriados] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Grupos - Ticket Car Smart] (
    [Código] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Grupos - Ticket Car Smart] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Impressoras Fiscais - SCHEDULE] (
    [Código] int NOT NULL IDENTITY,
    [ComandoECF] nvarchar(max) NULL,
    [Código_ECF] int NULL,
    CONSTRAINT [PK_Impressoras Fiscais - SCHEDULE] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [L001_SangriaSuprimento_MovimentacoesDeCaixa] (
    [L001_ID] int NOT NULL IDENTITY,
    [IDCaixa] int NULL,
    [IDFuncionario] int NULL,
    [L001_ComputerName] nvarchar(max) NULL,
    [L001_DataHoraMovimento] datetime NULL,
    [L001_IP] nvarchar(max) NULL,
    [L001_IsComSenha] bit NULL,
    [L001_IsLancamentoInterno] bit NULL,
    [L001_OBS] nvarchar(max) NULL,
    [L001_Tipo] nvarchar(max) NULL,
    [L001_Usuario] nvarchar(max) NULL,
    [L001_Valor] decimal(18,2) NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_L001_SangriaSuprimento_MovimentacoesDeCaixa_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_L001_SangriaSuprimento_MovimentacoesDeCaixa] PRIMARY KEY ([L001_ID])
);
GO

CREATE TABLE [L004_IntervencoesTecnicasEmBombas] (
    [L004_ID] int NOT NULL IDENTITY,
    [IDBico] int NULL,
    [L004_CNPJEmpresa] nvarchar(max) NULL,
    [L004_CPFTecnico] nvarchar(max) NULL,
    [L004_Data] nvarchar(max) NULL,
    [L004_EncerranteFinal] float NULL,
    [L004_EncerranteInicial] float NULL,
    [L004_Hora] nvarchar(max) NULL,
    [L004_JustificativaOcorrencia] nvarchar(max) NULL,
    [L004_MedidasAdotadas] nvarchar(max) NULL,
    [L004_Motivo] nvarchar(max) NULL,
    [L004_NomeTecnico] nvarchar(max) NULL,
    [L004_Numero] nvarchar(max) NULL,
    [L004_VolumeAferido] float NULL,
    [S001_ID] int NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_L004_IntervencoesTecnicasEmBombas_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_L004_IntervencoesTecnicasEmBombas] PRIMARY KEY ([L004_ID])
);
GO

CREATE TABLE [L005_LacresUtilizadosEmBombas] (
    [L005_ID] int NOT NULL IDENTITY,
    [IDBomba] int NULL,
    [L004_ID] int NULL,
    [L005_Data] nvarchar(max) NULL,
    [L005_DataTroca] nvarchar(max) NULL,
    [L005_Hora] nvarchar(max) NULL,
    [L005_Numero] nvarchar(max) NULL,
    [L005_NumeroTroca] nvarchar(max) NULL,
    [S001_ID] int NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_L005_LacresUtilizadosEmBombas_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_L005_LacresUtilizadosEmBombas] PRIMARY KEY ([L005_ID])
);
GO

CREATE TABLE [L014_LacresRemovidosEmBombas] (
    [L014_ID] int NOT NULL IDENTITY,
    [IDBomba] int NULL,
    [L004_ID] int NULL,
    [L014_Data] nvarchar(max) NULL,
    [L014_Hora] nvarchar(max) NULL,
    [L014_Numero] nvarchar(max) NULL,
    [S001_ID] int NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_L014_LacresRemovidosEmBombas_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_L014_LacresRemovidosEmBombas] PRIMARY KEY ([L014_ID])
);
GO

CREATE TABLE [S012_RelacaoMD5] (
    [S012_Arquivo] nvarchar(128) NOT NULL,
    [S012_MD5] nvarchar(max) NULL,
    CONSTRAINT [PK_S012_RelacaoMD5] PRIMARY KEY ([S012_Arquivo])
);
GO

CREATE TABLE [S023_Movimentacao_Sincronizada] (
    [S023_Id] int NOT NULL IDENTITY,
    [S023_ColumnPk] nvarchar(max) NULL,
    [S023_Registro] nvarchar(max) NULL,
    [S023_ValuePk] nvarchar(max) NULL,
    [S023_Data] nvarchar(max) NULL,
    CONSTRAINT [PK_S023_Movimentacao_Sincronizada] PRIMARY KEY ([S023_Id])
);
GO

CREATE TABLE [T001_MeiosDePagtoUtilizadosNaECF] (
    [T001_ID] int NOT NULL IDENTITY,
    [IDECF] int NOT NULL DEFAULT 0,
    [IDVenda] int NULL,
    [T001_COO] int NULL,
    [T001_CCF] int NULL,
    [T001_GNF] int NULL,
    [T001_FormaPagto] nvarchar(max) NULL,
    [T001_ComplementoFormaPagto] nvarchar(max) NULL,
    [T001_Valor] decimal(18,2) NOT NULL DEFAULT 0,
    [T001_Denominacao] nvarchar(max) NULL,
    [T001_DataMovimento] datetime NOT NULL DEFAULT GETDATE(),
    [T001_IsEstornado] bit NOT NULL DEFAULT 0,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_T001_MeiosDePagtoUtilizadosNaECF_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_T001_MeiosDePagtoUtilizadosNaECF] PRIMARY KEY ([T001_ID])
);
GO

CREATE TABLE [T005_DocumentosEmitidosNoECF] (
    [T005_ID] int NOT NULL IDENTITY,
    [IDECF] int NOT NULL DEFAULT 0,
    [T005_COO] int NULL,
    [T005_DataHoraFinalEmissao] datetime NULL,
    [T005_DataHoraMovimento] datetime NOT NULL DEFAULT GETDATE(),
    [T005_GNF] int NULL,
    [T005_GRG] int NULL,
    [T005_CDC] int NULL,
    [T005_Denominacao] nvarchar(max) NULL,
    [T005_DataECF] datetime NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_T005_DocumentosEmitidosNoECF_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_T005_DocumentosEmitidosNoECF] PRIMARY KEY ([T005_ID])
);
GO

CREATE TABLE [TabelaReguaMedicao] (
    [Codigo] int NOT NULL IDENTITY,
    [Descricao] nvarchar(max) NULL,
    CONSTRAINT [PK_TabelaReguaMedicao] PRIMARY KEY ([Codigo])
);
GO

CREATE TABLE [Terceiros] (
    [Código] nvarchar(128) NOT NULL,
    [Bairro] nvarchar(max) NULL,
    [CEP] nvarchar(max) NULL,
    [CGC] nvarchar(max) NULL,
    [Cidade] nvarchar(max) NULL,
    [Contato] nvarchar(max) NULL,
    [CPF] nvarchar(max) NULL,
    [Data_Cadastro] datetime NULL,
    [Data_Último_Movimento] datetime NULL,
    [EMail] nvarchar(max) NULL,
    [Endereço] nvarchar(max) NULL,
    [FAX] nvarchar(max) NULL,
    [HP] nvarchar(max) NULL,
    [IE] nvarchar(max) NULL,
    [Nome] nvarchar(max) NULL,
    [OBS] nvarchar(max) NULL,
    [RG] nvarchar(max) NULL,
    [Telefone1] nvarchar(max) NULL,
    [Telefone2] nvarchar(max) NULL,
    [Telefone3] nvarchar(max) NULL,
    [UF] nvarchar(max) NULL,
    [Valor_Último_Movimento] decimal(18,2) NULL,
    [Desativado] bit NULL,
    CONSTRAINT [PK_Terceiros] PRIMARY KEY ([Código])
);
GO

CREATE TABLE [Terceiros - Abastecimentos] (
    [Código] int NOT NULL IDENTITY,
    [Bomba] nvarchar(max) NULL,
    [Caixa] nvarchar(max) NULL,
    [Código_Venda] int NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL,
    [Data_Movimento] datetime NULL,
    [Hora] datetime NULL,
    [Número_Cupom_Fiscal] int NULL,
    [Qtde] float NULL,
    [Tanque] nvarchar(max) NULL,
    [Terceiro] nvarchar(max) NULL,
    [Valor] decimal(18,2) NULL,
    [Valor_Diferença] decimal(18,2) NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Terceiros - Abastecimentos_Synch_ID] DEFAULT NEWID(),
    CONSTRAINT [PK_Terceiros - Abastecimentos] PRIMARY KEY ([Código])
);
GO

ALTER TABLE [C003_UnidadesDeMedida] ADD
    [C003_ID] int NOT NULL DEFAULT 0;
GO

ALTER TABLE [C005_UF] ADD
    [C005_IsPermiteNFCe] bit NOT NULL DEFAULT 0,
    [C005_IsPAFECF] bit NOT NULL DEFAULT 0;
GO

ALTER TABLE [Empresa] ADD
    [Última_Compensação] datetime NULL,
    [Exportação] bit NULL,
    [Data_Último_Backup] datetime NULL,
    [Hora_Último_Backup] datetime NULL,
    [Base_Importacao] bit NULL,
    [ResponsavelNome] nvarchar(max) NULL,
    [ResponsavelFuncao] nvarchar(max) NULL,
    [PermiteCobrarISS] bit NOT NULL DEFAULT 0,
    [LastUpdate_DateTime] datetime NOT NULL DEFAULT GETDATE(),
    [RegistroANP] nvarchar(max) NULL,
    [IsPermitePED] bit NOT NULL DEFAULT 0,
    [Contador_Bairro] nvarchar(max) NULL,
    [Contador_CEP] nvarchar(max) NULL,
    [Contador_CNPJ] nvarchar(max) NULL,
    [Contador_Complemento] nvarchar(max) NULL,
    [Contador_Contato] nvarchar(max) NULL,
    [Contador_CPF] nvarchar(max) NULL,
    [Contador_CRC] nvarchar(max) NULL,
    [Contador_Endereco] nvarchar(max) NULL,
    [Contador_FAX] nvarchar(max) NULL,
    [Contador_Municipio] nvarchar(max) NULL,
    [Contador_Nome] nvarchar(max) NULL,
    [Contador_Numero] nvarchar(max) NULL,
    [Contador_Telefone] nvarchar(max) NULL,
    [Contador_UF] nvarchar(max) NULL,
    [NumeroJuntaComercial] nvarchar(max) NULL,
    [ResponsavelCPF] nvarchar(max) NULL,
    [IndiceApropriacaoCreditosComuns] int NOT NULL DEFAULT 0,
    [IndicadorTipoContribuicaoApurada] int NOT NULL DEFAULT 0,
    [LastUpdateDllMD5] nvarchar(max) NULL,
    [CheckBuild] nvarchar(max) NULL;
GO

ALTER TABLE [Impressoras Fiscais] ADD
    [TP_01] float NULL,
    [TP_02] float NULL,
    [TP_03] float NULL,
    [TP_04] float NULL,
    [TP_05] float NULL,
    [TP_06] float NULL,
    [TP_07] float NULL,
    [TP_08] float NULL,
    [TP_09] float NULL,
    [TP_10] float NULL,
    [TP_11] float NULL,
    [TP_12] float NULL,
    [TP_13] float NULL,
    [TP_14] float NULL,
    [TP_15] float NULL,
    [TP_16] float NULL,
    [Arredonda] bit NULL,
    [Bloqueado] bit NULL,
    [Caixa] nvarchar(max) NULL,
    [CartaoFidelidade_PortaSerial] nvarchar(max) NULL,
    [Cheque_TECBAN] bit NULL,
    [CodigoModeloFiscal] nvarchar(max) NULL,
    [DataECF] datetime NULL,
    [DataHoraUltimaReducaoZPorComando] datetime NULL,
    [Data_Abertura] datetime NULL,
    [Departamento] nvarchar(max) NULL,
    [ECF_SemArredondamento] bit NULL,
    [Gaveta] bit NULL,
    [GrandeTotal_Atual] decimal(18,2) NULL,
    [Horario_Reducao_Z] datetime NULL,
    [Horário_Verão] bit NULL,
    [Impressao_FechamentoDeCaixa_ResumoDetalhado] bit NULL,
    [Impressao_Outros] bit NULL,
    [Impressao_OutrosRelatorios_Is80mm] bit NULL,
    [Impressao_ReciboParaClientes] bit NULL,
    [Impressao_ReciboParaClientes_Is80mm] bit NULL,
    [Impressão_Cheques] bit NULL,
    [Impressão_NF] bit NULL,
    [Imprimir_NF] bit NULL,
    [IsConvenioICMS_5000_8501] bit NULL,
    [IsECFEmUso] bit NULL,
    [IsImprimirComprovanteControleEntrega80mm] bit NULL,
    [LeitorDeCheques] bit NULL,
    [Loja] nvarchar(max) NULL,
    [PDVPrincipal] bit NULL,
    [ParametroIncidenciaDescontoISSQN] nvarchar(max) NULL,
    [Permitir_ConsultaViaREDECARD] bit NULL,
    [Porta] nvarchar(max) NULL,
    [Reducao_Z_Automatica] bit NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Impressoras Fiscais_Synch_ID] DEFAULT NEWID(),
    [TEF_Dedicado] bit NULL,
    [TEF_Descricao] nvarchar(max) NULL,
    [TEF_GP] nvarchar(max) NULL,
    [TEF_Req] nvarchar(max) NULL,
    [TEF_Resp] nvarchar(max) NULL,
    [UltimoCupomFiscal_CodigoVenda] int NULL,
    [UltimoCupomFiscal_DataHoraMovimento] datetime NULL,
    [UltimoCupomFiscal_IsPodeCancelar] bit NULL,
    [UltimoCupomFiscal_NumeroCF] int NULL,
    [UltimoCupomFiscal_ValorAcrescimoClienteEspecial] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorAcrescimoNaVenda] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorDescontoAutomatico] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorDescontoClienteEspecial] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorDescontoNaVenda] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorTicketAbastecimento] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorTicketAlimentacao] decimal(18,2) NULL,
    [UltimoCupomFiscal_ValorTotal] decimal(18,2) NULL,
    [Utilizar_TEF] bit NULL,
    [ValorDoSuprimento] decimal(18,2) NULL;
GO

ALTER TABLE [Modelo - Notas Fiscais] ADD
    [ID] int NOT NULL DEFAULT 0;
GO

ALTER TABLE [Movimentações] ADD
    [Observacoes] nvarchar(max) NULL,
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Movimentações_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Clientes] ADD
    [Estado_Civil] nvarchar(max) NULL,
    [FAX] nvarchar(max) NULL,
    [Referência_Financeira_Telefone1] nvarchar(max) NULL,
    [Referência_Financeira_Telefone2] nvarchar(max) NULL,
    [Referência_Financeira_Telefone3] nvarchar(max) NULL,
    [Referência_Financeira_Telefone4] nvarchar(max) NULL,
    [Referência_Financeira_Telefone5] nvarchar(max) NULL,
    [Referência_Pessoal_Telefone1] nvarchar(max) NULL,
    [Referência_Pessoal_Telefone2] nvarchar(max) NULL,
    [Referência_Pessoal_Telefone3] nvarchar(max) NULL,
    [Referência_Pessoal_Telefone4] nvarchar(max) NULL,
    [Telefone1] nvarchar(max) NULL,
    [Telefone2] nvarchar(max) NULL,
    [Telefone3] nvarchar(max) NULL,
    [Bloqueio_Automático] bit NULL,
    [CaixaPostal] nvarchar(max) NULL,
    [Carência] smallint NULL,
    [Data_Bloqueio] datetime NULL,
    [Data_Cadastro] datetime NULL,
    [Data_Nascimento] datetime NULL,
    [Data_Último_Movimento] datetime NULL,
    [Data_Último_Pagto] datetime NULL,
    [Faturamento_DiasDePrazo] int NOT NULL DEFAULT 0,
    [HP] nvarchar(max) NULL,
    [IsEmailNFXMLPlus] bit NULL,
    [Juros_DiasDeCarencia] int NOT NULL DEFAULT 0,
    [Juros_IsCobrarAPartirDoVectoDoDocumento] bit NOT NULL DEFAULT 0,
    [Juros_IsJuroComposto] bit NOT NULL DEFAULT 0,
    [Juros_IsPermitirCobranca] bit NOT NULL DEFAULT 0,
    [Juros_IsUtilizarTaxaPersonalizada] bit NOT NULL DEFAULT 0,
    [Juros_TaxaPersonalizada] float NOT NULL DEFAULT 0,
    [ModeloPadraoNF] nvarchar(max) NULL,
    [Nacionalidade] nvarchar(max) NULL,
    [Naturalidade] nvarchar(max) NULL,
    [Nome_Mãe] nvarchar(max) NULL,
    [Nome_Pai] nvarchar(max) NULL,
    [OBS] nvarchar(max) NULL,
    [OutrasFormasDeContato] nvarchar(max) NULL,
    [Prazo] nvarchar(max) NULL,
    [Referência_Financeira_Agência] nvarchar(max) NULL,
    [Referência_Financeira_Banco] nvarchar(max) NULL,
    [Referência_Financeira_Conta_Corrente] nvarchar(max) NULL,
    [Referência_Financeira_Estabelecimento1] nvarchar(max) NULL,
    [Referência_Financeira_Estabelecimento2] nvarchar(max) NULL,
    [Referência_Pessoal_Nome1] nvarchar(max) NULL,
    [Referência_Pessoal_Nome2] nvarchar(max) NULL,
    [Renda_Mensal] decimal(18,2) NULL,
    [Valor_Último_Movimento] decimal(18,2) NULL,
    [Valor_Último_Pagto] decimal(18,2) NULL,
    [Vecto_Até_Dia1] int NULL,
    [Vecto_Até_Dia2] int NULL,
    [Vecto_Dia1] int NULL,
    [Vecto_Dia2] int NULL,
    [Vecto_Todo_Dia] int NULL,
    [Vem_Pagar] bit NULL,
    [Área] nvarchar(max) NULL;
GO

ALTER TABLE [Mapa Resumo] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Mapa Resumo_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Movimentacoes_CancelamentosNaECF] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Movimentacoes_CancelamentosNaECF_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Contas a Pagar] ADD
    [Data_Movimento] datetime NULL,
    [Código_Gestão] int NULL,
    [Código_Origem] int NULL,
    [Data_Pagamento] datetime NULL,
    [Data_Vencimento] datetime NULL,
    [Fornecedor] nvarchar(max) NULL,
    [Histórico] nvarchar(max) NULL,
    [Número_Documento] nvarchar(max) NULL,
    [Origem] nvarchar(max) NULL,
    [R003_ID] int NULL,
    [Tipo_Documento] nvarchar(max) NULL,
    [Valor] decimal(18,2) NULL,
    [Valor_Pago] decimal(18,2) NULL;
GO

ALTER TABLE [Funcionários] ADD
    [Comissão] float NULL;
GO

ALTER TABLE [NotasFiscais_Movimentos] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_NotasFiscais_Movimentos_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Movimentações em Vendas] ADD
    [Caixa] nvarchar(max) NULL,
    [Data_Abertura] datetime NULL;
GO

ALTER TABLE [Códigos de Vendas] ADD
    [C013_ID] int NULL,
    [Caixa] nvarchar(max) NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL;
GO

ALTER TABLE [T009_Nfe_Retornos] ADD
    [T009_XML] nvarchar(max) NULL;
GO

ALTER TABLE [T012_ImagemDosMeiosDeTrocoUtilizados] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_T012_ImagemDosMeiosDeTrocoUtilizados_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Produtos] ADD
    [Comissão] bit NULL;
GO

ALTER TABLE [Contas a Receber] ADD
    [Caixa] nvarchar(max) NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL;
GO

ALTER TABLE [Movimentações em Cartões de Crédito] ADD
    [Caixa] nvarchar(max) NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL;
GO

ALTER TABLE [Movimentações em Cheques] ADD
    [Caixa] nvarchar(max) NULL,
    [Data_Abertura] datetime NULL,
    [Data_Fechamento] datetime NULL;
GO

ALTER TABLE [Saldo em Estoque - Produtos] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Saldo em Estoque - Produtos_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Tanques] ADD
    [IDReguaDeMedicao] int NULL;
GO

ALTER TABLE [Saldo em Estoque - Combustíveis] ADD
    [Synch_ID] uniqueidentifier NOT NULL CONSTRAINT [DF_Saldo em Estoque - Combustíveis_Synch_ID] DEFAULT NEWID();
GO

ALTER TABLE [Turnos] ADD DEFAULT 0 FOR [IsIndividualizado];
ALTER TABLE [Turnos] ADD DEFAULT 0 FOR [IsCaixeiro];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_TaxaFCP];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_IsConsultaCadastroSefaz];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_ContigenciaNFAtivada];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_IsForcaSatParaUF];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_ContigenciaMDFeAtivada];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_ContigenciaCTeAtivada];
ALTER TABLE [C005_UF] ADD DEFAULT 0 FOR [C005_ContigenciaNFCeAtivada];
ALTER TABLE [Clientes] ADD DEFAULT 0 FOR [IsValorPersonalizadoSetaBico];
ALTER TABLE [Empresa] ADD DEFAULT NEWID() FOR [IDEmpresa];
ALTER TABLE [Empresa] ADD DEFAULT 0 FOR [IsBloquearMediantePendenciasDFe];
ALTER TABLE [Funcionários] ADD DEFAULT 0 FOR [IsSistema];
ALTER TABLE [Funcionários] ADD CONSTRAINT [DF_Funcionários_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsSomenteDeUsoInterno];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [AL_IBS];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [AL_CBS];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [AL_IS];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [BalancaCB_CasasDecimais];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsBalancaCB_Qtde];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsBalancaCB_Valor];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsPermitirAlterarPVEmEntradaNF];
ALTER TABLE [Produtos] ADD DEFAULT N'' FOR [CEST];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [Codigo_PlacarEletronico];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsOcultarLMC];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsForcaVendaCodigoBarra];
ALTER TABLE [Produtos] ADD DEFAULT 0 FOR [IsConverterParaUnidadeTributavelVendaPorDFe];
ALTER TABLE [Produtos] ADD CONSTRAINT [DF_Produtos_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [R001_ProdutosComercializados_CFOP] ADD DEFAULT N'' FOR [R001_Modelo];
ALTER TABLE [S010_CFOP] ADD DEFAULT N'' FOR [S010_Descricao];
ALTER TABLE [S010_CFOP] ADD DEFAULT N'' FOR [S010_Aplicacao];
ALTER TABLE [S010_CFOP] ADD DEFAULT N'' FOR [S010_Tipo];
ALTER TABLE [S010_CFOP] ADD DEFAULT N'' FOR [S010_Origem];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsPodeUtilizar];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsSistema];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsNaoGerarCreditoICMS];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsNaoGerarCreditoPISCOFINS];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsPermitirGerarDespesaNFAvulsa];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsExigeL101NFe];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsPermitidoParaNFCe];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsExigeTransportador];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsDevolucaoOuRetorno];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsVenda];
ALTER TABLE [S010_CFOP] ADD DEFAULT 0 FOR [S010_IsItensIgualCabecalho];
ALTER TABLE [Grupos] ADD DEFAULT N'' FOR [MultiCaixa_Turnos];
ALTER TABLE [Contas a Pagar] ADD CONSTRAINT [DF_Contas a Pagar_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Movimentações em Vendas] ADD CONSTRAINT [DF_Movimentações em Vendas_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [T011_ImagemDosMeiosDePagtoUtilizados] ADD CONSTRAINT [DF_T011_ImagemDosMeiosDePagtoUtilizados_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Contas a Receber] ADD CONSTRAINT [DF_Contas a Receber_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Movimentações em Cartões de Crédito] ADD CONSTRAINT [DF_Movimentações em Cartões de Crédito_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Movimentações em Cheques] ADD CONSTRAINT [DF_Movimentações em Cheques_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Tanques] ADD CONSTRAINT [DF_Tanques_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [L023_Descarga_MedidorTanque] ADD CONSTRAINT [DF_L023_Descarga_MedidorTanque_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Lista Entradas Combustíveis] ADD CONSTRAINT [DF_Lista Entradas Combustíveis_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
ALTER TABLE [Movimentações em Vendas - Automação] ADD CONSTRAINT [DF_Movimentações em Vendas - Automação_Synch_ID] DEFAULT NEWID() FOR [Synch_ID];
GO

