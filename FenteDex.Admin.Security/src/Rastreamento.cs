/*
 * Writes audit rows of type S002_Auditoria tagged with c003, the workstation's IPv4 address,
 * machine name, Windows user name and the current local time. The first Gravar takes an operation
 * kind and a free-text origin and saves through the DbFenteDex helper. The second records a plain
 * access event against the GUID given as c045, using a caller-supplied or newly created context.
 * The string constants are fixed screen and wizard labels. Both methods catch every exception
 * raised while building or saving the row and show it in a dialog, so a failed audit does not stop
 * the caller.
 */
using System;
using System.Data.Entity;
using System.Windows.Forms;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;

namespace FenteDex.Admin.Security
{
    public static class Rastreamento
    {
        /// <summary>
        /// Operation kind for the audit row: Novo, Alteracao and Exclusao each set exactly one of
        /// the three flags, while Outros leaves all three false.
        /// </summary>
        public enum Rastreio
        {
            Novo,
            Alteracao,
            Exclusao,
            Outros
        }

        /// <summary>
        /// Display labels for application windows, wizards and file screens, in a form that can be
        /// passed as the origem argument of the first Gravar.
        /// </summary>
        public const string Login = "Janela de Login";
        public const string AssistenteLiberacaoChave = "Assistente de Liberação de Chave";
        public const string GerenciadorVersao = "Gerenciador de Versão";
        public const string GerenciadorTitulos = "Gerenciador de Titulos";
        public const string GerenciadorNfEmitidas = "Gerenciador Notas fiscais emitidas";
        public const string PublicacaoDeVersao = "Publicação de Versão";
        public const string FicharioCliente = "Fichário de Cliente";
        public const string FicharioPlanoDeContas = "Fichario de Plano de Contas";
        public const string FicharioFornecedor = "Fichário de Fornecedor";
        public const string FicharioFuncionario = "Fichário de Funcionário";
        public const string FicharioHolding = "Fichário de Holding";
        public const string FicharioParceiros = "Fichário de Parceiros";
        public const string FicharioSobrePortal = "Fichário de Sobre o Portal";
        public const string FicharioBandeirasTEF = "Fichário de bandeiras TEF";
        public const string FicharioCartoesIdentifid = "Fichário de cartões identifid";
        public const string FicharioGrupoRelacionamento = "Fichário de grupo de relacionamento";
        public const string FicharioIndexadoresFinanceiros = "Fichário de indexadores financeiros";
        public const string FicharioMunicipio = "Fichário de municipio";
        public const string FicharioSoftwaresComercializados = "Fichário de softwares comercializados";
        public const string FicharioUnidadeFederativa = "Fichário de unidade federativa";
        public const string FicharioSobrePortalEntidade = "Fichário de sobre o portal";
        public const string GerenciadorAutorizacaoDispositivo = "Gerenciador de autorização de dispositivos";
        public const string GerenciadorRemessaIdentifid = "Gerenciador de remessas cartão identifid";
        public const string AssistenteRenegociacao = "Assistente de renegocição de titulos";
        public const string SoftwaresUtilizados = "Cadastro de Cliente - Softwares Utilizados";
        public const string Configuracoes = "Configurações do TechAdmin";
        public const string ControleDeVeiculos = "Fichário de Controle de Veículos";
        public const string FicharioDeVeiculos = "Fichário de Veículos";
        public const string FicharioDeMultas = "Fichário de Multas";
        public const string FicharioDeAbastecimento = "Fichário de abastecimento";
        public const string FicharioDeVistoria = "Fichário de vistória";
        public const string FichárioDeRevisoes = "Fichário de revisões";
        public const string AssistenteDeAdicionarUmTitulo = "Adicionar Titulos";
        public const string AssistenteDeBaixaDeTitulos = "Assitente de baixa de titulos";
        public const string GerenciadorDeEmailMarketingCampanha = "Fichário de campanhas";
        public const string GerenciadorDeAtendimentos = "Fichário de Atendimentos";
        public const string FicharioDeListaDeEmails = "Fichário de Lista de E-mails";
        public const string FicharioDeMovimentoDeEmail = "Fichário de Movimento de e-mails";
        public const string FicharioDeCargos = "Fichário de Cargos de Funcionário";
        public const string FicharioDeMensagensEmailMarketing = "Fichário de Mensagens de E-mail Marketing";
        public const string FicharioBancos = "Fichário de Bancos";
        public const string FicharioContaBancaria = "Fichário de Conta Bancária";
        public const string FicharioUnidadeMedida = "Fichário de Unidade Medida";
        public const string FicharioProdutos = "Fichário de Produtos";
        public const string FicharioLigacao = "Fichário de Ligações";

