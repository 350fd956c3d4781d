/*
 * Gives each main menu entry a fixed integer, with Img_ members in a separate high range. Among
 * the other members, each value from 0 to 80 is used exactly once, so the next free value is 81.
 * Declaration order does not match numeric order, so a member's number, not its position,
 * identifies it. Prefixes such as Cad_, Frota_, Rpt_, Ser_, Site_, Trn_ and Sec_ group entries by
 * name only and carry no value meaning.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library.UI.MainForm
{
    public enum MainMenuItemsEnum
    {
        /// <summary>
        /// None is 2, not 0, so default(MainMenuItemsEnum) or an unassigned field of this type
        /// reads as Cad_Bancos rather than None; check for None explicitly instead of relying on
        /// the default.
        /// </summary>
        None = 2,

        Cad_Bancos = 0,
        Cad_BandeirasDePostos = 1,
        Cad_CargosDeFuncionarios = 3,
        Cad_CartoesIdentFID = 4,
        Cad_ContasBancarias = 5,
        Cad_Feriados = 6,
        Cad_GruposDeEntidades = 7,
        Cad_IndexadoresFinanceiros = 8,
        Cad_Municipios = 9,
        Cad_PlanosDeContas = 10,
        Cad_Produtos = 11,
        Cad_SoftwaresComercializados = 12,
        Cad_UnidadesFederativas = 13,
        Cad_UnidadesDeMedida = 14,
        /// <summary>
        /// Value 15 is skipped here because Frota_ModelosDeVeiculos further down already holds it.
        /// </summary>
        Cad_SrvBckCloud = 16,

        Cad_ArquivoMortoClientes = 17,
        Cad_Clientes = 18,
        Cad_Fornecedores = 19,
        Cad_Funcionarios = 20,
        /// <summary>
        /// Takes 41, out of sequence with its neighbours; 21 onward continues with Cad_Holding
        /// below.
        /// </summary>
        Cad_Galonagem = 41,
        Cad_Holding = 21,
        Cad_Parceiros = 22,
        Cad_SobrePortal = 23,

        Frota_Abastecimentos = 24,
        Frota_ControleDeVeiculos = 25,
        /// <summary>
        /// Holds 15, the gap left between Cad_UnidadesDeMedida (14) and Cad_SrvBckCloud (16).
        /// </summary>
        Frota_ModelosDeVeiculos = 15,
        Frota_Multas = 26,
        Frota_Revisoes = 27,
        Frota_Veiculos = 28,
        Frota_Vistorias = 29,

        Rpt_ER_Clientes_Aniversariantes = 30,
        Rpt_ER_Clientes_ParaEmissaoNFServico = 31,
        Rpt_ER_Clientes_DadosParaContato = 32,
        Rpt_ER_Clientes_AtivosSemPagto = 33,
        Rpt_ER_Clientes_Inadimplentes = 34,
        Rpt_ER_Clientes_DataDeContrato = 35,
        Rpt_ER_Clientes_SoftwaresUtilizados = 36,
        Rpt_ER_Clientes_ListaParaCobrancaBancaria = 37,
        Rpt_ER_Clientes_ListaDeDescontoDeTitulos = 38,
        Rpt_ER_Clientes_ListaParaTaxaRenovacaoAnual = 39,
        Rpt_ER_Clientes_PagamentosRealizados = 40,

        /// <summary>
        /// 42 follows on from 40 here, because 41 is already taken by Cad_Galonagem.
        /// </summary>
        Rpt_ER_WZEtiquetas = 42,

        Rpt_CtasRec_Movimentacoes = 43,
        Rpt_CtasRec_Renegociacoes = 44,
        Rpt_CtasRec_TitulosManuais = 45,

        Ser_Email_Campanhas = 46,
        Ser_Email_Lista = 47,
        Ser_Email_Mensagens = 48,
        Ser_Email_Movimento = 49,
        Ser_Auditoria = 50,
        Ser_AutorizacaoDispositivosMoveis = 51,
        Ser_BaseConhecimento = 52,
        Ser_ExportacaoDeContratos = 53,
        Ser_GerenciadorAtendimentosRemotos = 54,
        Ser_GerenciadorDeVersoes = 55,
        Ser_MonitoramentoBckManager = 56,
        Ser_MonitoramentoCloudBck = 57,
        Ser_MonitoramentoPortal = 58,
        Ser_RemessaCartoesIdentFID = 59,
        Ser_SolicitacoesDeDesenvolvimento = 60,
        Ser_Sugestoes = 61,
        Ser_VersoesDeProdutosServicosPorCliente = 62,

        Site_AtualizacaoSistema = 63,
        Site_BackupCloud = 64,

        Trn_Atendimentos_Ligacoes = 65,

        Trn_CtasRec_WZTitulos_ArquivoRemessa = 66,
        Trn_CtasRec_WZTitulos_ArquivoRetorno = 67,
        Trn_CtasRec_WZTitulos_BaixaAutomatica = 68,
        Trn_CtasRec_WZTitulos_BaixaManual = 69,
        Trn_CtasRec_WZTitulos_GerarTitulosAvulsos = 70,
        Trn_CtasRec_WZTitulos_GerarTitulosFaturamento = 71,
        Trn_CtasRec_WZTitulos_GerarTitulosMensais = 72,
        Trn_CtasRec_GerarTitulosSuporteSobDemanda = 73,
        Trn_CtasRec_GerenciadorDeTitulos = 74,
        Trn_CtasRec_Renegociacao = 75,

        Sec_TechAdmin_Recursos = 76,
        Sec_TechAdmin_Usuarios = 77,
        Sec_TechAdmin_Perfis = 78,
        Sec_TPPlus_Recursos = 79,
        Sec_TPPlus_Versionamento = 80,

        /// <summary>
        /// Image members start at 10000, well above the menu range, so adding new menu values does
        /// not collide with them.
        /// </summary>
        Img_List = 10000,
        Img_ListCheck = 10001,
        Img_Lock = 10002,
        Img_UnLock = 10003,
        Img_View = 10004,
    }
}
