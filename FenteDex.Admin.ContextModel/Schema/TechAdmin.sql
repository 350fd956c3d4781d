-- Schema of the back-office database (TechAdmin), the tables of 016's model DBModel_TechAdmin
-- (ObjectContext.CreateDatabaseScript()) and the report view vw_rpt_ClientesSoftwaresUtilizados
-- that the model maps. T-SQL, batches separated by GO. Create the database first
-- (CREATE DATABASE [TechAdmin]), then run the batches in it. When an entity changes, regenerate the
-- tables from the model; TechAdminDbTests fails until then.
create table [dbo].[A001_Arquivos] (
    [A001_ID] [int] not null identity,
    [A001_Arquivo] [varbinary](max) not null,
    [A001_MD5] [varchar](32) not null,
    [A001_Nome] [varchar](256) not null,
    primary key ([A001_ID])
);
create table [dbo].[AX001_RamosAtividade] (
    [AX001_Id] [int] not null identity,
    [AX001_Descricao] [varchar](45) not null,
    [AX001_PossuiPropriedade] [bit] not null,
    primary key ([AX001_Id])
);
create table [dbo].[C001_Municipios] (
    [C001_ID] [int] not null identity,
    [C001_CEP] [varchar](11) not null,
    [C001_Distancia] [int] not null,
    [C001_IBGE] [bigint] null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    primary key ([C001_ID])
);
create table [dbo].[C002_Enderecos] (
    [C002_ID] [int] not null identity,
    [C001_ID] [int] not null,
    [C002_Bairro] [varchar](60) not null,
    [C002_CaixaPostal] [varchar](10) null,
    [C002_CEP] [varchar](11) not null,
    [C002_Complemento] [varchar](60) null,
    [C002_Logradouro] [varchar](100) not null,
    [C002_Numero] [varchar](15) null,
    [C002_LocalizacaoGeo] [geography] null,
    primary key ([C002_ID])
);
create table [dbo].[C003_EntidadesDeRelacionamentos] (
    [C003_ID] [int] not null identity,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_DataCadastro] [datetime2](7) not null,
    [C003_DataDesativacao] [datetime2](7) null,
    [C003_EMail] [varchar](500) null,
    [C003_FAX] [varchar](15) null,
    [C003_HomePage] [varchar](100) null,
    [C003_IE] [varchar](20) null,
    [C003_IsCliente] [bit] not null,
    [C003_IsDesativado] [bit] not null,
    [C003_IsFornecedor] [bit] not null,
    [C003_IsFuncionario] [bit] not null,
    [C003_IsInadimplente] [bit] not null,
    [C003_IsParceiro] [bit] not null,
    [C003_Messenger] [varchar](100) null,
    [C003_MotivoDesativacao] [varchar](1000) null,
    [C003_Nome] [varchar](100) not null,
    [C003_NomeContato] [varchar](100) null,
    [C003_Observacao] [varchar](1000) null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_RG] [varchar](20) null,
    [C003_Senha] [varchar](50) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_Telefone2] [varchar](15) null,
    [C003_Telefone3] [varchar](15) null,
    [C003_IsArquivoMorto] [bit] not null,
    [C003_LocalArquivo] [varchar](15) null,
    [C003_UtilizarUrlMobileDefinida] [bit] not null,
    [C003_URL_Servidor_Mobile] [varchar](50) null,
    [C003_Porta_Servidor_Mobile] [int] null,
    [C003_IsSuporteSobDemanda] [bit] not null,
    [C003_DfeQtdePendente] [int] null,
    [C003_DfeUltimaComunicacao] [datetime2](7) null,
    [C003_DfeIsBloqueio] [bit] null,
    [C003_CRT] [int] null,
    [C003_IndividualizarProdutos] [bit] not null,
    [C003_CertificadoNoBanco] [bit] null,
    [C003_VencimentoCertificado] [datetime2](7) null,
    [C003_IsAutomacao] [bit] null,
    [C003_AutomacaoModelo] [int] null,
    [C003_AutomacaoTipoComunicacao] [varchar](100) null,
    [C003_ID_ResponsavelComercial] [int] null,
    [C004_ID] [int] not null,
    [C012_ID] [int] null,
    [C015_ID] [uniqueidentifier] null,
    [C020_ID] [int] null,
    [C027_ID] [int] null,
    [C035_IDContaBancaria] [int] null,
    [AX001_Id] [int] null,
    [TpPlus_ID] [int] null,
    [C003_ProvedorEmail] [int] null,
    primary key ([C003_ID])
);
create table [dbo].[C004_GruposDeRelacionamento] (
    [C004_ID] [int] not null identity,
    [C004_Descricao] [varchar](60) not null,
    primary key ([C004_ID])
);
create table [dbo].[C005_SobreResponsaveis] (
    [C005_CPF] [varchar](14) not null,
    [C005_Celular] [varchar](15) null,
    [C005_DataNascimento] [datetime2](7) not null,
    [C005_Nome] [varchar](100) not null,
    [C005_RG] [varchar](20) not null,
    [C005_Telefone] [varchar](15) null,
    primary key ([C005_CPF])
);
create table [dbo].[C006_SoftwaresComercializados] (
    [C006_ID] [int] not null identity,
    [C006_Build] [varchar](20) null,
    [C006_Descricao] [varchar](30) not null,
    [C006_Emails] [varchar](max) null,
    [C006_GeraFinanceiro] [bit] not null,
    [C006_Guid_Sistema] [uniqueidentifier] null,
    [C006_Parente_ID] [int] null,
    [C006_Versao] [varchar](20) not null,
    [C006_ServiceName] [varchar](50) null,
    primary key ([C006_ID])
);
create table [dbo].[C007_IndexadoresFinanceiros] (
    [C007_ID] [int] not null identity,
    [C007_Descricao] [varchar](30) not null,
    [C007_Valor] [money] not null,
    primary key ([C007_ID])
);
create table [dbo].[C009_SobreLogin] (
    [C003_ID] [int] not null,
    [C009_DataHoraUltimoLogin] [datetime2](7) null,
    [C009_Horario_D1] [varchar](26) not null,
    [C009_Horario_D2] [varchar](26) not null,
    [C009_Horario_D3] [varchar](26) not null,
    [C009_Horario_D4] [varchar](26) not null,
    [C009_Horario_D5] [varchar](26) not null,
    [C009_Horario_D6] [varchar](26) not null,
    [C009_Horario_D7] [varchar](26) not null,
    [C009_ID] [int] not null identity,
    [C009_IsDesativado] [bit] not null,
    [C009_IsDeveUsuarioAlterarSenhaProximoLogon] [bit] not null,
    [C009_IsNaoPodeAlterarSenha] [bit] not null,
    [C009_IsPodeConferir] [bit] null,
    [C009_Nivel] [smallint] not null,
    [C009_Senha] [varchar](50) not null,
    [C009_SenhaLembrete] [varchar](50) null,
    [C009_Usuario] [varchar](15) not null,
    [C015_Id] [uniqueidentifier] null,
    [C046_ID] [int] null,
    primary key ([C003_ID])
);
create table [dbo].[C010_SobreFuncionarios] (
    [C003_ID] [int] not null,
    [C017_ID] [int] not null,
    [C010_DataNascimento] [datetime2](7) not null,
    [C010_Valor] [decimal](8, 2) not null,
    primary key ([C003_ID])
);
create table [dbo].[C011_ErrorManager] (
    [C003_ID] [int] not null,
    [C011_ID] [int] not null identity,
    [C011_DataHora_Reportado] [datetime2](7) not null,
    [C011_DataHora_Solucao] [datetime2](7) null,
    [C011_IP] [varchar](20) not null,
    [C011_Mensagem] [varchar](max) not null,
    [C011_NomeComputador] [varchar](50) not null,
    [C011_NomeDoSistema] [varchar](50) not null,
    [C011_NomeUsuario] [varchar](50) null,
    [C011_SO] [varchar](100) not null,
    [C011_Soluca] [varchar](max) null,
    [C011_StackTrace] [varchar](max) not null,
    [C011_Origem] [varchar](max) not null,
    [C011_URL] [varchar](200) null,
    [C011_VersaoDoSistema] [varchar](16) not null,
    primary key ([C003_ID], [C011_ID])
);
create table [dbo].[C012_PlanosDeContas] (
    [C012_ID] [int] not null identity,
    [C012_Descricao] [varchar](100) not null,
    [C012_IsBasico] [bit] not null,
    [C012_IsDesativado] [bit] not null,
    [C012_PC] [varchar](12) not null,
    primary key ([C012_ID])
);
create table [dbo].[C013_WSSugestoes] (
    [C013_ID] [int] not null identity,
    [C003_ID_Cliente] [int] not null,
    [C003_ID_Funcionario] [int] not null,
    [C006_ID] [int] not null,
    [C013_DataHora_Implementacao] [datetime2](7) null,
    [C013_DataHora_Rejeicao] [datetime2](7) null,
    [C013_DataHora_Reportado] [datetime2](7) not null,
    [C013_DataHora_Retorno] [datetime2](7) null,
    [C013_NomeDoContato] [varchar](100) not null,
    [C013_Resposta] [varchar](max) null,
    [C013_Sugestao] [varchar](max) not null,
    [C013_VersaoDoProdutoUtilizado] [varchar](50) not null,
    primary key ([C013_ID])
);
create table [dbo].[C014_Empresa] (
    [C014_ID] [int] not null identity,
    [C003_IDEntidade] [int] not null,
    [C014_AliquotaISS] [float] not null,
    [C014_Certificado] [varbinary](max) not null,
    [C014_CertificadoSenha] [varchar](15) not null,
    [C014_CNAE] [varchar](15) not null,
    [C014_CodigoTributacaoMunicipio_ISS] [varchar](20) null,
    [C014_IM] [varchar](15) not null,
    [C014_ListaServicoNFSe] [varchar](15) not null,
    [C014_Logo] [varbinary](max) not null,
    [C014_SerieNF] [varchar](3) null,
    [C014_Senha_NFSe] [varchar](20) null,
    [C014_UltimoNumeroNFSe] [int] null,
    [C014_UltimoNumeroRPS] [bigint] null,
    [C014_UrlQrCode] [varchar](max) null,
    [C014_Usuario_NFSe] [varchar](200) null,
    [C014_WS_NFSe] [varchar](max) not null,
    primary key ([C014_ID])
);
create table [dbo].[C015_Holding] (
    [C015_Id] [uniqueidentifier] not null,
    [C003_ID_Matriz] [int] null,
    [C015_IndividualizarProdutos] [bit] not null,
    [C015_Nome] [varchar](100) not null,
    [C015_Portal_DB] [varchar](60) null,
    [C015_Portal_Servidor] [varchar](60) null,
    [C015_Portal_WsUrl] [varchar](150) null,
    [C015_BancoDados_Hospedagem] [int] null,
    [C015_BancoDados_Dns] [varchar](200) null,
    [C015_BancoDados_Banco] [varchar](50) null,
    [C015_BancoDados_Usuario] [varchar](50) null,
    [C015_BancoDados_Senha] [varchar](50) null,
    [C015_App_Hospedagem] [int] null,
    [C015_App_Dns] [varchar](200) null,
    [C015_App_Acesso] [varchar](200) null,
    [C015_App_Usuario] [varchar](50) null,
    [C015_App_Senha] [varchar](50) null,
    [C015_SincronizacaoInicial] [bit] not null,
    primary key ([C015_Id])
);
create table [dbo].[C016_SobrePortaleEntidades] (
    [C003_ID] [int] not null,
    [C016_Portal_DB] [varchar](60) not null,
    [C016_Portal_Servidor] [varchar](60) not null,
    [C016_Portal_WsUrl] [varchar](150) not null,
    [C016_SincronizacaoInicial] [bit] not null,
    primary key ([C003_ID])
);
create table [dbo].[C017_Cargos] (
    [C017_ID] [int] not null identity,
    [C017_Nome] [varchar](50) not null,
    primary key ([C017_ID])
);
create table [dbo].[C018_UnidadeMedida] (
    [C018_ID] [int] not null identity,
    [C018_Descricao] [varchar](60) not null,
    [C018_IsDesativado] [bit] not null,
    [C018_IsPermiteCasaDecimal] [bit] not null,
    [C018_Unidade] [varchar](6) not null,
    primary key ([C018_ID])
);
create table [dbo].[C019_Produtos] (
    [C019_ID] [int] not null identity,
    [C018_ID] [int] not null,
    [C019_CodigoBarra] [varchar](14) null,
    [C019_Descricao] [varchar](60) not null,
    [C019_IsDesativado] [bit] not null,
    [C019_ValorVenda] [decimal](18, 2) not null,
    primary key ([C019_ID])
);
create table [dbo].[C020_ServidoresBackupCloud] (
    [C020_ID] [int] not null identity,
    [C020_Horario] [datetime2](7) not null,
    [C020_Nome] [varchar](50) not null,
    [C020_Url] [varchar](500) not null,
    primary key ([C020_ID])
);
create table [dbo].[C021_Veiculos] (
    [C021_ID] [int] not null identity,
    [C021_AnoFabricacao] [smallint] not null,
    [C021_AnoModelo] [smallint] not null,
    [C021_Chassi] [varchar](30) not null,
    [C021_DataVectoGarantia] [datetime2](7) null,
    [C021_IsDesativado] [bit] not null,
    [C021_IsNaGarantia] [bit] not null,
    [C021_IsQuitado] [bit] not null,
    [C021_IsRastreador] [bit] not null,
    [C021_Motor] [varchar](30) not null,
    [C021_Observacoes] [varchar](max) not null,
    [C021_Placa] [varchar](8) null,
    [C021_Renavam] [varchar](15) null,
    [C039_ID] [int] not null,
    [S014_ID] [int] not null,
    primary key ([C021_ID])
);
create table [dbo].[C022_Abastecimentos] (
    [C022_ID] [int] not null identity,
    [C003_ID_Funcionario] [int] not null,
    [C003_ID_Posto] [int] not null,
    [C021_ID] [int] not null,
    [C022_Combustivel] [varchar](1) not null,
    [C022_Data_Movimento] [datetime2](7) not null,
    [C022_KM] [int] not null,
    [C022_Quantidade] [decimal](18, 3) not null,
    [C022_Tipo_Abastecimento] [varchar](1) not null,
    [C022_Valor_Total] [decimal](18, 2) not null,
    [C022_Valor_Unitario] [decimal](18, 2) not null,
    primary key ([C022_ID])
);
create table [dbo].[C023_Vistorias] (
    [C023_ID] [int] not null identity,
    [C021_ID] [int] not null,
    [C003_ID_Responsavel] [int] not null,
    [C003_ID_Condutor] [int] not null,
    [C023_Data_Movimento] [datetime2](7) not null,
    [C023_Realizado] [varchar](1) not null,
    [C023_Documentos] [bit] not null,
    [C023_CintoSeguraca] [bit] not null,
    [C023_Buzina] [bit] not null,
    [C023_Velocimetro] [bit] not null,
    [C023_Som] [bit] not null,
    [C023_PainelGeral] [bit] not null,
    [C023_Bancos] [bit] not null,
    [C023_ParaSol] [bit] not null,
    [C023_Extintor] [bit] not null,
    [C023_FreioMão] [bit] not null,
    [C023_ComandoDuplo] [bit] not null,
    [C023_EspelhoRetroviso] [bit] not null,
    [C023_Higiene] [bit] not null,
    [C023_TrilhoBanco] [bit] not null,
    [C023_ParaChoque] [bit] not null,
    [C023_PiscaAlerta] [bit] not null,
    [C023_LuzBaixa] [bit] not null,
    [C023_LuzMedia] [bit] not null,
    [C023_LuzAlta] [bit] not null,
    [C023_LuzFreio] [bit] not null,
    [C023_LuzRe] [bit] not null,
    [C023_LuzPlaca] [bit] not null,
    [C023_LimpadoresParabrisa] [bit] not null,
    [C023_TrincasParabrisa] [bit] not null,
    [C023_Placas] [bit] not null,
    [C023_Pneus] [bit] not null,
    [C023_Estepe] [bit] not null,
    [C023_ChaveRoda] [bit] not null,
    [C023_Triangulo] [bit] not null,
    [C023_Macaco] [bit] not null,
    [C023_PinturaLataria] [bit] not null,
    [C023_AmassadosArranhados] [bit] not null,
    [C023_SilenciadorRuidosMotor] [bit] not null,
    [C023_Observações] [varchar](250) null,
    primary key ([C023_ID])
);
create table [dbo].[C024_Revisoes] (
    [C024_ID] [int] not null identity,
    [C021_ID] [int] not null,
    [C003_ID_Fornecedor] [int] not null,
    [C003_ID_Responsavel] [int] not null,
    [C024_Descricao] [varchar](80) not null,
    [C024_Data_Movimento] [datetime2](7) not null,
    [C024_KM] [int] not null,
    [C024_Observacao] [varchar](250) null,
    primary key ([C024_ID])
);
create table [dbo].[C025_Multas] (
    [C025_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C021_ID] [int] not null,
    [C025_Data_Autuacao] [datetime2](7) not null,
    [C025_Data_Movimento] [datetime2](7) not null,
    [C025_Data_Vencimento] [datetime2](7) not null,
    [C025_IsConferido] [bit] not null,
    [C025_Observacao] [varchar](max) not null,
    [C025_Pontos] [int] not null,
    [C025_Valor] [decimal](18, 2) not null,
    [S025_ID] [int] not null,
    primary key ([C025_ID])
);
create table [dbo].[C026_ControleVeiculos] (
    [C026_ID] [int] not null identity,
    [C021_ID] [int] not null,
    [C003_ID_Condutor] [int] not null,
    [C003_ID_Responsavel] [int] not null,
    [C026_Data_Saida] [datetime2](7) not null,
    [C026_KM_Saida] [int] not null,
    [C026_Data_Chegada] [datetime2](7) null,
    [C026_KM_Chegada] [int] null,
    [C026_QuantidadeCombustivel] [varchar](1) not null,
    [C026_Itinerario] [varchar](80) null,
    [C026_TipoUso] [varchar](1) not null,
    [C026_Vistoriado] [bit] not null,
    primary key ([C026_ID])
);
create table [dbo].[C027_BandeirasPostos] (
    [C027_ID] [int] not null identity,
    [C027_Nome] [varchar](50) not null,
    primary key ([C027_ID])
);
create table [dbo].[C028_CampanhasMarketing] (
    [C028_ID] [int] not null identity,
    [C028_Nome] [varchar](50) not null,
    [C028_Descricao] [varchar](250) null,
    primary key ([C028_ID])
);
create table [dbo].[C029_ListasMarketing] (
    [C029_ID] [int] not null identity,
    [C029_Nome] [varchar](50) not null,
    [C029_Descricao] [varchar](250) null,
    [C029_DataCriacao] [datetime2](7) not null,
    primary key ([C029_ID])
);
create table [dbo].[C030_EmailsMarketing] (
    [C030_ID] [int] not null identity,
    [C029_ID] [int] not null,
    [C030_Email] [varchar](50) not null,
    [C030_Desativado] [bit] not null,
    primary key ([C030_ID])
);
create table [dbo].[C031_MensagensMarketing] (
    [C031_ID] [int] not null identity,
    [C028_ID] [int] null,
    [C029_ID] [int] not null,
    [C031_Nome] [varchar](50) not null,
    [C031_Assunto] [varchar](50) null,
    [C031_RemetenteNome] [varchar](50) null,
    [C031_RemetenteEmail] [varchar](50) not null,
    [C031_Corpo] [varchar](max) not null,
    [C031_RespostaEmail] [varchar](max) null,
    primary key ([C031_ID])
);
create table [dbo].[C032_MovimentoMarketing] (
    [C032_ID] [int] not null identity,
    [C031_ID] [int] not null,
    [C032_Destinatario] [varchar](50) not null,
    [C032_DataCriacao] [datetime2](7) not null,
    [C032_DataEnvio] [datetime2](7) null,
    [C032_Error] [varchar](max) null,
    primary key ([C032_ID])
);
create table [dbo].[C033_BaseConhecimento] (
    [C033_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [C033_Nome] [varchar](50) not null,
    [C033_Tipo] [varchar](1) not null,
    [C033_CodError] [varchar](50) null,
    [C033_DataCadastro] [datetime2](7) not null,
    [C033_Prioridade] [varchar](1) null,
    [C033_Descricao] [varchar](max) not null,
    [C033_Solucao] [varchar](max) null,
    [C033_PalavrasChave] [varchar](100) not null,
    [C033_Status] [varchar](1) not null,
    [C033_VersaoProblema] [varchar](50) not null,
    [C033_VersaoSolucao] [varchar](50) null,
    primary key ([C033_ID])
);
create table [dbo].[C034_Bancos] (
    [C034_ID] [varchar](3) not null,
    [C034_Descricao] [varchar](50) not null,
    [C034_Desativado] [bit] not null,
    primary key ([C034_ID])
);
create table [dbo].[C035_ContasBancarias] (
    [C035_ID] [int] not null identity,
    [C034_IDBanco] [varchar](3) not null,
    [C035_Agencia] [varchar](6) not null,
    [C035_Conta] [varchar](15) not null,
    [C035_CNAB] [varchar](3) not null,
    [C035_Contrato] [varchar](20) not null,
    [C035_Carteira] [varchar](10) not null,
    [C035_Convenio] [varchar](10) not null,
    [C035_TipoDeJuros] [varchar](1) not null,
    [C035_Juro] [float] not null,
    [C035_Mora] [float] not null,
    [C035_Instrucoes] [varchar](max) null,
    [C035_Desativado] [bit] not null,
    [C035_IsConverterPecentualEmValorNaImpressao] [bit] not null,
    [C035_UltimoNumeroBoleto] [bigint] null,
    [C035_UltimoNumeroRemessa] [int] null,
    [C035_IsContaVinculadaBoleto] [bit] not null,
    primary key ([C035_ID])
);
create table [dbo].[C036_CarteirasBanco] (
    [C036_ID] [int] not null identity,
    [C034_IDBanco] [varchar](3) not null,
    [C036_Carteira] [varchar](10) not null,
    primary key ([C036_ID])
);
create table [dbo].[C037_Feriados] (
    [C037_ID] [int] not null identity,
    [C037_Nome] [varchar](50) not null,
    [C037_Data] [datetime2](7) not null,
    primary key ([C037_ID])
);
create table [dbo].[C038_ContatoResponsavel] (
    [C038_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C017_ID] [int] not null,
    [C038_Nome] [varchar](150) not null,
    [C038_Email] [varchar](200) null,
    [C038_TelefoneFixo] [varchar](11) null,
    [C038_TelefoneMovel] [varchar](11) null,
    primary key ([C038_ID])
);
create table [dbo].[C039_ModelosDeVeiculos] (
    [C039_ID] [int] not null identity,
    [C039_Descricao] [varchar](100) not null,
    [S015_ID] [int] not null,
    [S026_ID] [int] not null,
    primary key ([C039_ID])
);
create table [dbo].[C041_Conexao] (
    [C041_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C041_Tipo] [int] not null,
    [C041_Servidor] [varchar](100) not null,
    [C041_Usuario] [varchar](50) not null,
    [C041_Senha] [varchar](50) not null,
    primary key ([C041_ID])
);
create table [dbo].[C042_RecursosTPPlus] (
    [C042_Id] [uniqueidentifier] not null,
    [C042_RecursoId] [uniqueidentifier] null,
    [C042_Icone] [varchar](100) null,
    [C042_Url] [varchar](300) null,
    [C042_Tipo] [int] not null,
    [C042_Ordem] [int] not null,
    [C042_PermiteLoginSecundario] [bit] not null,
    [C042_SomenteElectron] [bit] not null,
    [C042_SomenteUsuarioRoot] [bit] not null,
    [C042_IsEmDesenvolvimento] [bit] not null,
    [C042_VersaoApartir] [varchar](20) null,
    primary key ([C042_Id])
);
create table [dbo].[C043_RecursoLocalizadoTPPlus] (
    [C042_Id] [uniqueidentifier] not null,
    [C043_Locale] [varchar](50) not null,
    [C043_Titulo] [varchar](100) not null,
    primary key ([C042_Id], [C043_Locale])
);
create table [dbo].[C044_RecursosTPPlusVersionamento] (
    [C044_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C044_DataHora] [datetime2](7) not null,
    [C044_Hash] [varchar](256) not null,
    [C044_Recursos] [varchar](max) not null,
    [C044_VersaoTPPlus] [varchar](20) not null,
    primary key ([C044_ID])
);
create table [dbo].[C045_RecursosTechAdmin] (
    [C045_ID] [uniqueidentifier] not null,
    [C045_Descricao] [varchar](200) not null,
    [C045_Ordem] [int] not null,
    [C045_ParentID] [uniqueidentifier] null,
    primary key ([C045_ID])
);
create table [dbo].[C046_PerfisDeUsuarios] (
    [C046_ID] [int] not null identity,
    [C046_IsAdministrador] [bit] not null,
    [C046_IsDesativado] [bit] not null,
    [C046_Nome] [varchar](100) not null,
    primary key ([C046_ID])
);
create table [dbo].[L001_EntityHostAddress] (
    [C003_Id] [int] not null,
    [L001_HostAddress] [varchar](100) not null,
    [L001_Datetime] [datetime2](7) not null,
    primary key ([C003_Id])
);
create table [dbo].[L004_DownloadQueue] (
    [C003_Id] [int] not null,
    [S004_Id] [uniqueidentifier] not null,
    [L004_Estacao] [varchar](250) not null,
    [L004_HostAddress] [varchar](100) not null,
    [L004_Datetime] [datetime2](7) not null,
    [S010_Posicao] [bigint] not null,
    primary key ([C003_Id], [S004_Id], [L004_Estacao])
);
create table [dbo].[L005_ReleaseTelemetry] (
    [C003_Id] [int] not null,
    [L005_IdProduto] [uniqueidentifier] not null,
    [L005_VersaoProduto] [varchar](15) not null,
    [L005_BuildProduto] [int] not null,
    [L005_DataLiberacao] [datetime2](7) not null,
    [L005_Attachment] [varchar](128) not null,
    [L005_Estacao] [varchar](250) not null,
    [L005_AttachmentSize] [bigint] not null,
    [L005_Inicio] [datetime2](7) not null,
    [L005_ContadorDeReinicios] [int] not null,
    [L005_Fim] [datetime2](7) null,
    primary key ([C003_Id], [L005_IdProduto], [L005_VersaoProduto], [L005_BuildProduto], [L005_DataLiberacao], [L005_Attachment], [L005_Estacao])
);
create table [dbo].[R001_Enderecos_EntidadesDeRelacimentos] (
    [C003_ID] [int] not null,
    [R001_IsEnderecoCobranca] [bit] not null,
    [C002_ID] [int] not null,
    primary key ([C003_ID], [R001_IsEnderecoCobranca])
);
create table [dbo].[R002_C025_A001] (
    [A001_ID] [int] not null,
    [C025_ID] [int] not null,
    [R002_ChaveID] [varchar](30) not null,
    primary key ([A001_ID], [C025_ID], [R002_ChaveID])
);
create table [dbo].[R003_SobreResponsaveis_EntidadesDeRelacionamentos] (
    [C003_ID] [int] not null,
    [C005_CPF] [varchar](14) not null,
    primary key ([C003_ID])
);
create table [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados] (
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [R004_ArquivoContrato] [varchar](max) null,
    [R004_ArquivoDeclaracaoConjunta] [varchar](max) null,
    [R004_ArquivoLayout] [varchar](max) null,
    [R004_QuantidadeDeCopias] [smallint] null,
    [R004_QuantidadeDeDiasALiberar] [smallint] null,
    [R004_Build] [varchar](100) not null,
    [R004_BuildDataHora] [datetime2](7) null,
    primary key ([C003_ID], [C006_ID])
);
create table [dbo].[R006_SobreFinanceiro] (
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [C007_ID] [int] not null,
    [R006_DataAssinaturaDoContrato] [datetime2](7) not null,
    [R006_DataPrimeiraCobranca] [datetime2](7) not null,
    [R006_DiaParaCobranca] [smallint] not null,
    [R006_IndexadorQuantidade] [smallint] not null,
    [R006_IndexadorPercentual] [float] not null,
    [R006_IsCobrarTaxaRenovacaoContratual] [bit] not null,
    [R006_IsDescontado] [bit] not null,
    [R006_IsEmitirNF] [bit] not null,
    [R006_IsEmitirRecibo] [bit] not null,
    [R006_IsIncluirNaCobranca] [bit] not null,
    primary key ([C003_ID], [C006_ID])
);
create table [dbo].[R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes] (
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [R007_ID] [int] not null identity,
    [R007_DataHora_Movimento] [datetime2](7) not null,
    primary key ([C003_ID], [C006_ID], [R007_ID])
);
create table [dbo].[R008_ER_SC_Modules] (
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [R008_Descricao] [varchar](250) not null,
    [R008_Estacao] [varchar](250) not null,
    [R008_Versao] [varchar](250) not null,
    [R008_IsDesativado] [bit] not null,
    [R008_LastUpdInfo] [datetime2](7) null,
    [R008_UltimaComunicacao] [datetime2](7) null,
    [R008_Produto] [varchar](500) null,
    [R008_Id] [int] not null identity,
    [R008_ConfigServiceBase64] [varchar](max) null,
    primary key ([C003_ID], [C006_ID], [R008_Descricao], [R008_Estacao])
);
create table [dbo].[R010_C021_A001] (
    [A001_ID] [int] not null,
    [C021_ID] [int] not null,
    [R010_ChaveID] [varchar](30) not null,
    primary key ([A001_ID], [C021_ID], [R010_ChaveID])
);
create table [dbo].[R014_TitulosXClienteXSoftware] (
    [R014_ID] [int] not null identity,
    [T003_ID] [int] not null,
    [C003_ID] [int] not null,
    [C006_ID] [int] null,
    [R014_Valor] [float] not null,
    [R014_IsClientePadrao] [bit] not null,
    primary key ([R014_ID])
);
create table [dbo].[R015_T003xT017] (
    [R015_ID] [int] not null identity,
    [T003_ID] [int] not null,
    [T017_ID] [int] not null,
    primary key ([R015_ID], [T003_ID], [T017_ID])
);
create table [dbo].[R016_C042xAX001] (
    [AX001_Id] [int] not null,
    [C042_Id] [uniqueidentifier] not null,
    primary key ([AX001_Id], [C042_Id])
);
create table [dbo].[R019_C046xC045] (
    [C045_ID] [uniqueidentifier] not null,
    [C046_ID] [int] not null,
    primary key ([C045_ID], [C046_ID])
);
create table [dbo].[S001_UnidadesFederativas] (
    [S001_Sigla] [varchar](2) not null,
    [S001_Nome] [varchar](35) not null,
    [S001_Codigo] [bigint] null,
    [S001_IsNFeContigencia] [bit] not null,
    primary key ([S001_Sigla])
);
create table [dbo].[S002_Auditoria] (
    [S002_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C045_ID] [uniqueidentifier] null,
    [S002_Estacao_EnderecoIP] [varchar](25) not null,
    [S002_Estacao_NomeComputador] [varchar](50) not null,
    [S002_Estacao_NomeUsuario] [varchar](50) not null,
    [S002_Historico] [varchar](max) not null,
    [S002_IsAlteracao] [bit] not null,
    [S002_IsExclusao] [bit] not null,
    [S002_IsInsercao] [bit] not null,
    [S002_Origem] [varchar](100) not null,
    [S002_Servidor_DataHora] [datetime2](7) not null,
    primary key ([S002_ID])
);
create table [dbo].[S003_WSLicenseAuditoria] (
    [S003_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [R007_ID] [int] not null,
    [S003_DataHora_Movimento] [datetime2](7) not null,
    [S003_Historico] [varchar](max) not null,
    [S003_IsError] [bit] not null,
    primary key ([S003_ID])
);
create table [dbo].[S004_Releases] (
    [S004_Id] [uniqueidentifier] not null,
    [C006_Id] [int] not null,
    [S004_Nome] [varchar](30) not null,
    [S004_Versao] [varchar](15) not null,
    [S004_Build] [int] not null,
    [S004_DataLiberacao] [datetime2](7) not null,
    [S004_IdProduto] [uniqueidentifier] not null,
    [S004_IsDesativado] [bit] not null,
    primary key ([S004_Id])
);
create table [dbo].[S005_Releases_Anexos] (
    [S005_Id] [int] not null identity,
    [S004_Id] [uniqueidentifier] not null,
    [S005_Tipo] [varchar](3) not null,
    [S005_Anexo] [varbinary](max) null,
    [S005_Nome] [varchar](100) not null,
    [S005_Tamanho] [bigint] not null,
    [S005_Hash] [varchar](80) not null,
    [S005_Parametros] [varchar](max) not null,
    [S005_TamanhoChunck] [bigint] not null,
    primary key ([S005_Id])
);
create table [dbo].[S006_Releases_Excecoes] (
    [S006_Id] [int] not null identity,
    [S004_Id] [uniqueidentifier] not null,
    [S006_Excecao] [varchar](max) not null,
    [S006_Tipo] [int] not null,
    primary key ([S006_Id])
);
create table [dbo].[S010_ReleasesChuncks] (
    [S005_Id] [int] not null,
    [S010_Id] [int] not null identity,
    [S010_Posicao] [bigint] not null,
    [S010_Dados] [varbinary](max) null,
    [S010_PosicaoChunck] [bigint] not null,
    primary key ([S005_Id], [S010_Id])
);
create table [dbo].[S012_CartaoIdentifid] (
    [S012_ID] [int] not null identity,
    [S012_IDCartao] [varchar](20) not null,
    [S012_IsDesativado] [bit] not null,
    [S012_DataCadastro] [datetime2](7) not null,
    primary key ([S012_ID])
);
create table [dbo].[R009_S012XS013] (
    [S012_ID] [int] not null,
    [S013_ID] [int] not null,
    primary key ([S012_ID], [S013_ID])
);
create table [dbo].[S013_CartaoIdentifid_Malote] (
    [S013_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [S013_Observacao] [varchar](max) null,
    [S013_DataEntrega] [datetime2](7) null,
    [S013_DataMovimento] [datetime2](7) not null,
    primary key ([S013_ID])
);
create table [dbo].[S014_CoresVeiculos] (
    [S014_ID] [int] not null identity,
    [S014_Descricao] [varchar](30) not null,
    primary key ([S014_ID])
);
create table [dbo].[S015_TiposDeCombustiveisVeiculos] (
    [S015_ID] [int] not null identity,
    [S015_Descricao] [varchar](30) not null,
    primary key ([S015_ID])
);
create table [dbo].[S016_Sistema_Status] (
    [S016_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [S016_Versao] [varchar](20) not null,
    [S016_Build] [varchar](20) null,
    [S016_Mensagem] [varchar](max) not null,
    [S016_Data_Inicio] [datetime2](7) null,
    [S016_Ultima_Comunicacao] [datetime2](7) null,
    [S016_Proxima_Comunicacao] [datetime2](7) null,
    [S016_Tempo_Sincronizacao] [varchar](10) null,
    [S016_Stack_Trace] [varchar](max) null,
    primary key ([S016_ID])
);
create table [dbo].[S017_Backup_Restore_Status] (
    [S017_ID] [int] not null identity,
    [S017_Servidor] [varchar](40) not null,
    [S017_Banco_Dados] [varchar](40) not null,
    [S017_Pasta] [varchar](60) not null,
    [S017_Versao] [varchar](20) not null,
    [S017_Qtd_Restauracoes] [int] not null,
    [S017_Qtd_Erros] [int] not null,
    [S017_Qtd_Clientes] [int] not null,
    [S017_Proxima_Verificacao] [datetime2](7) not null,
    primary key ([S017_ID])
);
create table [dbo].[S018_Backup_Restore_Clientes] (
    [S018_ID] [int] not null identity,
    [S017_ID] [int] not null,
    [C003_ID] [int] not null,
    [S018_Erro] [varchar](max) null,
    [S018_Data] [datetime2](7) not null,
    [S018_Status] [varchar](100) not null,
    [S018_Info] [varchar](100) null,
    [S018_TempoBackup] [varchar](8) null,
    [S018_TempoCompressao] [varchar](8) null,
    [S018_TempoUpload] [varchar](8) null,
    [S018_TempoRestauracao] [varchar](8) null,
    [S018_DataUltimoMestre] [datetime2](7) null,
    primary key ([S018_ID])
);
create table [dbo].[S019_Anexos] (
    [S019_ID] [int] not null identity,
    [C033_ID] [int] not null,
    [S019_DataAdicao] [datetime2](7) not null,
    [S019_Caminho] [varchar](max) not null,
    [S019_NomeArquivo] [varchar](120) not null,
    primary key ([S019_ID])
);
create table [dbo].[S020_ServicosSefaz] (
    [S020_Id] [int] not null identity,
    [S020_UF] [varchar](100) not null,
    [S020_Modelo] [varchar](10) not null,
    [S020_Ambiente] [smallint] not null,
    [S020_Servico] [varchar](30) not null,
    [S020_Url] [varchar](400) not null,
    [S020_VersaoLayout] [varchar](5) not null,
    [S020_Desativado] [bit] not null,
    [S020_UrlChave] [varchar](400) null,
    [S020_SoapAction] [varchar](400) null,
    [S020_TargetNS] [varchar](400) null,
    [S020_HasHeader] [bit] not null,
    [S020_BodyTagName] [varchar](30) null,
    primary key ([S020_Id])
);
create table [dbo].[S021_ANP_Produtos] (
    [S021_ID] [varchar](9) not null,
    [S021_Nome] [varchar](95) not null,
    [S021_UnidadeGrandeza] [varchar](25) not null,
    [S021_UnidadeMedida] [varchar](5) not null,
    [S021_pBio] [int] not null,
    [S021_AdRemICMS] [decimal](14, 4) not null,
    primary key ([S021_ID], [S021_Nome])
);
create table [dbo].[S022_RelatorioGalonamento] (
    [S022_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [S022_DataRecebimento] [datetime2](7) not null,
    [S022_Combustivel] [varchar](100) null,
    [S022_Qtde] [float] not null,
    [S022_IsAutomacao] [bit] not null,
    [S022_Periodo] [varchar](7) null,
    primary key ([S022_ID])
);
create table [dbo].[S023_Equipamento] (
    [S023_Id] [int] not null identity,
    [C003_Id] [int] not null,
    [S023_ModeloAutomacao] [varchar](50) not null,
    [S023_TipoComunicacao] [varchar](50) not null,
    [S023_TipoEquipamento] [varchar](50) not null,
    [S023_Desativado] [bit] not null,
    [S023_VersaoFirmwareAutomacao] [varchar](200) not null,
    [S023_DataUltimaAtualizacao] [datetime2](7) not null,
    primary key ([S023_Id])
);
create table [dbo].[S024_RelatorioPreco] (
    [S024_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [S024_DataAtualizacao] [datetime2](7) not null,
    [S024_IdProduto] [varchar](14) not null,
    [S024_Combustivel] [varchar](100) not null,
    [S024_Aplicativo] [varchar](100) not null,
    [S024_Qtde] [decimal](18, 2) not null,
    [S024_Valor] [decimal](18, 2) not null,
    [S024_Desconto] [decimal](18, 2) not null,
    [S024_Acrescimo] [decimal](18, 2) not null,
    [S024_IsDesativado] [bit] not null,
    [S024_IDAnp] [varchar](14) not null,
    primary key ([S024_ID])
);
create table [dbo].[S025_TiposDeMultas] (
    [S025_ID] [int] not null identity,
    [S025_Descricao] [varchar](50) not null,
    [S025_Pontos] [int] not null,
    primary key ([S025_ID])
);
create table [dbo].[S026_FabricantesDeVeiculos] (
    [S026_ID] [int] not null identity,
    [S026_Descricao] [varchar](50) not null,
    primary key ([S026_ID])
);
create table [dbo].[T003_Titulos] (
    [T003_ID] [int] not null identity,
    [C012_ID] [int] not null,
    [T003_Data_Vencimento] [datetime2](7) not null,
    [T003_DataHora_Movimento] [datetime2](7) not null,
    [T003_DataHora_Pagamento] [datetime2](7) null,
    [T003_HistoricoDeBaixa] [varchar](max) null,
    [T003_HistoricoDeLancamento] [varchar](max) not null,
    [T003_Tipo] [varchar](1) not null,
    [T003_ValorDocumento] [decimal](19, 4) not null,
    [T003_ValorPagamento] [decimal](19, 4) not null,
    [T003_ValorAcrescimo] [decimal](19, 4) not null,
    [T003_ValorDesconto] [decimal](19, 4) not null,
    [T003_IsRenegociacao] [bit] not null,
    [T003_IsManual] [bit] not null,
    [C003_Usuario] [int] null,
    [T003_NossoNumero] [varchar](40) null,
    [T003_NumeroRemessa] [varchar](40) null,
    [C035_IDContaBancaria] [int] null,
    [T003_DataProcessamento] [datetime2](7) null,
    [T003_DataVectoBoleto] [datetime2](7) not null,
    [T003_Data_Competencia] [datetime2](7) not null,
    [T003_IsRenovacaoContratual] [bit] not null,
    [T003_IsGerarNFSe] [bit] not null,
    [T003_IsIsencao] [bit] not null,
    [T018_ID] [int] null,
    primary key ([T003_ID])
);
create table [dbo].[RE010_Titulos_Renovacao] (
    [T003_TituloPai] [int] not null,
    [T003_TituloFilho] [int] not null,
    primary key ([T003_TituloPai], [T003_TituloFilho])
);
create table [dbo].[T004_AtivacoesDeProdutos] (
    [C003_ID] [int] not null,
    [C006_ID] [int] not null,
    [R007_ID] [int] not null,
    [T004_DataDeExpiracaoAnterior] [datetime2](7) not null,
    [T004_DataDeExpiracaoAtual] [datetime2](7) not null,
    [T004_DataHora_Movimento] [datetime2](7) not null,
    [T004_IsCarencia] [bit] not null,
    [T004_IsWSLicense] [bit] not null,
    [T004_Usuario] [varchar](30) null,
    primary key ([C003_ID], [C006_ID], [R007_ID])
);
create table [dbo].[T005_DispositivoSolicitacao] (
    [T005_ID] [int] not null identity,
    [T005_CNPJ] [varchar](14) not null,
    [T005_ID_Dispositivo] [varchar](45) not null,
    [T005_Data_Solicitacao] [datetime2](7) not null,
    [T005_Versao] [varchar](20) null,
    [T005_Nome] [varchar](50) null,
    [T005_Numero] [varchar](14) null,
    [T005_SO] [varchar](25) null,
    [T005_Mensagem] [varchar](100) null,
    [T005_Apelido] [varchar](50) null,
    primary key ([T005_ID])
);
create table [dbo].[T006_DispositivoAutorizado] (
    [T005_ID] [int] not null,
    [C003_ID_Cliente] [int] not null,
    [T006_Token] [varchar](200) null,
    [T006_Data_Deferimento] [datetime2](7) null,
    [T006_Data_Expiracao] [datetime2](7) null,
    [T006_Motivo] [varchar](100) null,
    [T006_Tipo_Deferimento] [varchar](1) null,
    [T006_FenteDex] [varchar](1) null,
    [T006_NomeUsuario] [varchar](50) null,
    primary key ([T005_ID])
);
create table [dbo].[T007_AtendimentosSuporte] (
    [T007_ID] [int] not null identity,
    [T003_ID] [int] null,
    [C003_ID] [int] null,
    [T007_DataImportacao] [datetime2](7) not null,
    [T007_DataInicio] [datetime2](7) not null,
    [T007_DataTermino] [datetime2](7) not null,
    [T007_DataUltimaAcao] [datetime2](7) not null,
    [T007_TecnicoNome] [varchar](128) not null,
    [T007_TecnicoID] [int] not null,
    [T007_TecnicoEmail] [varchar](128) not null,
    [T007_SessaoID] [int] not null,
    [T007_SessaoTipo] [varchar](100) not null,
    [T007_SessaoStatus] [varchar](64) not null,
    [T007_ClienteSolicitante] [varchar](60) null,
    [T007_ClienteNome] [varchar](128) null,
    [T007_ClienteCNPJ] [varchar](18) null,
    [T007_ClienteComputador] [varchar](25) null,
    [T007_ClienteIPComputador] [varchar](15) null,
    [T007_ClienteCidade] [varchar](64) null,
    [T007_ClienteIP] [varchar](15) not null,
    [T007_DispositivoID] [uniqueidentifier] null,
    [T007_FerramentasUtilizadas] [varchar](128) null,
    [T007_TempoConexao] [varchar](8) not null,
    [T007_TempoEspera] [varchar](8) not null,
    [T007_TempoTotal] [varchar](8) not null,
    [T007_TempoAtivo] [varchar](8) not null,
    [T007_TempoTrabalho] [varchar](8) not null,
    [T007_TempoSuspensao] [varchar](8) not null,
    [T007_TempoTransferencia] [varchar](8) not null,
    [T007_TempoReinicializacao] [varchar](8) not null,
    [T007_TempoReconexao] [varchar](8) not null,
    [T007_TempoCobranca] [tinyint] not null,
    [T007_Plataforma] [varchar](30) null,
    [T007_Navegador] [varchar](30) null,
    [T007_ClienteChat] [varchar](max) null,
    [T007_IsImportacaoManual] [bit] not null,
    [T007_IsSobDemanda] [bit] not null,
    primary key ([T007_ID])
);
create table [dbo].[T008_Sms_EnviadosRecebidos] (
    [T008_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [T008_Numero] [varchar](15) not null,
    [T008_Remetente] [varchar](20) null,
    [T008_Mensagem] [varchar](160) not null,
    [T008_DataHora] [datetime2](7) null,
    [T008_Retorno] [varchar](100) null,
    [T008_ShortCode] [int] null,
    [T008_mobileOperatorName] [varchar](25) null,
    [T008_mtId] [uniqueidentifier] null,
    [T008_Tipo] [varchar](2) not null,
    [T008_Tipo_Resposta] [varchar](4) null,
    primary key ([T008_ID])
);
create table [dbo].[T009_Extrato_Sms] (
    [T009_ID] [int] not null identity,
    [C003_ID] [int] not null,
    [T009_OrigemID] [int] null,
    [T009_Tipo] [varchar](1) not null,
    [T009_Quantidade] [int] not null,
    [T009_DataHora] [datetime2](7) not null,
    [T009_Historico] [varchar](50) null,
    [T009_Origem] [varchar](10) null,
    primary key ([T009_ID])
);
create table [dbo].[T010_AtendimentoObservacoes] (
    [T010_ID] [int] not null identity,
    [C003_ID_Usuario] [int] not null,
    [T007_ID] [int] not null,
    [T010_DataHora] [datetime2](7) not null,
    [T010_Observacao] [varchar](max) not null,
    primary key ([T010_ID])
);
create table [dbo].[T011_AtendimentosFeedBack] (
    [T007_ID] [int] not null,
    [T011_SessaoID] [bigint] not null,
    [T011_DataHora] [datetime2](7) not null,
    [T011_Nome] [varchar](50) not null,
    [T011_BeltaDex] [tinyint] null,
    [T011_Consultor] [tinyint] null,
    [T011_Concluido] [tinyint] null,
    [T011_Indicacao] [tinyint] null,
    [T011_Comentario] [varchar](max) null,
    [T011_TecnicoNome] [varchar](50) not null,
    primary key ([T007_ID])
);
create table [dbo].[T012_TecnicoFeedBack] (
    [T007_ID] [int] not null,
    [T012_Situacao] [varchar](25) null,
    [T012_MotivoPendencia] [varchar](max) null,
    [T012_MotivoChamado] [varchar](120) null,
    [T012_OutrosAssuntos] [varchar](max) null,
    [T012_HorarioAtendimento] [varchar](65) null,
    [T012_MotivoNãoRelacionado] [varchar](max) null,
    primary key ([T007_ID])
);
create table [dbo].[T013_SolicitacoesDesenvolvimento] (
    [T013_ID] [int] not null identity,
    [C006_ID] [int] not null,
    [C003_ID_Consultor] [int] not null,
    [T013_DataHora] [datetime2](7) not null,
    [T013_DataSolicitacao] [datetime2](7) not null,
    [T013_Tipo] [varchar](1) not null,
    [T013_Prioridade] [varchar](1) not null,
    [T013_Resumo] [varchar](100) null,
    [T013_Descricao] [varchar](max) null,
    [T013_LocalizacaoBD] [varchar](300) null,
    [T013_VersaoApp] [varchar](50) not null,
    primary key ([T013_ID])
);
create table [dbo].[R011_Clientes_SolicitacaoDesenvolvimento] (
    [T013_ID] [int] not null,
    [C003_ID] [int] not null,
    primary key ([T013_ID], [C003_ID])
);
create table [dbo].[R013_BaseConhecimento_SolicitacaoDesenvolvimento] (
    [T013_ID] [int] not null,
    [C033_ID] [int] not null,
    primary key ([T013_ID], [C033_ID])
);
create table [dbo].[T014_SobreDesenvolvimento] (
    [T013_ID] [int] not null,
    [C003_ID_Desenvolvedor] [int] not null,
    [T014_DataInicio] [datetime2](7) null,
    [T014_DataFinal] [datetime2](7) null,
    [T014_DataPrevista] [datetime2](7) null,
    [T014_TempoEstimado] [int] null,
    [T014_TipoDeferimento] [varchar](1) not null,
    [T014_VersaoDeferimento] [varchar](50) not null,
    [T014_DescricaoDeferimento] [varchar](max) null,
    [T014_VersaoLocal] [varchar](300) null,
    [T014_DataUltimoDeferimento] [datetime2](7) null,
    primary key ([T013_ID])
);
create table [dbo].[T015_SolicitacoesAnexo] (
    [T015_ID] [int] not null identity,
    [T013_ID] [int] not null,
    [T015_Path] [varchar](max) not null,
    primary key ([T015_ID])
);
create table [dbo].[T016_EmailsTitulos] (
    [T016_ID] [int] not null identity,
    [T003_ID] [int] null,
    [T016_Date] [datetime2](7) not null,
    [T016_EmailDestinatario] [varchar](max) null,
    [T016_EmailEmitente] [varchar](max) null,
    [T016_EmailAssunto] [varchar](max) null,
    [T016_EmailNomeDisplay] [varchar](max) null,
    [T016_EmailCorpo] [varchar](max) null,
    [T016_EmailAnexoBoleto] [varbinary](max) null,
    [T016_EmailAnexoNFSe] [varbinary](max) null,
    [T016_EmailAnexoAvisoBloqueio] [varbinary](max) null,
    [T016_EmailAnexoFatura] [varbinary](max) null,
    [T016_SMSDestinatario] [varchar](max) null,
    [T016_SMSEmitente] [varchar](max) null,
    [T016_SMSCorpo] [varchar](max) null,
    [T016_DataEnvio] [datetime2](7) not null,
    [T016_EmailAnexoGeral] [varbinary](max) null,
    [T016_IsCorpoHtml] [bit] null,
    primary key ([T016_ID])
);
create table [dbo].[T017_NotaFiscalServicoEletronica] (
    [T017_ID] [int] not null identity,
    [T017_DataEnvio] [datetime2](7) null,
    [T017_NumeroNF] [int] not null,
    [T017_Serie] [varchar](3) not null,
    [T017_Protocolo] [varchar](50) null,
    [T017_CodigoVerificacao] [varchar](10) null,
    [T017_IDItemLote] [int] null,
    [T017_IDLote] [int] null,
    [T017_XmlZip] [varbinary](max) null,
    [T017_RetornoErro] [varchar](max) null,
    [T017_IsCancelada] [bit] not null,
    primary key ([T017_ID])
);
create table [dbo].[T018_Faturamento] (
    [T018_ID] [int] not null identity,
    [C003_ID_Cliente] [int] not null,
    [C003_ID_Funcionario] [int] not null,
    [T018_DataMovimento] [datetime2](7) not null,
    [T018_DataVisita] [datetime2](7) not null,
    [T018_NumeroOS] [varchar](20) null,
    [T018_NumeroRelatorio] [varchar](100) null,
    [T018_ValorTotalEquipamentos] [decimal](18, 2) not null,
    [T018_ValorAdicionalMaoObra] [decimal](18, 2) not null,
    [T018_ValorAdicionalOutras] [decimal](18, 2) not null,
    [T018_ValorDesconto] [decimal](18, 2) not null,
    [T018_ValorTotal] [decimal](18, 2) not null,
    [T018_ArquivoNFe] [varbinary](max) null,
    primary key ([T018_ID])
);
create table [dbo].[T019_Faturamento_Produtos] (
    [T019_ID] [int] not null identity,
    [T018_ID] [int] not null,
    [T019_Unidade] [varchar](6) not null,
    [T019_Descricao] [varchar](60) not null,
    [T019_Qtde] [decimal](18, 2) not null,
    [T019_Valor] [decimal](18, 2) not null,
    [T019_ValorDesconto] [decimal](18, 2) not null,
    [T019_ValorTotal] [decimal](18, 2) not null,
    primary key ([T019_ID])
);
create table [dbo].[T020_Ligacoes] (
    [T020_ID] [int] not null identity,
    [C003_ID_Cliente] [int] not null,
    [C003_ID_Usuario] [int] not null,
    [T020_ContatoNome] [varchar](50) not null,
    [T020_DataHora] [datetime2](7) not null,
    [T020_MotivoLigacao] [varchar](1000) not null,
    [T020_Observacao] [varchar](4000) null,
    [T020_Status] [varchar](1) not null,
    [T020_PendenciaSolucionada] [varchar](4000) null,
    primary key ([T020_ID])
);
create table [dbo].[vw_C003_EntidadesDeRelacionamentos_Clientes] (
    [C003_ID] [int] not null,
    [C003_Nome] [varchar](100) not null,
    [C002_ID] [int] not null,
    [C001_ID] [int] not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C004_ID] [int] not null,
    [C003_DataCadastro] [datetime2](7) not null,
    [C003_IsDesativado] [bit] not null,
    [C003_IsInadimplente] [bit] not null,
    [C005_CPF] [varchar](14) not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_IE] [varchar](20) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_DataDesativacao] [datetime2](7) null,
    [C003_MotivoDesativacao] [varchar](1000) null,
    [C015_Nome] [varchar](100) null,
    [C003_LocalArquivo] [varchar](15) null,
    [R004_Build] [varchar](100) null,
    [C027_Nome] [varchar](50) null,
    [C003_DfeIsBloqueio] [bit] null,
    [C003_DfeQtdePendente] [int] null,
    [C003_DfeUltimaComunicacao] [datetime2](7) null,
    [C035_IDContaBancaria] [int] null,
    [C003_CRT] [int] null,
    [C003_CertificadoNoBanco] [bit] null,
    [C003_VencimentoCertificado] [datetime2](7) null,
    [C003_AutomacaoModelo] [int] null,
    primary key ([C003_ID], [C003_Nome], [C002_ID], [C001_ID], [C001_Nome], [S001_Sigla], [C004_ID], [C003_DataCadastro], [C003_IsDesativado], [C003_IsInadimplente], [C005_CPF])
);
create table [dbo].[vw_C003_EntidadesDeRelacionamentos_Fornecedores] (
    [C003_ID] [int] not null,
    [C003_Nome] [varchar](100) not null,
    [C002_ID] [int] not null,
    [C001_ID] [int] not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C004_ID] [int] not null,
    [C003_DataCadastro] [datetime2](7) not null,
    [C003_IsDesativado] [bit] not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_IE] [varchar](20) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_DataDesativacao] [datetime2](7) null,
    [C003_MotivoDesativacao] [varchar](1000) null,
    primary key ([C003_ID], [C003_Nome], [C002_ID], [C001_ID], [C001_Nome], [S001_Sigla], [C004_ID], [C003_DataCadastro], [C003_IsDesativado])
);
create table [dbo].[vw_C003_EntidadesDeRelacionamentos_Funcionarios] (
    [C003_ID] [int] not null,
    [C004_ID] [int] not null,
    [C004_Descricao] [varchar](60) not null,
    [C003_Nome] [varchar](100) not null,
    [C010_Valor] [decimal](18, 2) not null,
    [C003_IsDesativado] [bit] not null,
    [C003_DataCadastro] [datetime2](7) not null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_Telefone2] [varchar](15) null,
    [C002_ID] [int] null,
    primary key ([C003_ID], [C004_ID], [C004_Descricao], [C003_Nome], [C010_Valor], [C003_IsDesativado], [C003_DataCadastro])
);
create table [dbo].[vw_C003_EntidadesDeRelacionamentos_Parceiros] (
    [C003_ID] [int] not null,
    [C003_Nome] [varchar](100) not null,
    [C002_ID] [int] not null,
    [C001_ID] [int] not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C004_ID] [int] not null,
    [C003_DataCadastro] [datetime2](7) not null,
    [C003_IsDesativado] [bit] not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_IE] [varchar](20) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_DataDesativacao] [datetime2](7) null,
    [C003_MotivoDesativacao] [varchar](1000) null,
    primary key ([C003_ID], [C003_Nome], [C002_ID], [C001_ID], [C001_Nome], [S001_Sigla], [C004_ID], [C003_DataCadastro], [C003_IsDesativado])
);
create table [dbo].[vw_rpt_ClientesAniversariantes] (
    [C003_ID] [int] not null,
    [C005_Nome] [varchar](100) not null,
    [C005_DataNascimento] [datetime2](7) not null,
    [C002_Bairro] [varchar](60) not null,
    [C002_CEP] [varchar](11) not null,
    [C002_Logradouro] [varchar](100) not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C003_Nome] [varchar](100) not null,
    [C005_CPF] [varchar](14) not null,
    [C005_Telefone] [varchar](15) null,
    [C005_Celular] [varchar](15) null,
    [C002_CaixaPostal] [varchar](10) null,
    [C002_Complemento] [varchar](60) null,
    [C002_Numero] [varchar](15) null,
    [C003_RazaoSocial] [varchar](100) null,
    primary key ([C003_ID], [C005_Nome], [C005_DataNascimento], [C002_Bairro], [C002_CEP], [C002_Logradouro], [C001_Nome], [S001_Sigla], [C003_Nome], [C005_CPF])
);
create table [dbo].[vw_rpt_ClientesDadosParaContato] (
    [C003_Nome] [varchar](100) not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C003_IsDesativado] [bit] not null,
    [C003_IsInadimplente] [bit] not null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_Telefone1] [varchar](15) null,
    [C003_NomeContato] [varchar](100) null,
    primary key ([C003_Nome], [C001_Nome], [S001_Sigla], [C003_IsDesativado], [C003_IsInadimplente])
);
create table [dbo].[vw_rpt_ClientesParaDescontoTitulo] (
    [C003_IsInadimplente] [bit] not null,
    [C006_Descricao] [varchar](30) not null,
    [C006_Versao] [varchar](10) not null,
    [C003_Nome] [varchar](100) not null,
    [C003_RazaoSocial] [varchar](100) null,
    [Valor] [float] null,
    primary key ([C003_IsInadimplente], [C006_Descricao], [C006_Versao], [C003_Nome])
);
create table [dbo].[vw_rpt_ClientesParaListaCobrancaBancaria] (
    [C006_ID] [int] not null,
    [R006_DiaParaCobranca] [smallint] not null,
    [R006_DataPrimeiraCobranca] [datetime2](7) not null,
    [C003_Nome] [varchar](100) not null,
    [C003_IsInadimplente] [bit] not null,
    [R006_IndexadorPercentual] [float] not null,
    [C006_Descricao] [varchar](30) not null,
    [C004_ID] [int] not null,
    [C003_RazaoSocial] [varchar](100) null,
    [Valor] [float] null,
    primary key ([C006_ID], [R006_DiaParaCobranca], [R006_DataPrimeiraCobranca], [C003_Nome], [C003_IsInadimplente], [R006_IndexadorPercentual], [C006_Descricao], [C004_ID])
);
create table [dbo].[vw_rpt_ClientesParaTaxaDeRenovacaoAnual] (
    [C003_IsInadimplente] [bit] not null,
    [C006_Descricao] [varchar](30) not null,
    [C006_Versao] [varchar](10) not null,
    [C003_Nome] [varchar](100) not null,
    [IsProporcional] [int] not null,
    [R006_DataPrimeiraCobranca] [datetime2](7) not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [R006_IsEmitirNF] [bit] not null,
    [Valor] [float] null,
    primary key ([C003_IsInadimplente], [C006_Descricao], [C006_Versao], [C003_Nome], [IsProporcional], [R006_DataPrimeiraCobranca])
);
create table [dbo].[vw_rpt_ClientesQueExigemEmissaoNFServicos] (
    [R006_DiaParaCobranca] [smallint] not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C003_IsInadimplente] [bit] not null,
    [C006_Descricao] [varchar](30) not null,
    [C006_Versao] [varchar](20) not null,
    [C003_ID] [int] not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_Telefone1] [varchar](15) null,
    [Valor] [float] null,
    primary key ([R006_DiaParaCobranca], [C001_Nome], [S001_Sigla], [C003_IsInadimplente], [C006_Descricao], [C006_Versao], [C003_ID])
);
create table [dbo].[vw_rpt_Etiquetas] (
    [C003_Nome] [varchar](100) not null,
    [C002_Logradouro] [varchar](100) not null,
    [C002_Bairro] [varchar](60) not null,
    [C001_Nome] [varchar](60) not null,
    [S001_Sigla] [varchar](2) not null,
    [C002_CEP] [varchar](11) not null,
    [C003_ID] [int] not null,
    [C003_RazaoSocial] [varchar](100) null,
    [C002_Numero] [varchar](15) null,
    [C002_Complemento] [varchar](60) null,
    [C002_CaixaPostal] [varchar](10) null,
    primary key ([C003_Nome], [C002_Logradouro], [C002_Bairro], [C001_Nome], [S001_Sigla], [C002_CEP], [C003_ID])
);
create table [dbo].[vw_rpt_TransacoesContasAReceberMovimentacoes] (
    [T003_Data_Vencimento] [datetime2](7) not null,
    [C003_Nome] [varchar](100) not null,
    [T003_ValorDocumento] [money] not null,
    [T003_ValorPagamento] [money] not null,
    [C006_Descricao] [varchar](30) not null,
    [T003_DataHora_Pagamento] [datetime2](7) null,
    [C003_RazaoSocial] [varchar](100) null,
    primary key ([T003_Data_Vencimento], [C003_Nome], [T003_ValorDocumento], [T003_ValorPagamento], [C006_Descricao])
);
create table [dbo].[vw_T003_Titulos_AReceber] (
    [T003_ID] [int] not null,
    [C003_ID] [int] not null,
    [C012_ID] [int] not null,
    [C003_Nome] [varchar](100) not null,
    [T003_Data_Vencimento] [datetime2](7) not null,
    [T003_ValorDocumento] [money] not null,
    [T003_HistoricoDeLancamento] [text] not null,
    [C012_Descricao] [varchar](100) not null,
    [C006_Descricao] [varchar](30) not null,
    [T003_IsRenegociacao] [bit] not null,
    [T003_Data_Competencia] [datetime2](7) not null,
    [C003_CNPJ_CPF] [varchar](18) null,
    [C003_RazaoSocial] [varchar](100) null,
    [C003_IE] [varchar](20) null,
    [Usuario] [varchar](100) null,
    [T003_IsRenovacaoContratual] [bit] not null,
    primary key ([T003_ID], [C003_ID], [C012_ID], [C003_Nome], [T003_Data_Vencimento], [T003_ValorDocumento], [T003_HistoricoDeLancamento], [C012_Descricao], [C006_Descricao], [T003_IsRenegociacao], [T003_Data_Competencia])
);
alter table [dbo].[R002_C025_A001] add constraint [A001_Arquivos_R002_C025_A001] foreign key ([A001_ID]) references [dbo].[A001_Arquivos]([A001_ID]);
alter table [dbo].[R010_C021_A001] add constraint [A001_Arquivos_R010_C021_A001] foreign key ([A001_ID]) references [dbo].[A001_Arquivos]([A001_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [AX001_RamosAtividade_C003_EntidadesDeRelacionamentos] foreign key ([AX001_Id]) references [dbo].[AX001_RamosAtividade]([AX001_Id]);
alter table [dbo].[R016_C042xAX001] add constraint [AX001_RamosAtividade_R016_C042xAX001] foreign key ([AX001_Id]) references [dbo].[AX001_RamosAtividade]([AX001_Id]);
alter table [dbo].[C002_Enderecos] add constraint [C001_Municipios_C002_Enderecos] foreign key ([C001_ID]) references [dbo].[C001_Municipios]([C001_ID]);
alter table [dbo].[R001_Enderecos_EntidadesDeRelacimentos] add constraint [C002_Enderecos_R001_Enderecos_EntidadesDeRelacimentos] foreign key ([C002_ID]) references [dbo].[C002_Enderecos]([C002_ID]) on delete cascade;
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C003_EntidadesDeRelacionamentos_C003_EntidadesDeRelacionamentosFilhos] foreign key ([C003_ID_ResponsavelComercial]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C009_SobreLogin] add constraint [C003_EntidadesDeRelacionamentos_C009_SobreLogin] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[C010_SobreFuncionarios] add constraint [C003_EntidadesDeRelacionamentos_C010_SobreFuncionarios] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[C011_ErrorManager] add constraint [C003_EntidadesDeRelacionamentos_C011_ErrorManager] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C013_WSSugestoes] add constraint [C003_EntidadesDeRelacionamentos_C013_WSSugestoes_Cliente] foreign key ([C003_ID_Cliente]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C013_WSSugestoes] add constraint [C003_EntidadesDeRelacionamentos_C013_WSSugestoes_Funcionario] foreign key ([C003_ID_Funcionario]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C014_Empresa] add constraint [C003_EntidadesDeRelacionamentos_C014_Empresa] foreign key ([C003_IDEntidade]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C015_Holding] add constraint [C003_EntidadesDeRelacionamentos_C015_Matriz] foreign key ([C003_ID_Matriz]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C016_SobrePortaleEntidades] add constraint [C003_EntidadesDeRelacionamentos_C016_SobrePortaleEntidades] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C022_Abastecimentos] add constraint [C003_EntidadesDeRelacionamentos_C022_Abastecimentos_Funcionario] foreign key ([C003_ID_Funcionario]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C022_Abastecimentos] add constraint [C003_EntidadesDeRelacionamentos_C022_Abastecimentos_Posto] foreign key ([C003_ID_Posto]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C023_Vistorias] add constraint [C003_EntidadesDeRelacionamentos_C023_Vistorias_Condutor] foreign key ([C003_ID_Condutor]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C023_Vistorias] add constraint [C003_EntidadesDeRelacionamentos_C023_Vistorias_Responsavel] foreign key ([C003_ID_Responsavel]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C024_Revisoes] add constraint [C003_EntidadesDeRelacionamentos_C024_Revisoes_Fornecedor] foreign key ([C003_ID_Fornecedor]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C024_Revisoes] add constraint [C003_EntidadesDeRelacionamentos_C024_Revisoes_Responsavel] foreign key ([C003_ID_Responsavel]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C025_Multas] add constraint [C003_EntidadesDeRelacionamentos_C025_Multas] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C026_ControleVeiculos] add constraint [C003_EntidadesDeRelacionamentos_C026_ControleVeiculos_Condutor] foreign key ([C003_ID_Condutor]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C026_ControleVeiculos] add constraint [C003_EntidadesDeRelacionamentos_C026_ControleVeiculos_Responsavel] foreign key ([C003_ID_Responsavel]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C033_BaseConhecimento] add constraint [C003_EntidadesDeRelacionamentos_C033_BaseConhecimento] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C038_ContatoResponsavel] add constraint [C003_EntidadesDeRelacionamentos_C038_ContatoResponsavels] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C041_Conexao] add constraint [C003_EntidadesDeRelacionamentos_C041_Conexao] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C044_RecursosTPPlusVersionamento] add constraint [C003_EntidadesDeRelacionamentos_C044_RecursosTPPlusVersionamento] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[L001_EntityHostAddress] add constraint [C003_EntidadesDeRelacionamentos_L001_EntityHostAddress] foreign key ([C003_Id]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[L004_DownloadQueue] add constraint [C003_EntidadesDeRelacionamentos_L004_DownloadQueue] foreign key ([C003_Id]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[L005_ReleaseTelemetry] add constraint [C003_EntidadesDeRelacionamentos_L005_ReleaseTelemetry] foreign key ([C003_Id]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[R001_Enderecos_EntidadesDeRelacimentos] add constraint [C003_EntidadesDeRelacionamentos_R001_Enderecos_EntidadesDeRelacimentos] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[R003_SobreResponsaveis_EntidadesDeRelacionamentos] add constraint [C003_EntidadesDeRelacionamentos_R003_SobreResponsaveis_EntidadesDeRelacionamentos] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados] add constraint [C003_EntidadesDeRelacionamentos_R004_EntidadesDeRelacionamentos_SoftwaresComercializados] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[R008_ER_SC_Modules] add constraint [C003_EntidadesDeRelacionamentos_R008_ER_SC_Modules] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[R014_TitulosXClienteXSoftware] add constraint [C003_EntidadesDeRelacionamentos_R014_TitulosXClienteXSoftware] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S002_Auditoria] add constraint [C003_EntidadesDeRelacionamentos_S002_Auditoria] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S013_CartaoIdentifid_Malote] add constraint [C003_EntidadesDeRelacionamentos_S013_CartaoIdentifid_Malote] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S016_Sistema_Status] add constraint [C003_EntidadesDeRelacionamentos_S016_Sistema_Status] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S018_Backup_Restore_Clientes] add constraint [C003_EntidadesDeRelacionamentos_S018_Backup_Restore_Clientes] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S022_RelatorioGalonamento] add constraint [C003_EntidadesDeRelacionamentos_S022_RelatorioGalonamento] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[S023_Equipamento] add constraint [C003_EntidadesDeRelacionamentos_S023_Equipamentos] foreign key ([C003_Id]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[S024_RelatorioPreco] add constraint [C003_EntidadesDeRelacionamentos_S024_RelatorioPreco] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T003_Titulos] add constraint [C003_EntidadesDeRelacionamentos_T003_Titulos_Usuario] foreign key ([C003_Usuario]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T006_DispositivoAutorizado] add constraint [C003_EntidadesDeRelacionamentos_T006_DispositivoAutorizado] foreign key ([C003_ID_Cliente]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T007_AtendimentosSuporte] add constraint [C003_EntidadesDeRelacionamentos_T007_AtendimentosSuporte] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]) on delete cascade;
alter table [dbo].[T008_Sms_EnviadosRecebidos] add constraint [C003_EntidadesDeRelacionamentos_T008_Sms_EnviadosRecebidos] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T009_Extrato_Sms] add constraint [C003_EntidadesDeRelacionamentos_T009_Extrato_Sms] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T010_AtendimentoObservacoes] add constraint [C003_EntidadesDeRelacionamentos_T010_AtendimentoObservacoes] foreign key ([C003_ID_Usuario]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T013_SolicitacoesDesenvolvimento] add constraint [C003_EntidadesDeRelacionamentos_T013_SolicitacoesDesenvolvimento_Funcionarios] foreign key ([C003_ID_Consultor]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T014_SobreDesenvolvimento] add constraint [C003_EntidadesDeRelacionamentos_T014_SobreDesenvolvimento] foreign key ([C003_ID_Desenvolvedor]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T018_Faturamento] add constraint [C003_EntidadesDeRelacionamentos_T018_Faturamento_Cliente] foreign key ([C003_ID_Cliente]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T018_Faturamento] add constraint [C003_EntidadesDeRelacionamentos_T018_Faturamento_Funcionario] foreign key ([C003_ID_Funcionario]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[T020_Ligacoes] add constraint [C003_EntidadesDeRelacionamentos_T020_Ligacoes] foreign key ([C003_ID_Cliente]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C004_GruposDeRelacionamento_C003_EntidadesDeRelacionamentos] foreign key ([C004_ID]) references [dbo].[C004_GruposDeRelacionamento]([C004_ID]);
alter table [dbo].[R003_SobreResponsaveis_EntidadesDeRelacionamentos] add constraint [C005_SobreResponsaveis_R003_SobreResponsaveis_EntidadesDeRelacionamentos] foreign key ([C005_CPF]) references [dbo].[C005_SobreResponsaveis]([C005_CPF]);
alter table [dbo].[C006_SoftwaresComercializados] add constraint [C006_SoftwaresComercializados_C006_SoftwaresComercializadosFilhos] foreign key ([C006_Parente_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[C013_WSSugestoes] add constraint [C006_SoftwaresComercializados_C013_WSSugestoes] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[C033_BaseConhecimento] add constraint [C006_SoftwaresComercializados_C033_BaseConhecimento] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados] add constraint [C006_SoftwaresComercializados_R004_EntidadesDeRelacionamentos_SoftwaresComercializados] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[R008_ER_SC_Modules] add constraint [C006_SoftwaresComercializados_R008_ER_SC_Modules] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]) on delete cascade;
alter table [dbo].[R014_TitulosXClienteXSoftware] add constraint [C006_SoftwaresComercializados_R014_TitulosXClienteXSoftware] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[S016_Sistema_Status] add constraint [C006_SoftwaresComercializados_S016_Sistema_Status] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[T013_SolicitacoesDesenvolvimento] add constraint [C006_SoftwaresComercializados_T013_SolicitacoesDesenvolvimento] foreign key ([C006_ID]) references [dbo].[C006_SoftwaresComercializados]([C006_ID]);
alter table [dbo].[R006_SobreFinanceiro] add constraint [C007_IndexadoresFinanceiros_R006_SobreFinanceiro] foreign key ([C007_ID]) references [dbo].[C007_IndexadoresFinanceiros]([C007_ID]);
alter table [dbo].[T020_Ligacoes] add constraint [C009_SobreLogin_T020_Ligacoeses] foreign key ([C003_ID_Usuario]) references [dbo].[C009_SobreLogin]([C003_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C012_PlanosDeContas_C003_EntidadesDeRelacionamentos] foreign key ([C012_ID]) references [dbo].[C012_PlanosDeContas]([C012_ID]);
alter table [dbo].[T003_Titulos] add constraint [C012_PlanosDeContas_T003_Titulos] foreign key ([C012_ID]) references [dbo].[C012_PlanosDeContas]([C012_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C015_Holding_C003_EntidadesDeRelacionamentos] foreign key ([C015_ID]) references [dbo].[C015_Holding]([C015_Id]);
alter table [dbo].[C009_SobreLogin] add constraint [C015_Holding_C009_SobreLogin] foreign key ([C015_Id]) references [dbo].[C015_Holding]([C015_Id]);
alter table [dbo].[C010_SobreFuncionarios] add constraint [C017_Cargos_C010_SobreFuncionarios] foreign key ([C017_ID]) references [dbo].[C017_Cargos]([C017_ID]);
alter table [dbo].[C038_ContatoResponsavel] add constraint [C017_Cargos_C038_ContatoResponsavels] foreign key ([C017_ID]) references [dbo].[C017_Cargos]([C017_ID]);
alter table [dbo].[C019_Produtos] add constraint [C018_UnidadeMedida_C019_Produtos] foreign key ([C018_ID]) references [dbo].[C018_UnidadeMedida]([C018_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C020_ServidoresBackupCloud_C003_EntidadesDeRelacionamentos] foreign key ([C020_ID]) references [dbo].[C020_ServidoresBackupCloud]([C020_ID]);
alter table [dbo].[C022_Abastecimentos] add constraint [C021_Veiculos_C022_Abastecimentos] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[C023_Vistorias] add constraint [C021_Veiculos_C023_Vistorias] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[C024_Revisoes] add constraint [C021_Veiculos_C024_Revisoes] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[C025_Multas] add constraint [C021_Veiculos_C025_Multas] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[C026_ControleVeiculos] add constraint [C021_Veiculos_C026_ControleVeiculos] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[R010_C021_A001] add constraint [C021_Veiculos_R010_C021_A001] foreign key ([C021_ID]) references [dbo].[C021_Veiculos]([C021_ID]);
alter table [dbo].[R002_C025_A001] add constraint [C025_Multas_R002_C025_A001] foreign key ([C025_ID]) references [dbo].[C025_Multas]([C025_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C027_BandeirasPostos_C003_EntidadesDeRelacionamentos] foreign key ([C027_ID]) references [dbo].[C027_BandeirasPostos]([C027_ID]);
alter table [dbo].[C031_MensagensMarketing] add constraint [C028_CampanhasMarketing_C031_MensagensMarketing] foreign key ([C028_ID]) references [dbo].[C028_CampanhasMarketing]([C028_ID]);
alter table [dbo].[C030_EmailsMarketing] add constraint [C029_ListasMarketing_C030_EmailsMarketing] foreign key ([C029_ID]) references [dbo].[C029_ListasMarketing]([C029_ID]) on delete cascade;
alter table [dbo].[C031_MensagensMarketing] add constraint [C029_ListasMarketing_C031_MensagensMarketing] foreign key ([C029_ID]) references [dbo].[C029_ListasMarketing]([C029_ID]);
alter table [dbo].[C032_MovimentoMarketing] add constraint [C031_MensagensMarketing_C032_MovimentoMarketing] foreign key ([C031_ID]) references [dbo].[C031_MensagensMarketing]([C031_ID]);
alter table [dbo].[S019_Anexos] add constraint [C033_BaseConhecimento_S019_Anexos] foreign key ([C033_ID]) references [dbo].[C033_BaseConhecimento]([C033_ID]);
alter table [dbo].[C035_ContasBancarias] add constraint [C034_Bancos_C035_ContasBancarias] foreign key ([C034_IDBanco]) references [dbo].[C034_Bancos]([C034_ID]);
alter table [dbo].[C036_CarteirasBanco] add constraint [C034_Bancos_C036_CarteirasBanco] foreign key ([C034_IDBanco]) references [dbo].[C034_Bancos]([C034_ID]);
alter table [dbo].[C003_EntidadesDeRelacionamentos] add constraint [C035_ContasBancarias_C003_EntidadesDeRelacionamentos] foreign key ([C035_IDContaBancaria]) references [dbo].[C035_ContasBancarias]([C035_ID]);
alter table [dbo].[T003_Titulos] add constraint [C035_ContasBancarias_T003_Titulos] foreign key ([C035_IDContaBancaria]) references [dbo].[C035_ContasBancarias]([C035_ID]);
alter table [dbo].[C021_Veiculos] add constraint [C039_ModelosDeVeiculos_C021_Veiculos] foreign key ([C039_ID]) references [dbo].[C039_ModelosDeVeiculos]([C039_ID]);
alter table [dbo].[C042_RecursosTPPlus] add constraint [C042_RecursosTPPlus_C042_RecursosTpPlusFilhos] foreign key ([C042_RecursoId]) references [dbo].[C042_RecursosTPPlus]([C042_Id]);
alter table [dbo].[C043_RecursoLocalizadoTPPlus] add constraint [C042_RecursosTPPlus_C043_RecursoLocalizadoTPPlus] foreign key ([C042_Id]) references [dbo].[C042_RecursosTPPlus]([C042_Id]) on delete cascade;
alter table [dbo].[R016_C042xAX001] add constraint [C042_RecursosTPPlus_R016_C042XAX001] foreign key ([C042_Id]) references [dbo].[C042_RecursosTPPlus]([C042_Id]);
alter table [dbo].[C045_RecursosTechAdmin] add constraint [C045_RecursosTechAdmin_C045_RecursosTechAdmin_Filhos] foreign key ([C045_ParentID]) references [dbo].[C045_RecursosTechAdmin]([C045_ID]);
alter table [dbo].[R019_C046xC045] add constraint [C045_RecursosTechAdmin_R019_C046xC045_Filhos] foreign key ([C045_ID]) references [dbo].[C045_RecursosTechAdmin]([C045_ID]) on delete cascade;
alter table [dbo].[S002_Auditoria] add constraint [C045_RecursosTechAdmin_S002_Auditoria] foreign key ([C045_ID]) references [dbo].[C045_RecursosTechAdmin]([C045_ID]);
alter table [dbo].[C009_SobreLogin] add constraint [C046_PerfisDeUsuarios_C009_SobreLogin_Filhos] foreign key ([C046_ID]) references [dbo].[C046_PerfisDeUsuarios]([C046_ID]);
alter table [dbo].[R019_C046xC045] add constraint [C046_PerfisDeUsuarios_R019_C046xC045_Filhos] foreign key ([C046_ID]) references [dbo].[C046_PerfisDeUsuarios]([C046_ID]);
alter table [dbo].[R006_SobreFinanceiro] add constraint [R004_EntidadesDeRelacionamentos_SoftwaresComercializados_R006_SobreFinanceiro] foreign key ([C003_ID], [C006_ID]) references [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados]([C003_ID], [C006_ID]) on delete cascade;
alter table [dbo].[R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes] add constraint [R004_EntidadesDeRelacionamentos_SoftwaresComercializados_R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes] foreign key ([C003_ID], [C006_ID]) references [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados]([C003_ID], [C006_ID]);
alter table [dbo].[S003_WSLicenseAuditoria] add constraint [R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes_S003_WSLicenseAuditoria] foreign key ([C003_ID], [C006_ID], [R007_ID]) references [dbo].[R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes]([C003_ID], [C006_ID], [R007_ID]);
alter table [dbo].[T004_AtivacoesDeProdutos] add constraint [R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes_T004_AtivacoesDeProdutos] foreign key ([C003_ID], [C006_ID], [R007_ID]) references [dbo].[R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes]([C003_ID], [C006_ID], [R007_ID]);
alter table [dbo].[C001_Municipios] add constraint [S001_UnidadesFederativas_C001_Municipios] foreign key ([S001_Sigla]) references [dbo].[S001_UnidadesFederativas]([S001_Sigla]);
alter table [dbo].[L004_DownloadQueue] add constraint [S004_Releases_L004_DownloadQueue] foreign key ([S004_Id]) references [dbo].[S004_Releases]([S004_Id]) on delete cascade;
alter table [dbo].[S005_Releases_Anexos] add constraint [S004_Releases_S005_Releases_Anexos] foreign key ([S004_Id]) references [dbo].[S004_Releases]([S004_Id]) on delete cascade;
alter table [dbo].[S006_Releases_Excecoes] add constraint [S004_Releases_S006_Releases_Excecoes] foreign key ([S004_Id]) references [dbo].[S004_Releases]([S004_Id]) on delete cascade;
alter table [dbo].[S010_ReleasesChuncks] add constraint [S005_Releases_Anexos_S010_ReleasesChuncks] foreign key ([S005_Id]) references [dbo].[S005_Releases_Anexos]([S005_Id]) on delete cascade;
alter table [dbo].[R009_S012XS013] add constraint [S012_CartaoIdentifid_S013_CartaoIdentifid_Malote_Source] foreign key ([S012_ID]) references [dbo].[S012_CartaoIdentifid]([S012_ID]);
alter table [dbo].[R009_S012XS013] add constraint [S012_CartaoIdentifid_S013_CartaoIdentifid_Malote_Target] foreign key ([S013_ID]) references [dbo].[S013_CartaoIdentifid_Malote]([S013_ID]);
alter table [dbo].[C021_Veiculos] add constraint [S014_CoresVeiculos_C021_Veiculos] foreign key ([S014_ID]) references [dbo].[S014_CoresVeiculos]([S014_ID]);
alter table [dbo].[C039_ModelosDeVeiculos] add constraint [S015_TiposDeCombustiveisVeiculos_C039_ModelosDeVeiculos] foreign key ([S015_ID]) references [dbo].[S015_TiposDeCombustiveisVeiculos]([S015_ID]);
alter table [dbo].[S018_Backup_Restore_Clientes] add constraint [S017_Backup_Restore_Status_S018_Backup_Restore_Clientes] foreign key ([S017_ID]) references [dbo].[S017_Backup_Restore_Status]([S017_ID]);
alter table [dbo].[C025_Multas] add constraint [S025_TiposDeMultas_C025_Multas_Filhas] foreign key ([S025_ID]) references [dbo].[S025_TiposDeMultas]([S025_ID]);
alter table [dbo].[C039_ModelosDeVeiculos] add constraint [S026_FabricantesDeVeiculos_C039_ModelosDeVeiculos] foreign key ([S026_ID]) references [dbo].[S026_FabricantesDeVeiculos]([S026_ID]);
alter table [dbo].[R014_TitulosXClienteXSoftware] add constraint [T003_Titulos_R014_TitulosXClienteXSoftware] foreign key ([T003_ID]) references [dbo].[T003_Titulos]([T003_ID]) on delete cascade;
alter table [dbo].[R015_T003xT017] add constraint [T003_Titulos_R015_T003xT017] foreign key ([T003_ID]) references [dbo].[T003_Titulos]([T003_ID]);
alter table [dbo].[RE010_Titulos_Renovacao] add constraint [T003_Titulos_T003_Titulos1_Source] foreign key ([T003_TituloPai]) references [dbo].[T003_Titulos]([T003_ID]);
alter table [dbo].[RE010_Titulos_Renovacao] add constraint [T003_Titulos_T003_Titulos1_Target] foreign key ([T003_TituloFilho]) references [dbo].[T003_Titulos]([T003_ID]);
alter table [dbo].[T007_AtendimentosSuporte] add constraint [T003_Titulos_T007_AtendimentosSuporte] foreign key ([T003_ID]) references [dbo].[T003_Titulos]([T003_ID]);
alter table [dbo].[T016_EmailsTitulos] add constraint [T003_Titulos_T016_EmailsTitulos] foreign key ([T003_ID]) references [dbo].[T003_Titulos]([T003_ID]);
alter table [dbo].[T006_DispositivoAutorizado] add constraint [T005_DispositivoSolicitacao_T006_DispositivoAutorizado] foreign key ([T005_ID]) references [dbo].[T005_DispositivoSolicitacao]([T005_ID]) on delete cascade;
alter table [dbo].[T010_AtendimentoObservacoes] add constraint [T007_AtendimentosSuporte_T010_AtendimentoObservacoes] foreign key ([T007_ID]) references [dbo].[T007_AtendimentosSuporte]([T007_ID]);
alter table [dbo].[T011_AtendimentosFeedBack] add constraint [T007_AtendimentosSuporte_T011_AtendimentosFeedBack] foreign key ([T007_ID]) references [dbo].[T007_AtendimentosSuporte]([T007_ID]);
alter table [dbo].[T012_TecnicoFeedBack] add constraint [T007_AtendimentosSuporte_T012_TecnicoFeedBack] foreign key ([T007_ID]) references [dbo].[T007_AtendimentosSuporte]([T007_ID]);
alter table [dbo].[R011_Clientes_SolicitacaoDesenvolvimento] add constraint [T013_SolicitacoesDesenvolvimento_C003_EntidadesDeRelacionamentos_Clientes_Source] foreign key ([T013_ID]) references [dbo].[T013_SolicitacoesDesenvolvimento]([T013_ID]);
alter table [dbo].[R011_Clientes_SolicitacaoDesenvolvimento] add constraint [T013_SolicitacoesDesenvolvimento_C003_EntidadesDeRelacionamentos_Clientes_Target] foreign key ([C003_ID]) references [dbo].[C003_EntidadesDeRelacionamentos]([C003_ID]);
alter table [dbo].[R013_BaseConhecimento_SolicitacaoDesenvolvimento] add constraint [T013_SolicitacoesDesenvolvimento_C033_BaseConhecimento_Source] foreign key ([T013_ID]) references [dbo].[T013_SolicitacoesDesenvolvimento]([T013_ID]);
alter table [dbo].[R013_BaseConhecimento_SolicitacaoDesenvolvimento] add constraint [T013_SolicitacoesDesenvolvimento_C033_BaseConhecimento_Target] foreign key ([C033_ID]) references [dbo].[C033_BaseConhecimento]([C033_ID]);
alter table [dbo].[T014_SobreDesenvolvimento] add constraint [T013_SolicitacoesDesenvolvimento_T014_SobreDesenvolvimentos] foreign key ([T013_ID]) references [dbo].[T013_SolicitacoesDesenvolvimento]([T013_ID]);
alter table [dbo].[T015_SolicitacoesAnexo] add constraint [T013_SolicitacoesDesenvolvimento_T015_SolicitacoesAnexos] foreign key ([T013_ID]) references [dbo].[T013_SolicitacoesDesenvolvimento]([T013_ID]);
alter table [dbo].[R015_T003xT017] add constraint [T017_NotaFiscalServicoEletronica_R015_T003xT017] foreign key ([T017_ID]) references [dbo].[T017_NotaFiscalServicoEletronica]([T017_ID]);
alter table [dbo].[T003_Titulos] add constraint [T018_Faturamento_T003_Titulos] foreign key ([T018_ID]) references [dbo].[T018_Faturamento]([T018_ID]);
alter table [dbo].[T019_Faturamento_Produtos] add constraint [T018_Faturamento_T019_Faturamento_Produtos] foreign key ([T018_ID]) references [dbo].[T018_Faturamento]([T018_ID]);
GO
-- Clients x software they use (002 ListaSoftwaresUtilizados): one row per link of R004.
CREATE VIEW [dbo].[vw_rpt_ClientesSoftwaresUtilizados] AS
SELECT C003.[C003_ID], C003.[C003_CNPJ_CPF], C003.[C003_Nome], C003.[C003_RazaoSocial], C003.[C003_IsDesativado],
       C006.[C006_ID], C006.[C006_Descricao], R004.[R004_Build]
FROM [dbo].[R004_EntidadesDeRelacionamentos_SoftwaresComercializados] R004
JOIN [dbo].[C003_EntidadesDeRelacionamentos] C003 ON C003.[C003_ID] = R004.[C003_ID]
JOIN [dbo].[C006_SoftwaresComercializados] C006 ON C006.[C006_ID] = R004.[C006_ID]
GO