        /// <summary>
        /// A call with only three arguments binds to the other overload, so this one is reached
        /// only when a Rastreio value is passed explicitly.
        /// </summary>
        public static void Gravar(int c003, string historico, string origem, Rastreamento.Rastreio rastreio)
        {
            try
            {
                // At most one of the three flags ends up true; for Outros the row carries only
                // history, origin and station data.
                S002_Auditoria request = new S002_Auditoria
                {
                    S002_Estacao_EnderecoIP = FrameworkAdmin.Library.Misc.GetIpV4(),
                    C003_ID = c003,
                    S002_Estacao_NomeComputador = Environment.MachineName,
                    S002_Estacao_NomeUsuario = Environment.UserName,
                    S002_Historico = historico,
                    S002_IsInsercao = rastreio == Rastreamento.Rastreio.Novo,
                    S002_IsAlteracao = rastreio == Rastreamento.Rastreio.Alteracao,
                    S002_IsExclusao = rastreio == Rastreamento.Rastreio.Exclusao,
                    S002_Origem = origem,
                    S002_Servidor_DataHora = DateTime.Now
                };
                DbFenteDex.Save<S002_Auditoria>(request);
            }
            catch (Exception ex)
            {
                using (ErrorManager errorManager = new ErrorManager(ex))
                    errorManager.ShowError();
                // After the dialog closes, the failure is stored through GravarErroDb with c003,
                // user, IP, full message, source, stack trace and product version; if this call
                // throws, that exception leaves Gravar.
                DbFenteDex.GravarErroDb(c003, Environment.UserName, FrameworkAdmin.Library.Misc.GetIpV4(), ErrorManager.GetFullErrorMessage(ex), ex.Source, ex.StackTrace, Application.ProductVersion);
            }
        }

        /// <summary>
        /// Records an access event with all operation flags false and an empty origin; historico
        /// defaults to the text shown.
        /// </summary>
        public static void Gravar(int c003, string c045, string historico = "Recurso acessado!!!", DBModel_TechAdmin db = null)
        {
            try
            {
                if (db == null)
                    db = new DBModel_TechAdmin();
                // Guid.Parse throws on a null or malformed c045, so no row is written and the
                // error dialog appears instead.
                S002_Auditoria s002Auditoria = new S002_Auditoria
                {
                    S002_Estacao_EnderecoIP = FrameworkAdmin.Library.Misc.GetIpV4(),
                    C003_ID = c003,
                    C045_ID = new Guid?(Guid.Parse(c045)),
                    S002_Estacao_NomeComputador = Environment.MachineName,
                    S002_Estacao_NomeUsuario = Environment.UserName,
                    S002_Historico = historico,
                    S002_IsInsercao = false,
                    S002_IsAlteracao = false,
                    S002_IsExclusao = false,
                    S002_Origem = "",
                    S002_Servidor_DataHora = DateTime.Now
                };
                db.S002_Auditoria.Add(s002Auditoria);
                // SaveChanges commits everything pending in the context, so with a caller-supplied
                // db any other tracked changes are saved here too.
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                // Unlike the first overload, failures here are only shown in a dialog and not
                // written to the error table.
                using (ErrorManager errorManager = new ErrorManager(ex))
                    errorManager.ShowError();
            }
        }
    }
}
