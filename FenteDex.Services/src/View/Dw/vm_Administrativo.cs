/*
 * Drives an administrative screen that either cancels a wallet transaction or reprints its
 * receipt. The constructor checks the database connection, sets the initial panels and can
 * preselect the function. Procurar looks up the transaction, online through WalletBase or from
 * saved JSON log files, fills the display fields and switches to the confirmation panel. Confirma
 * then either cancels and polls the status every two seconds on a timer, or reprints and closes.
 * Errors go out as ErrorHandlingMessage and closing as HandlingClose, both through the default
 * Messenger with this view model as token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.CommonsBase.Commons.Extensions;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Services.View.Dw {
  public class vm_Administrativo : _vm_baseWallet {
    public ICommand Procurar {
      // The search runs only while CanValidate returns true, so every check in that property also
      // gates the search.
      get { return commandProcurar ?? (commandProcurar = new RelayCommand<object>(param => { _Procurar(); }, param => CanValidate)); }
    }
    public ICommand Cancelar {
      get { return commandCancelar ?? (commandCancelar = new RelayCommand<object>(param => { _Cancelar(); })); }
    }
    public ICommand Voltar {
      get { return commandVoltar ?? (commandVoltar = new RelayCommand<object>(param => { _Voltar(); })); }
    }
    public ICommand Confirma {
      get { return commandConfirma ?? (commandConfirma = new RelayCommand<object>(param => { _Confirma(); })); }
    }
    public string SenhaDigitada { get; set; }
    public Proxy_ListItem UsuarioSelected { get; set; }
    public Proxy_Transacoes TransacaoSelecionada { get; set; }
    public BaseWallet WalletBase { get; set; }

    /// <summary>
    /// Without a database connection only strError is set and the constructor returns early,
    /// leaving WalletBase and TransacaoSelecionada null. idBanco and idOperadora are cast to their
    /// enums with no range check.
    /// </summary>
    public vm_Administrativo (string idTransacao, int idOperadora, int idBanco, enum_DW_FuncoesAdm? idFuncao) {
      strError = string.Empty;
      if (!Software.TestConnection()) {
        strError = "Não há conexão com Banco de Dados.\n Favor configurar e tentar novamente!";
        return;
      }
      
      this.WalletBase = Software.GetBaseWallet();
      this.TransacaoSelecionada = new Proxy_Transacoes();

      this.uc_Adm_Confirm = Visibility.Visible;
      this.OnPropertyChanged("uc_Adm_Confirm");

      IdTransacaoInformado = idTransacao;
      TransacaoSelecionada.eBanco = (enum_DW_Bancos)idBanco;
      TransacaoSelecionada.eOperadora  = (enum_DW_Operadoras)idOperadora;

      this.TitleWindow = "Administrativo, escolha a opção...";
      this.OnPropertyChanged(TitleWindow);

      this.uc_Search = Visibility.Visible;
      this.OnPropertyChanged("uc_Search");

      this.uc_Confirmacao = Visibility.Hidden;
      this.OnPropertyChanged("uc_Confirmacao");

      this.IsDadosSegurancaCancelamento = Visibility.Hidden;
      this.OnPropertyChanged("IsDadosSegurancaCancelamento");

      if (idFuncao.HasValue) {
        // Items are matched by comparing their Value text with the enum's integer text, so an
        // idFuncao whose value is 1 selects the item whose Value is 1. With no match
        // FunctionAdmSelected is null and CanValidate stays false.
        this.FunctionAdmSelected = this.ListFunctionAdm.FirstOrDefault(a => a.Value?.ToString() == ((int)idFuncao).ToString());
      }

      Software = null;
    }

    private bool CanValidate {
      get {
        if (this.FunctionAdmSelected == null) {
          return false;
        }

        if (string.IsNullOrEmpty(this.IdTransacaoInformado)) {
          return false;
        }

        // Function value 1 is the cancellation path, as in _Confirma. A user and password are
        // demanded only for a cancellation when security data exists. Each evaluation that reaches
        // the login check calls TestLogin again.
        if (this.FunctionAdmSelected.Value.ToString() == 1.ToString()
            && Software.IsPossueDadosSeguranca) {
          if (this.UsuarioSelected == null) {
            return false;
          }

          if (string.IsNullOrEmpty(this.SenhaDigitada)) {
            return false;
          }

          if (!Software.TestLogin(this.SenhaDigitada, this.UsuarioSelected)) {
            return false;
          }
        }

        return true;
      }
    }
    
    /// <summary>
    /// The view that listens for HandlingClose with this token is the one that closes the window.
    /// </summary>
    private void _Cancelar () {
      Messenger.Default.Send<HandlingClose>(new HandlingClose(), this);
    }
    /// <summary>
    /// Only the panels are switched back; the found values stay until the next search clears them.
    /// </summary>
    private void _Voltar () {
      this.uc_Search = Visibility.Visible;
      this.OnPropertyChanged("uc_Search");

      this.uc_Confirmacao = Visibility.Hidden;
      this.OnPropertyChanged("uc_Confirmacao");
    }
    private void _Procurar () {
      // The result fields are cleared first so a failed lookup leaves nothing from an earlier
      // search on screen.
      this.NsuEncontrado = string.Empty;
      this.OnPropertyChanged("NsuEncontrado");
      this.OperadoraEncontrado = string.Empty;
      this.OnPropertyChanged("OperadoraEncontrado");
      this.ValorEncontrado = string.Empty;
      this.OnPropertyChanged("ValorEncontrado");
      this.DataEncontrado = string.Empty;
      this.OnPropertyChanged("DataEncontrado");
      this.StatusEncontrado = string.Empty;
      this.OnPropertyChanged("StatusEncontrado");

      SearchTransaction();
    }
    private void _Confirma () {
      try {
        // WalletBase.Cancelar returns the updated transaction. The wait indicator and status
        // polling start only when its status is Cancelada; any other status leaves the screen as
        // it is.
        if (this.FunctionAdmSelected.Value.ToString() == 1.ToString()) {
          this.TransacaoSelecionada = WalletBase.Cancelar(this.TransacaoSelecionada);
          if (TransacaoSelecionada.eStatus == enum_DW_Status.Cancelada) {
            this.strOperacao = WalletBase.GenerateStrLog(this.strOperacao, TransacaoSelecionada, enum_DW_ProcessoLog.Cancelamento);
            
            this.IsWaitStatus = true;
            this.OnPropertyChanged("IsWaitStatus");
            
            // Due time zero makes the first check run at once, then every two seconds, until
            // ShowMessageUser disposes the timer.
            _timerAdm = new Timer(DoWorkAdm, null, TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(2));
          }
        } else {
          // A receipt failure that reaches here (database, print queue or opening the printer) is
          // shown as an error and the screen stays open, instead of reporting the reprint as done.
          try {
            Software.ComprovantePagamento_Wallet(TransacaoSelecionada, "Via de Reimpressao");
          } catch (Exception E) {
            Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
            return;
          }
          ShowMessageUser("Reimpressão realizado com Sucesso!", MessageBoxImage.Information, enum_DW_ProcessoLog.Concluido);
          _Cancelar();
        }
      } catch (DwException E) {
        // Only DwException is written to the log file; other exceptions are just reported.
        Utility_Events.SavePathLogs(E.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error_Rotina, "_Confirma");
        Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
      } catch (Exception E) {
        Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
      }
    }
    
    /// <summary>
    /// The confirmation panel is hidden and waiting is stopped. A log entry for eProcessLog is
    /// added to strOperacao and sMessage is written through WriteLog. The polling timer is
    /// disposed, the thread sleeps one second, and then the window is closed. On the reprint path
    /// the sleep runs on the caller's thread.
    /// </summary>
    public void ShowMessageUser (string sMessage, MessageBoxImage icon, enum_DW_ProcessoLog eProcessLog) {
      this.uc_Adm_Confirm = Visibility.Hidden;
      this.OnPropertyChanged("uc_Adm_Confirm");

      this.IsWaitStatus = false;
      this.OnPropertyChanged("IsWaitStatus");

      this.strOperacao = WalletBase.GenerateStrLog(this.strOperacao, TransacaoSelecionada, eProcessLog);
      this.WriteLog(TransacaoSelecionada, $"Message Box: {sMessage}");
      if (_timerAdm != null) {
        _timerAdm.Dispose();
        _timerAdm = null;
      }
      Thread.Sleep(TimeSpan.FromSeconds(1));

      _Cancelar();
    }
    private void SearchTransaction () {
      try {
        // An id starting with "E" or "e" is stored as the NSU; any other id goes to IDTransacao.
        // For example, "e123" sets NSU to "e123" with its casing kept.
        if (IdTransacaoInformado.ToUpper().StartsWith("E")) {
          this.TransacaoSelecionada.NSU = IdTransacaoInformado;
        } else {
          this.TransacaoSelecionada.IDTransacao = IdTransacaoInformado;
        }

        // The online query is used only when an operadora is configured; otherwise the saved
        // transaction logs are searched.
        if (WalletBase != null && WalletBase.Operadora != null) {
          TransacaoSelecionada = WalletBase.Consulta(TransacaoSelecionada);
        } else {
          // Each log folder is checked for the first file whose full path contains the id. A match
          // in a later folder replaces an earlier one. If nothing matches, TransacaoSelecionada
          // keeps only the id set above, so the non-null branch below still runs.
          foreach (Proxy_FilesLog fl in Utility_Folder.GetPathsLogs(base.Path_DW_Logs, true)) {
            if (Directory.Exists(fl.Dir.FullName)) {
              string arquivo = Directory.GetFiles(fl.Dir.FullName).FirstOrDefault(a => a.Contains(IdTransacaoInformado));
              if (arquivo != null) {
                FileInfo arquivoInfo = new FileInfo(arquivo);
                string json = File.ReadAllText(arquivoInfo.FullName);
                this.TransacaoSelecionada = JsonConvert.DeserializeObject<Proxy_Transacoes>(json);
              }
            }
          }
        }

        // Consulta's result may be null; then no fields are filled and the search panel stays
        // visible.
        if (TransacaoSelecionada != null) {
          View_GetData_Wallet(WalletBase, null, TransacaoSelecionada.eOperadora, TransacaoSelecionada.eBanco);
          
          // An already cancelled transaction blocks only a cancellation; a reprint goes ahead. The
          // InvalidCastException is caught below and reported to the user.
          if (TransacaoSelecionada.IsCancelado) {
            if (this.FunctionAdmSelected.Value.ToString() == 1.ToString()) {
              TransacaoSelecionada = null;
              throw new InvalidCastException("Transacao ja Cancelada!");
            }
          }
          this.NsuEncontrado = TransacaoSelecionada.NSU;
          this.OnPropertyChanged("NsuEncontrado");
          this.OperadoraEncontrado = TransacaoSelecionada.OperadoraCompleta;
          this.OnPropertyChanged("OperadoraEncontrado");
          this.ValorEncontrado = TransacaoSelecionada.ValorLiquido.FormatValue(2);
          this.OnPropertyChanged("ValorEncontrado");
          this.DataEncontrado = TransacaoSelecionada.DataHora.ToString("dd/MM/yyyy HH:mm:ss");
          this.OnPropertyChanged("DataEncontrado");
          this.StatusEncontrado = TransacaoSelecionada.IsCancelado
                                    ? "Cancelada"
                                    : "Consolidada";
          this.OnPropertyChanged("StatusEncontrado");

          this.ImgIntegradora = TransacaoSelecionada.eIntegradora.GetImage().ToBitmap();
          this.OnPropertyChanged("ImgIntegradora");
          this.ImgOperadora = TransacaoSelecionada.eOperadora.GetImage().ToBitmap();
          this.OnPropertyChanged("ImgOperadora");
          this.ImgBanco = TransacaoSelecionada.eBanco.GetImage().ToBitmap();
          this.OnPropertyChanged("ImgBanco");

          this.uc_Search = Visibility.Hidden;
          this.OnPropertyChanged("uc_Search");

          this.uc_Confirmacao = Visibility.Visible;
          this.OnPropertyChanged("uc_Confirmacao");
        }
      } catch (InvalidCastException E) {
        Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
      } catch (DwException E) {
        Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
      } catch (Exception E) {
        Messenger.Default.Send<ErrorHandlingMessage>(new ErrorHandlingMessage(E.Message), this);
      }
    }

    /// <summary>
    /// DoWorkAdm uses this lock with TryEnter, so a timer tick that arrives while an earlier check
    /// is still running is skipped.
    /// </summary>
    private readonly object _lockerAdm = new object();
    private Timer _timerAdm;

    private RelayCommand<object> commandProcurar;
    private RelayCommand<object> commandCancelar;
    private RelayCommand<object> commandConfirma;
    private RelayCommand<object> commandVoltar;

    /// <summary>
    /// View_VerificaStatus signals results through exceptions. InvalidCastException carries the
    /// final outcome. InvalidOperationException is swallowed, and WebException sends an empty
    /// string message; both keep the timer polling. DwException is logged and ends the flow through
    /// ShowMessageUser, as does any other exception.
    /// </summary>
    private void DoWorkAdm (Object stateObj) {
      //Evita reentrância
      if (!Monitor.TryEnter(_lockerAdm))
        return;

      try {
        View_VerificaStatus(WalletBase, TransacaoSelecionada, true);
      } catch (DwException E) {
        Utility_Events.SavePathLogs(E.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error_Rotina, "DoWorkAdm");
        ShowMessageUser(E.Message, MessageBoxImage.Error, enum_DW_ProcessoLog.Aguardando_Dispositivo);
      } catch (System.Net.WebException) {
        Messenger.Default.Send<string>(string.Empty, this);
      } catch (InvalidOperationException) {
      } catch (InvalidCastException E) {
        if (TransacaoSelecionada == null) {
          ShowMessageUser(E.Message, MessageBoxImage.Error, enum_DW_ProcessoLog.Aguardando_Dispositivo);
        } else {
          // A status of Erro ends the operation with an error. Any other status ends it as
          // Cancelado, with the message shown as information.
          if (TransacaoSelecionada.eStatus == enum_DW_Status.Erro) {
            ShowMessageUser(E.Message, MessageBoxImage.Error, enum_DW_ProcessoLog.Aguardando_Dispositivo);
          } else {
            if (TransacaoSelecionada.eStatus == enum_DW_Status.Cancelada) {
              // The two receipt copies and the audit record are produced only when the final
              // status is Cancelada. An exception from them falls outside this handler's try, so
              // it is not caught here.
              Software.ComprovantePagamento_Wallet(TransacaoSelecionada, $"ADM - Via Estabelecimento");
              Software.ComprovantePagamento_Wallet(TransacaoSelecionada, $"ADM - Via Cliente");
              Software.SaveAuditoria(TransacaoSelecionada, SenhaDigitada, UsuarioSelected);
            }
            ShowMessageUser(E.Message, MessageBoxImage.Information, enum_DW_ProcessoLog.Cancelado);

          }
        }
      } catch (Exception E) {
        ShowMessageUser(E.Message, MessageBoxImage.Error, enum_DW_ProcessoLog.Aguardando_Dispositivo);
      } finally {
        // The lock is released in finally only after TryEnter succeeded; a skipped tick returns
        // before the try and never reaches this.
        Monitor.Exit(_lockerAdm);
      }
    }
  }
}
