/*
 * Backs a settings and diagnostics screen for a SAT fiscal device. It exposes device status,
 * network, proxy and activation-code fields for binding, plus commands that each run one device
 * operation. Every device button goes through _ExecuteCommand, which checks the shared
 * SettingFileStatic configuration, creates and activates the shared _Equipamento on first use, and
 * dispatches by command name. Each device reply is formatted by Tratament_RxTx and appended to the
 * TxRx log; status replies also fill the individual status fields. The network and activation-code
 * buttons only open a window through the messenger, and the save commands behind those windows
 * later call the device through the same _Equipamento and then ask the window to close.
 */
using System;
using System.Text;
using System.Windows;
using System.Resources;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using System.Collections.Generic;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;

using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.ViewModel.DFe
{
    /// <summary>
    /// Inherits cursor handling, property-change notification, settings access and the CanSave hook
    /// from BaseController. The auto-properties here raise nothing themselves, so every change to a
    /// bound value is followed by OnPropertyChanged with the property name as a string.
    /// </summary>
    public class VmSat : BaseController
    {
        #region Constructors

        /// <summary>
        /// Loads missing activation data and builds the DLL version list once, when the view model
        /// is created.
        /// </summary>
        public VmSat() : base()
        {
            // Any failure while reading the stored configuration is swallowed, so the screen still
            // opens with whatever values SettingFileStatic already holds.
            try
            {
                // SE A CHAVE DE ATIVAÇÃO ESTIVER VAZIA, BUSCA AS CHAVES ATUAIS DO BANCO DE DADOS (OU DE SAT JA ESTIVER EM USO)
                if (string.IsNullOrEmpty(SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao))
                {
                    // Runs only when the activation code is null or empty. In that case the code
                    // and the link signature are both read from the database setting store under
                    // the given keys, so a code already present also leaves the signature as it
                    // is.
                    SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao = base.GetSysConfig<string>("SatCodigoAtivacao", SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao, enum_SysConfig.DataBase, "");
                    SettingFileStatic.Config_Dfe_Sat_AssinaturaDeVinculo = base.GetSysConfig<string>("CFeSign", SettingFileStatic.Config_Dfe_Sat_AssinaturaDeVinculo, enum_SysConfig.DataBase, "");
                }

                // ATUALIZA A VIEW COM AS CHAVES DE ATIVAÇÃO
                base.OnPropertyChanged("Config_Dfe_Sat_CodigoAtivacao");
                // These notifications sit inside the try, so a failed database read also skips
                // this view refresh.
                base.OnPropertyChanged("Config_Dfe_Sat_AssinaturaDeVinculo");
            }
            catch { }

            // LISTA DE COMBO DISPLAY DDL's POR FABRICANTE
            this.ListVersionDll = new List<Proxy_ListItem>();
            // Adds one entry per manufacturer enum value. The display text comes from the value's
            // DLL version attribute and the item value is the numeric code as text; for example, a
            // member with value 2 becomes an item whose value is "2".
            foreach (enum_DFe_FabricanteSat itemLista in Enum.GetValues(typeof(enum_DFe_FabricanteSat)))
            {
                // A value whose display lookup throws is skipped on its own, so the list can hold
                // fewer entries than the enum while the rest still load.
                try
                {
                    this.ListVersionDll.Add(new Proxy_ListItem(itemLista.GetDisplay_DllVersionAtt(), ((int)itemLista).ToString()));
                }
                catch { }
            }
            // The list is a plain auto-property, so its binding is refreshed explicitly here.
            base.OnPropertyChanged("ListVersionDll");
        }

        #endregion

        #region Properties
        
        #region _Result

        /// <summary>
        /// Backing store for the running command log shown on screen.
        /// </summary>
        private string _TxRx;
        public string TxRx
        {
            get { return _TxRx; }
            set
            {
                // The setter appends instead of replacing: with a log of "A", assigning "B" leaves
                // "AB". Assigning null or an empty string leaves the log unchanged, and no setter
                // call can shorten it.
                _TxRx = _TxRx + value;
            }
        }

        /// <summary>
        /// These status fields are set only by the StatusOperacionalResposta overload of
        /// Tratament_RxTx, from a status reply.
        /// </summary>
        public string VersaoDLL { get; set; }
        public string NumeroSerie { get; set; }
        public string VersaoSB { get; set; }
        public string VersaoLayout { get; set; }
        public string MAC { get; set; }
        public string UltimoCFe { get; set; }
        public string StatusConexao { get; set; }
        public string StatusOperacao { get; set; }

        #endregion

        #region Properties Settings : General

        /// <summary>
        /// Network mode flag. _SaveConfigRede treats any state where this DHCP flag is false as
        /// fixed IP.
        /// </summary>
        public bool IsTipoRede_RB_DHCP { get; set; }

        public bool IsTipoRede_RB_IpFixo { get; set; }
        /// <summary>
        /// Fixed-address fields. When the fixed-IP flag is set, all five must be non-empty before
        /// the network save is enabled, and they are sent to the device only in fixed-IP mode.
        /// </summary>
        public string IPFixo_IP { get; set; }
        public string IPFixo_MascaraSubRede { get; set; }
        public string IPFixo_GatewayPadrao { get; set; }
        public string IPFixo_DnsPrincipal { get; set; }
        public string IPFixo_DnsAlternativo { get; set; }

        /// <summary>
        /// Proxy mode flags. _SaveConfigRede checks Nenhum first, then Transparente, and falls back
        /// to the configured proxy when neither is set.
        /// </summary>
        public bool IsTipoProxy_RB_Nenhum { get; set; }

        public bool IsTipoProxy_RB_Transparente { get; set; }

        public bool IsTipoProxy_RB_Configurado { get; set; }
        /// <summary>
        /// Configured-proxy settings. They are required, with a port above zero, and sent only when
        /// the configured-proxy flag is set.
        /// </summary>
        public string Configurado_IP { get; set; }
        public int Configurado_Porta { get; set; }
        public string Configurado_Usuario { get; set; }
        public string Configurado_Senha { get; set; }

        /// <summary>
        /// Selects which code authorizes the change: the current code is sent with type 1 and the
        /// emergency code with type 2.
        /// </summary>
        public bool IsTipoCodigoAtivacao_RB_CodigoAtual { get; set; }

        public bool IsTipoCodigoAtivacao_RB_CodigoEmergencia { get; set; }

        public string CodigoAtivacaoAtual { get; set; }

        public string CodigoAtivacaoEmergencial { get; set; }

        /// <summary>
        /// Must be non-empty and equal, by ordinal comparison, to ConfirmeNovoCodigoAtivacao before
        /// the save command is enabled. The confirmation copy is the one actually sent to the
        /// device.
        /// </summary>
        public string NovoCodigoAtivacao { get; set; }

        public string ConfirmeNovoCodigoAtivacao { get; set; }

        #endregion

        /// <summary>
        /// Built in the constructor, one item per manufacturer, for the DLL version selector.
        /// </summary>
        public List<Proxy_ListItem> ListVersionDll { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// Chooses which built-in sample document GetXml returns for the sale and cancellation
        /// tests.
        /// </summary>
        public enum enumTipoDocumento
        {
            Envio,
            Cancelamento
        }

        /// <summary>
        /// Device connection shared by all commands. It is created on the first device button press
        /// and reused afterwards, so activation is attempted only on that first creation.
        /// </summary>
        private Svc_Sat _Equipamento;

        private RelayCommand<object> commandConfiguracaoDeRede;
        /// <summary>
        /// Each device command is created lazily on first read and then cached. It is enabled only
        /// while CanSave reports a complete SAT configuration, and executing it passes its own
        /// property name to _ExecuteCommand, where the name must match a case to reach the device.
        /// </summary>
        public ICommand Comando_ConfiguracaoDeRede
        {
            get
            {
                if (this.commandConfiguracaoDeRede == null)
                {
                    this.commandConfiguracaoDeRede = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ConfiguracaoDeRede"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandConfiguracaoDeRede;
            }
        }

        private RelayCommand<object> commandAssociarAssinatura;
        /// <summary>
        /// The name passed here selects the signature-association device call, whose reply is only
        /// logged.
        /// </summary>
        public ICommand Comando_AssociarAssinatura
        {
            get
            {
                if (this.commandAssociarAssinatura == null)
                {
                    this.commandAssociarAssinatura = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_AssociarAssinatura"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandAssociarAssinatura;
            }
        }

        private RelayCommand<object> commandTesteFim_a_Fim;
        /// <summary>
        /// The end-to-end test and the sale test both send the same built-in sale sample; they
        /// differ only in the device call chosen in _ExecuteCommand.
        /// </summary>
        public ICommand Comando_TesteFim_A_Fim
        {
            get
            {
                if (this.commandTesteFim_a_Fim == null)
                {
                    this.commandTesteFim_a_Fim = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_TesteFim_A_Fim"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandTesteFim_a_Fim;
            }
        }

        private RelayCommand<object> commandAtualizarSoftware;
        /// <summary>
        /// Asks the device to update its software; the reply is logged like any other command.
        /// </summary>
        public ICommand Comando_AtualizarSoftware
        {
            get
            {
                if (this.commandAtualizarSoftware == null)
                {
                    this.commandAtualizarSoftware = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_AtualizarSoftware"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandAtualizarSoftware;
            }
        }

        private RelayCommand<object> commandTesteVenda;
        public ICommand Comando_TesteVenda
        {
            get
            {
                if (this.commandTesteVenda == null)
                {
                    this.commandTesteVenda = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_TesteVenda"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandTesteVenda;
            }
        }

        private RelayCommand<object> commandTesteCancelamento;
        /// <summary>
        /// Sends the built-in cancellation sample through CancelarUltimaVenda.
        /// </summary>
        public ICommand Comando_TesteCancelamento
        {
            get
            {
                if (this.commandTesteCancelamento == null)
                {
                    this.commandTesteCancelamento = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_TesteCancelamento"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandTesteCancelamento;
            }
        }

        private RelayCommand<object> commandBloquear;
        /// <summary>
        /// Lock and unlock call the device with no arguments and only log the reply.
        /// </summary>
        public ICommand Comando_Bloquear
        {
            get
            {
                if (this.commandBloquear == null)
                {
                    this.commandBloquear = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_Bloquear"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandBloquear;
            }
        }

        private RelayCommand<object> commandDesbloquear;
        public ICommand Comando_Desbloquear
        {
            get
            {
                if (this.commandDesbloquear == null)
                {
                    this.commandDesbloquear = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_Desbloquear"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandDesbloquear;
            }
        }

        private RelayCommand<object> commandConsultarEquip;
        public ICommand Comando_ConsultarEquip
        {
            get
            {
                if (this.commandConsultarEquip == null)
                {
                    this.commandConsultarEquip = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ConsultarEquip"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandConsultarEquip;
            }
        }

        private RelayCommand<object> commandConsultarStatusOperacional;
        /// <summary>
        /// Operational-status query; the matching dispatch case decides whether its reply also
        /// fills the status fields.
        /// </summary>
        public ICommand Comando_ConsultarStatusOperacional
        {
            get
            {
                if (this.commandConsultarStatusOperacional == null)
                {
                    this.commandConsultarStatusOperacional = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ConsultarStatusOperacional"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandConsultarStatusOperacional;
            }
        }

        private RelayCommand<object> commandConsultarNumeroSessao;
        public ICommand Comando_ConsultarNumeroSessao
        {
            get
            {
                if (this.commandConsultarNumeroSessao == null)
                {
                    this.commandConsultarNumeroSessao = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ConsultarNumeroSessao"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandConsultarNumeroSessao;
            }
        }

        private RelayCommand<object> commandConsultarUltimaSessao;
        public ICommand Comando_ConsultarUltimaSessao
        {
            get
            {
                if (this.commandConsultarUltimaSessao == null)
                {
                    this.commandConsultarUltimaSessao = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ConsultarUltimaSessao"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandConsultarUltimaSessao;
            }
        }

        private RelayCommand<object> commandExtrairLog;
        /// <summary>
        /// The log-extraction reply is cast to SatResposta during dispatch, so it appears only in
        /// the text log.
        /// </summary>
        public ICommand Comando_ExtrairLog
        {
            get
            {
                if (this.commandExtrairLog == null)
                {
                    this.commandExtrairLog = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_ExtrairLog"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandExtrairLog;
            }
        }

        private RelayCommand<object> commandTrocarCodigoAtivacao;
        /// <summary>
        /// Opens the activation-code window only; the device is not called until
        /// Save_TrocarCodigoAtivacao runs.
        /// </summary>
        public ICommand Comando_TrocarCodigoAtivacao
        {
            get
            {
                if (this.commandTrocarCodigoAtivacao == null)
                {
                    this.commandTrocarCodigoAtivacao = new RelayCommand<object>(
                        (object param) => { this._ExecuteCommand("Comando_TrocarCodigoAtivacao"); },
                        (object param) => { return this.CanSave; });
                }

                return this.commandTrocarCodigoAtivacao;
            }
        }

        private RelayCommand<object> commandSaveTrocarCodigoAtivacao;
        /// <summary>
        /// Enabled by ValidateSettings_SaveTrocaCodigoAtivacao rather than CanSave, so it depends
        /// only on the fields of the activation-code window.
        /// </summary>
        public ICommand Save_TrocarCodigoAtivacao
        {
            get
            {
                if (this.commandSaveTrocarCodigoAtivacao == null)
                {
                    this.commandSaveTrocarCodigoAtivacao = new RelayCommand<object>(
                        (object param) => { this._SaveTrocaCodigoAtivacao(); },
                        (object param) => { return this.ValidateSettings_SaveTrocaCodigoAtivacao(); });
                }

                return this.commandSaveTrocarCodigoAtivacao;
            }
        }

        private RelayCommand<object> commandSaveConfigRede;
        /// <summary>
        /// Enabled only when both the network and proxy validators pass. For example, DHCP with no
        /// proxy is enough, while fixed IP needs all five address fields.
        /// </summary>
        public ICommand Save_ConfiguracaoRede
        {
            get
            {
                if (this.commandSaveConfigRede == null)
                {
                    this.commandSaveConfigRede = new RelayCommand<object>(
                        (object param) => { this._SaveConfigRede(); },
                        (object param) => { return this.ValidateSettings_SaveConfigRede() && this.ValidateSettings_SaveConfigProxy(); });
                }

                return this.commandSaveConfigRede;
            }
        }

        /// <summary>
        /// Persists the DFe service settings file and reports either success or the exception text.
        /// The wait cursor is restored to the arrow in finally whether or not saving throws.
        /// </summary>
        protected override void _save()
        {
            try
            {
                base.Cursor = Cursors.Wait;
                base.OnPropertyChanged("Cursor");

                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_DFe);

                // Sent with this view model as the messenger token, so only listeners registered
                // for that token receive it; the error messages below use the same token.
                Messenger.Default.Send(new NotificationMessage("Configuração salva com sucesso!"), this);
            }
            catch (Exception ex)
            {
                Messenger.Default.Send(new ErrorHandlingMessage(ex.Message, "Ops! Ocorreu um erro em sua solicitação."), this);
            }
            finally
            {
                base.Cursor = Cursors.Arrow;
                base.OnPropertyChanged("Cursor");
            }
        }

        /// <summary>
        /// This is the shared entry point for all device buttons. The cursor is reset in a finally
        /// block; an exception from the manufacturer check or the device calls is reported as an
        /// error message.
        /// </summary>
        private void _ExecuteCommand(string NameComando)
        {
            // AppStarting marks the command as in progress; the finally block below always
            // restores the arrow.
            base.Cursor = Cursors.AppStarting;
            base.OnPropertyChanged("Cursor");

            try
            {

            // MONTA A CONFIGURAÇÃO INICIAL DO SAT EM OPERAÇÃO
            if (SettingFileStatic.Config_Dfe_Sat_Fabricante <= 0)
                throw new InvalidOperationException("Em operação com o SAT, deve-se indicar na CONFIGURAÇÃO DO SERVIÇO, a fabricante do equipamento!!!");

            // Guard order matters here. A missing manufacturer throws and is reported by the
            // catch, while a missing activation code or a layout of zero or less only sends an
            // error message and skips every device call, including first-time activation.
            if (string.IsNullOrEmpty(SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao))
                Messenger.Default.Send(new ErrorHandlingMessage("SAT sem um numero de código de ativação!!!", "Ops! Ocorreu um erro em sua solicitação."), this);
            else if (SettingFileStatic.Config_Dfe_Sat_VersaoLayout <= 0)
                Messenger.Default.Send(new ErrorHandlingMessage("SAT sem um layout de funcionamento!!!", "Ops! Ocorreu um erro em sua solicitação."), this);
            else
            {
                // DECOMPOE O SAT COMO OPERADOR DO EMISOR
                if (_Equipamento == null)
                {
                    // Built from the company, its state and the shared settings. It stays assigned
                    // for later commands even if the activation call below throws.
                    _Equipamento = SatHelper.GetComunicateSat(this.GetEmpresa, this.GetUfEmpresa, SettingFileStatic);

                    // Activation runs once, right after creation, with 1 as its argument. Its
                    // reply is logged under the name Comando_Ativar before the requested command
                    // runs.
                    this.Tratament_RxTx("Comando_Ativar", _Equipamento.AtivarSAT(1));
                }

                // TRATAMENTO PARA GERACAO DAS JANELAS DOS COMANDOS
                switch (NameComando)
                {
                    // The network and activation-code buttons only send a token string that tells
                    // the view which window to open. The device work happens later in the save
                    // methods, which use the _Equipamento set above.
                    case "Comando_ConfiguracaoDeRede":
                        Messenger.Default.Send(new Messenger(), "ConfigurarRede");
                        break;

                    case "Comando_AssociarAssinatura":
                        this.Tratament_RxTx("Comando_AssociarAssinatura", _Equipamento.AssociarAssinatura());
                        break;

                    case "Comando_AtualizarSoftware":
                        this.Tratament_RxTx("Comando_AtualizarSoftware", _Equipamento.AtualizarSoftwareSAT());
                        break;

                    case "Comando_TesteFim_A_Fim":
                        // The sample sale text is deserialized into Sat_Root_Envio before sending.
                        // The reply is cast to SatResposta so the general log overload of
                        // Tratament_RxTx handles it.
                        this.Tratament_RxTx("Comando_TesteFim_A_Fim", (SatResposta)_Equipamento.TesteFimAFim((Sat_Root_Envio)GetXml(enumTipoDocumento.Envio).UnSerializer(typeof(Sat_Root_Envio))));
                        break;

                    case "Comando_TesteVenda":
                        this.Tratament_RxTx("Comando_TesteVenda", (SatResposta)_Equipamento.EnviarDadosVenda((Sat_Root_Envio)GetXml(enumTipoDocumento.Envio).UnSerializer(typeof(Sat_Root_Envio))));
                        break;

                    case "Comando_TesteCancelamento":
                        // Uses the cancellation sample, deserialized into Sat_Root_Cancelamento,
                        // with CancelarUltimaVenda.
                        this.Tratament_RxTx("Comando_TesteCancelamento", (SatResposta)_Equipamento.CancelarUltimaVenda((Sat_Root_Cancelamento)GetXml(enumTipoDocumento.Cancelamento).UnSerializer(typeof(Sat_Root_Cancelamento))));
                        break;

                    case "Comando_Bloquear":
                        this.Tratament_RxTx("Comando_Bloquear", _Equipamento.BloquearSAT());
                        break;

                    case "Comando_Desbloquear":
                        this.Tratament_RxTx("Comando_Desbloquear", _Equipamento.DesbloquearSAT());
                        break;

                    case "Comando_ConsultarEquip":
                        this.Tratament_RxTx("Comando_ConsultarEquip", _Equipamento.ConsultarSAT());
                        break;

                    case "Comando_ConsultarStatusOperacional":
                        // With no cast, overload resolution follows the return type of
                        // ConsultarStatusOperacional. When that type is StatusOperacionalResposta,
                        // the status fields are filled as well as the log.
                        this.Tratament_RxTx("Comando_ConsultarStatusOperacional", _Equipamento.ConsultarStatusOperacional());
                        break;

                    case "Comando_ConsultarUltimaSessao":
                        // The cast to SatResposta means only the text log is written for this
                        // reply.
                        this.Tratament_RxTx("Comando_ConsultarUltimaSessao", (SatResposta)_Equipamento.ConsultarUltimaSessaoFiscal());
                        break;

                    case "Comando_ExtrairLog":
                        this.Tratament_RxTx("Comando_ExtrairLog", (SatResposta)_Equipamento.ExtrairLogs());
                        break;

                    case "Comando_TrocarCodigoAtivacao":
                        Messenger.Default.Send(new Messenger(), "TrocaCodigoAtivacao");
                        break;
                }
            }

            }
            catch (Exception ex)
            {
                // Deserialization of the samples and the GetXml guard also end up here and are
                // shown with the exception text.
                Messenger.Default.Send(new ErrorHandlingMessage(ex.Message, "Ops! Ocorreu um erro em sua solicitação."), this);
            }
            finally
            {
                base.Cursor = Cursors.Arrow;
                base.OnPropertyChanged("Cursor");

                // SettingFileView is announced after every command, successful or not, so bindings
                // to the settings view are read again.
                base.OnPropertyChanged("SettingFileView");
            }
        }

        /// <summary>
        /// Runs from the activation-code window, which _ExecuteCommand opens only after
        /// _Equipamento has been assigned.
        /// </summary>
        private void _SaveTrocaCodigoAtivacao()
        {
            // The confirmation field is sent as the new code; the validator has already required
            // it to equal NovoCodigoAtivacao.
            if (this.IsTipoCodigoAtivacao_RB_CodigoAtual)
                this.Tratament_RxTx("Comando_TrocarCodigoAtivacao", _Equipamento.TrocarCodigoDeAtivacao(this.CodigoAtivacaoAtual, 1, this.ConfirmeNovoCodigoAtivacao));

            else if (this.IsTipoCodigoAtivacao_RB_CodigoEmergencia)
                this.Tratament_RxTx("Comando_TrocarCodigoAtivacao", _Equipamento.TrocarCodigoDeAtivacao(this.CodigoAtivacaoEmergencial, 2, this.ConfirmeNovoCodigoAtivacao));

            // The notice and the CloseMe message are sent even when neither radio flag is set and
            // so no device call was made.
            Messenger.Default.Send(new NotificationMessage("Código de Ativação executado!"), this);
            Messenger.Default.Send(new Messenger(), "CloseMe");
        }

        /// <summary>
        /// Builds one SatRede from the window fields, always as an Ethernet interface, and sends it
        /// through the existing _Equipamento. For example, DHCP with Nenhum false and Transparente
        /// true yields DHCP with a transparent proxy, and no address or proxy fields are copied.
        /// </summary>
        private void _SaveConfigRede()
        {
            // START REDE
            SatRede rede = new SatRede
            {
                TipoInterface = TipoInterface.Ethernet,

                TipoLan = ((bool)this.IsTipoRede_RB_DHCP
                    ? TipoLan.DHCP
                    : TipoLan.IPFixo),

                Proxy = ((bool)this.IsTipoProxy_RB_Nenhum
                    ? TipoProxy.NoProxy
                    : ((bool)this.IsTipoProxy_RB_Transparente
                        ? TipoProxy.ComProxyTransparente
                        : TipoProxy.ComProxyConfigurado))
            };

            // IP FIXO
            if (rede.TipoLan == TipoLan.IPFixo)
            {
                // Address fields are copied only in fixed-IP mode; with DHCP they stay unset on
                // the SatRede.
                rede.LanIp = IPFixo_IP;
                rede.LanMask = IPFixo_MascaraSubRede;
                rede.LanGateway = IPFixo_GatewayPadrao;
                rede.LanDNS1 = IPFixo_DnsPrincipal;
                rede.LanDNS2 = IPFixo_DnsAlternativo;
            }

            // PROXY
            if (rede.Proxy == TipoProxy.ComProxyConfigurado)
            {
                // Proxy address, port and credentials are copied only for a configured proxy.
                rede.ProxyIp = Configurado_IP;
                rede.ProxyPorta = Configurado_Porta;
                rede.ProxyUser = Configurado_Usuario;
                rede.ProxyPass = Configurado_Senha;
            }

            // START CONFIGURAR COMUNICAÇÃO DE REDE INTERNA
            this.Tratament_RxTx("Comando_ConfiguracaoDeRede", _Equipamento.ConfigurarInterfaceDeRede(rede));
            // Final da configuração

            // Fecha a sessão e finaliza as configurações
            Messenger.Default.Send(new NotificationMessage("Configuração de Rede executado!"), this);
            // Asks the window to close after the device reply has been logged.
            Messenger.Default.Send(new Messenger(), "CloseMe");
        }

        #endregion

        #region Methods

        #region Validations

        /// <summary>
        /// Every device command's CanExecute goes through this property, so all device buttons
        /// enable and disable together.
        /// </summary>
        protected override bool CanSave { get { return this.ValidateSettings(); } }

        /// <summary>
        /// Checks, in order, for a manufacturer above zero, a non-empty communication-usage
        /// setting, a non-empty activation code and a layout version above zero. The first failed
        /// check returns false.
        /// </summary>
        private Boolean ValidateSettings()
        {
            // FABRICANTE != 0
            if (SettingFileStatic.Config_Dfe_Sat_Fabricante <= 0)
                return false;

            // USO IP
            if (string.IsNullOrEmpty(SettingFileStatic.Config_Dfe_Sat_ComUsage))
                return false;

            // CODIGO ATIVAÇÃO
            if (string.IsNullOrEmpty(SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao))
                return false;

            // VERSÃO LAYOUT != IGNORA
            if (SettingFileStatic.Config_Dfe_Sat_VersaoLayout <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false when the selected source code is empty, when either new-code field is
        /// empty, or when the two new-code fields differ. For example, "1234" and "1234 " differ by
        /// the trailing space and keep the save disabled. With neither source flag set, only the
        /// new-code checks apply.
        /// </summary>
        private bool ValidateSettings_SaveTrocaCodigoAtivacao()
        {
            if (this.IsTipoCodigoAtivacao_RB_CodigoAtual && string.IsNullOrEmpty(this.CodigoAtivacaoAtual)) return false;

            if (this.IsTipoCodigoAtivacao_RB_CodigoEmergencia && string.IsNullOrEmpty(this.CodigoAtivacaoEmergencial)) return false;

            if (string.IsNullOrEmpty(this.NovoCodigoAtivacao)) return false;
            if (string.IsNullOrEmpty(this.ConfirmeNovoCodigoAtivacao)) return false;
            if (!this.NovoCodigoAtivacao.Equals(this.ConfirmeNovoCodigoAtivacao)) return false;

            return true;
        }

        /// <summary>
        /// Fixed IP is checked first and needs all five address fields. DHCP passes with no fields,
        /// and with neither flag set the network save stays disabled.
        /// </summary>
        private bool ValidateSettings_SaveConfigRede()
        {
            if (this.IsTipoRede_RB_IpFixo)
            {
                // EMPRESA FICA COM IP FIXO
                if (string.IsNullOrEmpty(this.IPFixo_IP)) return false;
                if (string.IsNullOrEmpty(this.IPFixo_MascaraSubRede)) return false;
                if (string.IsNullOrEmpty(this.IPFixo_GatewayPadrao)) return false;
                if (string.IsNullOrEmpty(this.IPFixo_DnsPrincipal)) return false;
                if (string.IsNullOrEmpty(this.IPFixo_DnsAlternativo)) return false;

                return true;
            }
            else if (this.IsTipoRede_RB_DHCP)
            {
                // INFORMAÇÕES VINDAS DO DCHP, CONFIGURADAS ANTERIORMENTE
                return true;
            }

            return false;
        }

        /// <summary>
        /// A configured proxy needs an address, a user, a password and a port above zero, so a port
        /// of 0 fails. No proxy or a transparent proxy passes with no fields, and with no flag set
        /// the save stays disabled.
        /// </summary>
        private bool ValidateSettings_SaveConfigProxy()
        {
            if (this.IsTipoProxy_RB_Configurado)
            {
                if (string.IsNullOrEmpty(this.Configurado_IP)) return false;
                if (this.Configurado_Porta <= 0) return false;
                if (string.IsNullOrEmpty(this.Configurado_Usuario)) return false;
                if (string.IsNullOrEmpty(this.Configurado_Senha)) return false;

                return true;
            }
            else if (this.IsTipoProxy_RB_Nenhum || this.IsTipoProxy_RB_Transparente)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Formats one reply as a block: a header with the command name, the transmitted command,
        /// and the return code with its message. Optional SEFAZ and return-string lines follow,
        /// then a blank separator line.
        /// </summary>
        private void Tratament_RxTx(string command, SatResposta Rx)
        {
            StringBuilder result = new StringBuilder();

            result.AppendLine(string.Format("********* {0} *********", command));
            result.AppendLine(string.Format("TX (TRANSMISSÃO): {0}", Rx.ComandoStr));
            result.AppendLine(string.Format("RX (RECEPÇÃO): [ {0} ] - {1}", Rx.CodigoDeRetorno, Rx.MensagemRetorno));

            // A SEFAZ code of zero or less is treated as no SEFAZ answer and left out.
            if (Rx.CodigoSEFAZ > 0)
                result.AppendLine(string.Format("RX (RECEPÇÃO SEFAZ)   : [ {0} ] - {1}", Rx.CodigoSEFAZ, Rx.MensagemSEFAZ));

            if (!string.IsNullOrEmpty(Rx.RetornoStr))
                result.AppendLine(string.Format("String Retorno: {0}", Rx.RetornoStr));

            result.AppendLine();

            // The assignment appends through the TxRx setter, so blocks pile up in call order. On
            // the first press, for example, the Comando_Ativar block comes before the requested
            // command's block.
            this.TxRx = result.ToString();
            base.OnPropertyChanged("TxRx");
        }

        /// <summary>
        /// Fills the bound status fields from a status reply, then logs the same reply through the
        /// general overload.
        /// </summary>
        private void Tratament_RxTx(string command, StatusOperacionalResposta Rx)
        {
            // VERSÃO DA DLL QUE ESTA SENDO UTILIZADA
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(_Equipamento.DllPath);
            // The DLL version is read from the file at _Equipamento.DllPath, not from the device
            // reply.
            this.VersaoDLL = fileVersionInfo.FileVersion;
            base.OnPropertyChanged("VersaoDLL");

            this.VersaoSB = Rx.Status.VerSb;
            base.OnPropertyChanged("VersaoSB");

            this.VersaoLayout = Rx.Status.VerLayout;
            base.OnPropertyChanged("VersaoLayout");

            this.NumeroSerie = Rx.Status.NSerie;
            base.OnPropertyChanged("NumeroSerie");

            this.MAC = Rx.Status.LanMac;
            base.OnPropertyChanged("MAC");

            // Leading zeros are stripped from the last CFe number, so "000302" shows as "302". An
            // all-zero, empty or null value shows as "-".
            var verificaUltimoCfe = Rx.Status.UltimoCFe?.TrimStart('0');
            this.UltimoCFe = string.IsNullOrEmpty(verificaUltimoCfe) ? "-" : verificaUltimoCfe;
            base.OnPropertyChanged("UltimoCFe");

            // Connection and operation states are shown through their enum descriptions.
            this.StatusConexao = Rx.Status.StatusLan.GetEnumDescription();
            base.OnPropertyChanged("StatusConexao");

            this.StatusOperacao = Rx.Status.EstadoOperacao.GetEnumDescription();
            base.OnPropertyChanged("StatusOperacao");

            // The cast selects the SatResposta overload, so this reply is also appended to the
            // log. Without the cast, overload resolution would pick this same method again.
            this.Tratament_RxTx(command, (SatResposta)Rx);
        }

        /// <summary>
        /// Maps the document type to its built-in sample text. Any value outside the two members
        /// throws, and _ExecuteCommand reports that as an error message.
        /// </summary>
        private string GetXml(enumTipoDocumento tipoDoc)
        {
            switch (tipoDoc)
            {
                case enumTipoDocumento.Envio:
                    return Xml_Autorizacao();

                case enumTipoDocumento.Cancelamento:
                    return Xml_Cancelamento();

                default:
                    throw new InvalidOperationException("Não existe modelo de Teste para o tipo Selecionado!!!");
            }
        }

        /// <summary>
        /// Fixed sample sale document, signature block included, used unchanged by the end-to-end
        /// and sale tests. It has to stay deserializable as Sat_Root_Envio.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return @"<?xml version=""1.0""?><CFe><infCFe Id=""CFe35161261099008000141599000026310003024947916"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010300""><ide><cUF>35</cUF><cNF>494791</cNF><mod>59</mod><nserieSAT>900002631</nserieSAT><nCFe>000302</nCFe><dEmi>20161220</dEmi><hEmi>095111</hEmi><cDV>6</cDV><tpAmb>2</tpAmb><CNPJ>08427847000169</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>EKP6q5FOMSxPfTr4yf2LHBw4UTp6vsFsJ6cM3c6Lc0AjLExZ63tERLucVgp5Ao69fzmS103/PiTyw2XdweVebq1hfLiK7vbPRqgVWJySxjcLUCzMJacVlPCJyOwTxDL34tyvbW6Vr+c2+jBB3HsqO3zxW9ZsrzBWhhkxx9zWgFC6CSf5wOZe88+cTU+JVpWN6pPUEKIoeO3Z0/1+WZz1ESoU+kGfpVu+z45j70AZu0bIRjFT6bqs65BUDtUKRtMsq72vocnSD9yQgYHwNpZglCGkREyF2qQu18oqN0RQvi9L8DBSFhxf8QW2RC13XpqfmLWwFXc8sjp1VjjgDH6CYQ==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>61099008000141</CNPJ><xNome>DIMAS DE MELO PIMENTA SISTEMAS DE PONTO E ACESSO LTDA</xNome><xFant>DIMEP Teste para quebrar linha</xFant><enderEmit><xLgr>AVENIDA MOFARREJ</xLgr><nro>840</nro><xCpl>908</xCpl><xBairro>VL. LEOPOLDINA</xBairro><xMun>SAO PAULO</xMun><CEP>05311000</CEP></enderEmit><IE>111111111111</IE><IM>12345</IM><cRegTrib>3</cRegTrib><cRegTribISSQN>3</cRegTribISSQN><indRatISSQN>N</indRatISSQN></emit><dest><CPF>01234567890</CPF><xNome>Cliente Exemplo</xNome></dest><entrega><xLgr>Rua Exemplo</xLgr><nro>840</nro><xCpl>Fundos</xCpl><xBairro>Centro</xBairro><xMun>Rio Verde</xMun><UF>GO</UF></entrega><det nItem=""1""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Etanol Hidratado C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>0.5000</qCom><vUnCom>4.00</vUnCom><vDesc>0.12</vDesc><vOutro>0.12</vOutro><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.39</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><det nItem=""2""><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Gasolina C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>1.0000</qCom><vUnCom>2.00</vUnCom><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.59</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>4.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>4.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>5.00</vMP></MP><vTroco>1.00</vTroco></pgto><infAdic><infCpl>Teste para checagem de Inf Adicional em geral</infCpl></infAdic></infCFe><Signature xmlns=""http://www.w3.org/2000/09/xmldsig#""><SignedInfo><CanonicalizationMethod Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/><SignatureMethod Algorithm=""http://www.w3.org/2001/04/xmldsig-more#rsa-sha256""/><Reference URI=""#CFe35161261099008000141599000026310003024947916""><Transforms><Transform Algorithm=""http://www.w3.org/2000/09/xmldsig#enveloped-signature""/><Transform Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315""/></Transforms><DigestMethod Algorithm=""http://www.w3.org/2001/04/xmlenc#sha256""/><DigestValue>3sW0ay6BB4wbJUVnp9B1SQpqCka+ga8gwxHy/ViCXuw=</DigestValue></Reference></SignedInfo><SignatureValue>G9hWhCmhaFn4FYNU+ukYm4a8OfvFR5fZz9CYGj0XN5ayr43p2ugho7oCY1ySlwhrl0dTfnvQrE6S1IvD/W7LcS8PSnCx4G7X4wzZpTQojDAwbAZBBHjEe4Xhj7gIHRKhHvwiHwBsuBF64zZgUCcs91SgVJNFc1pfor/RP37pfwfFNQtobhvvFak99J0aPsHsmYoPeQBH2HzrmGfqLvZvpZQX7xJlpgU/D/wPxWpSTjHUOr2UegT0LYMPudpUQ96rBLgByvwx2rkJ+fmXz94T9WNPQxRyhJduDjChCFkwqFZ+3Ik4+s3LiQDVM/MonHvXB9BPIYRJOjiN3C6Nc3WMSA==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIG7zCCBNegAwIBAgIQPYgMyeNxYCOCHVsMXFBvODANBgkqhkiG9w0BAQsFADBnMQswCQYDVQQGEwJCUjE1MDMGA1UEChMsU2VjcmV0YXJpYSBkYSBGYXplbmRhIGRvIEVzdGFkbyBkZSBTYW8gUGF1bG8xITAfBgNVBAMTGEFDIFNBVCBkZSBUZXN0ZSBTRUZBWiBTUDAeFw0xNTA0MjkwMDAwMDBaFw0yMDA0MjYyMzU5NTlaMIHsMQswCQYDVQQGEwJCUjESMBAGA1UECBMJU2FvIFBhdWxvMREwDwYDVQQKFAhTRUZBWi1TUDEPMA0GA1UECxQGQUMtU0FUMSgwJgYDVQQLFB9BdXRlbnRpY2FkbyBwb3IgQVIgU0VGQVogU1AgU0FUMRwwGgYDVQQLFBMxNDMwMzM3MzM1MTQ3NTExNjUxMRIwEAYDVQQFEwk5MDAwMDI2MzExSTBHBgNVBAMTQERJTUFTIERFIE1FTE8gUElNRU5UQSBTSVNURU1BUyBERSBQT05UTyBFIEFDRVNTTyA6NjEwOTkwMDgwMDAxNDEwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCC9Suy7jPw4ahFJem/Sg4cOokkV7WYxRjxFLNJEnFb3n31kmhlqICAAYRTazeJuaR/qkuvc5MjyVmI5cMR+GWhvrOK7Dm4y8kpMyJ/Kqo8A887jUlqpUs4aJ+TwUnK0w8Hf7SUYofwteKPlfXsEHbpn3kJHVoUyNMnIu8nkqdlhnYXWwPBbn56Xc2aZgJS4IQFd/z/C4T01KC5f31jehZTc+ColHsvG6xgH9dEx9Bk9NVaPBMYBuNNOJOEOWw+Lh1cc8Jn1UOOOTDyiOy8vfzCVIeMRVncY1mKFtHy4DmIXg+1dYgYLaEYd3WQxtq1AXuPk9cDfZw3hXbBkp6lH7HHAgMBAAGjggIPMIICCzAkBgNVHREEHTAboBkGBWBMAQMDoBAEDjYxMDk5MDA4MDAwMTQxMAkGA1UdEwQCMAAwDgYDVR0PAQH/BAQDAgXgMB8GA1UdIwQYMBaAFI45QQBc8rgF2qhtmLkBRm1uY98CMGsGA1UdHwRkMGIwYKBeoFyGWmh0dHA6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2xjci9hY3NhdHNlZmF6c3AvYWNzYXRzZWZhenNwY3JsLmNybDB7BgNVHSAEdDByMHAGCSsGAQQBgewtAzBjMGEGCCsGAQUFBwIBFlVodHRwOi8vYWNzYXQuaW1wcmVuc2FvZmljaWFsLmNvbS5ici9yZXBvc2l0b3Jpby9kcGMvYWNzYXRzZWZhenNwL2RwY19hY3NhdHNlZmF6c3AucGRmMBMGA1UdJQQMMAoGCCsGAQUFBwMCMIGnBggrBgEFBQcBAQSBmjCBlzBfBggrBgEFBQcwAoZTaHR0cHM6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9hY3NhdC10ZXN0ZS5wN2MwNAYIKwYBBQUHMAGGKGh0dHA6Ly9vY3NwLXBpbG90LmltcHJlbnNhb2ZpY2lhbC5jb20uYnIwDQYJKoZIhvcNAQELBQADggIBAMPeBgVj5JdK7Zy0fzLVUXuJB5HLWXmziimAn7QOEzg/1Mjqi0+SV82g2mf7gbKNvEV9w5gKrTGw6rkTTYf5HpqPtb3KNxsCeKpAfkdupT8WkRM9FANfW0kPH2adHdcNOdEfEiSmOIjFVnTDfoIcb83LCGxqtaNGOlEzvkTSGpJjYOgP8GXXBdE/eTVbzflwqhBpAXzyYWN2bCZDqlFNAhib1vIe/cz8i6OHYrXk602qw4vnAcOpB0rlHtZCXIUiCZCanBjdn5PmSZVh88bzpJd3ltMd116YFAyShSJXCi8SqOLRVzQXkXvbL0iUqg6TO2gMCqRfin7prc/mCvTQCuuDq4EGljXW1FAy8rS732r4BKzJ7xWo5BGZKZp4jANo62cECSJhApwzQBnfiDWil353rtxGUweTP92dJGcGraiLHP7wuil+ucQSlZOpEmrmGMIZYWqdlh6ubBIAIMz+7Q5fxF5Wkr/hRAUiDpliiQZaBaXsKxVk4uxFKn7/86BB4GTqTQMW4XXzE6hG4PhwriPiG9cPYDt68hR2LK1vHZXzBc6P3QxGlh/rdiJMpzt6RY5luEciP1+LI8YCZVIvqY0YZwoCG3vVkDYwpNpHnlZVct2ugYBCd9cDgXRUD3kO0GU2P+xnaiAMfsLSo3JhfXzi5fU48KjmZRi6xGot+08s</X509Certificate></X509Data></KeyInfo></Signature></CFe>";
        }

        /// <summary>
        /// Fixed sample that wraps a sale and its cancellation under one root element. It has to
        /// stay deserializable as Sat_Root_Cancelamento for the cancellation test.
        /// </summary>
        private string Xml_Cancelamento()
        {
            return @"<?xml version=""1.0"" encoding=""utf-8""?><infSat><CFe><infCFe Id=""CFe35190645170289000125599000112150000266992727"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010000""><ide><cUF>35</cUF><cNF>699272</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000026</nCFe><dEmi>20190628</dEmi><hEmi>140255</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>cTac8lvRDvB8RNd83SSDBMYtPBJbsGVXEc9XKaM77azgHRTym0zOPxgqpNV/UCsRvdnKgnKvwRVXuMysc6r5pj6xA876TmhEWu9argZaj5gf1Alj9Z2JQHYpRS2jenvGtaygXCi3bPNdFAeudj3B5iZruuwSBOtbH8fwlPyudhZ3K2XBKtVwppq+ndAiZSeCyZ/WfOhnYBG14RRlIPd0VLSvs2gFh4oHKQzSt42wMEp+FRuFsIi4PdLmUqv0CqV61KsDi1rF/KcEDNPSRFA0W2yczDdYzjcbrLyP/2fKEShiLcW0yjx6cp27jIjccazZX38b7r9PkssIyE9fYSh6hw==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit><dest /><det nItem=""1""><prod><cProd>00000000000001</cProd><xProd>GASOLINA C COMUM</xProd><NCM>27101259</NCM><CFOP>5656</CFOP><uCom>LT</uCom><qCom>3.3400</qCom><vUnCom>4.490</vUnCom><vProd>15.00</vProd><indRegra>A</indRegra><vItem>15.00</vItem></prod><imposto><vItem12741>6.23</vItem12741><ICMS><ICMS40><Orig>0</Orig><CST>60</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>15.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>15.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>15.02</vMP></MP><vTroco>0.02</vTroco></pgto><infAdic /></infCFe></CFe><CFeCanc><infCFe versao=""0.08"" Id=""CFe35190645170289000125599000112150000279868272"" chCanc=""CFe35190645170289000125599000112150000266992727""><dEmi>20190628</dEmi><hEmi>140255</hEmi><ide><cUF>35</cUF><cNF>986827</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000027</nCFe><dEmi>20190628</dEmi><hEmi>140509</hEmi><cDV>2</cDV><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>B3YzBHAX81kqKKsPkVUJa7WKbjrJ0/JFKoUZbK9JbgbPsZU9pNpMkb5k2ECqunttpX7Lm1cwoHWpwYtVs7kBuoKfI0kecrcplcH2XVWPwD6i1+QiUnlGM6LOixXc5I/SXaC9FIW4yck1whWR7wB9ySNVdcRNjdtDlrYPClRiFADbTHdmWzk9PeRmRPpmDMSnYKpbXMdTc5nm1TaAmZnGhb0N34ErV/ZSLj9xVZTDXnm13IOBSxRWHX20PS+ldZh8J/rwsk7DBpo/s6+DbUxmN3uBJPJb7GPGZLy7JDp8zVlLmaGuR2miJFz6ZQ5ZQSfdIGk8cUQRjI6rwILzfMndEA==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE></emit><dest /><total><vCFe>15.00</vCFe></total><infAdic><obsFisco><xTexto>xTexto1</xTexto></obsFisco></infAdic></infCFe></CFeCanc></infSat>";
        }

        #endregion

        #endregion
    }
}
