/*
 * Drives one digital-wallet charge from choosing the operator to printing the final receipt. The
 * constructor first checks the database. It then builds TransacaoGerada from the amount, operator
 * and bank, and goes straight to _Confirma when View_Construtor finds the operator preset.
 * Otherwise the Confirma command, gated by CanValidate, starts it. _Confirma creates the charge
 * through Base.Criar, prints the QR receipt and starts _timerAuth, which calls DoWorkAuth every
 * two seconds to poll the status. Polling ends when ShowMessageUser stops the timer and either
 * closes the view through Messenger or asks whether to print the client copy.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.CommonsBase.Commons.Extensions;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Model;
using System.Threading;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;

namespace FenteDex.Services.View.Dw
{
	public class vm_Transacoes_Wallet : _vm_baseWallet
	{
		private RelayCommand<object> commandPrintQrCode;
		private RelayCommand<object> commandSimulaPagamento;
		private RelayCommand<object> commandCancelarTransacao;
		private RelayCommand<object> commandConfirma;

		/// <summary>
		/// DoWorkAuth takes this with Monitor.TryEnter, so a tick that fires while the previous one
		/// is still running returns at once instead of queuing behind it.
		/// </summary>
		private readonly object _lockerAuth = new object();
		/// <summary>
		/// _Confirma assigns this, and so does _CancelarTransacao while a cancellation is still
		/// pending; CloseTask disposes and clears only the timer currently stored here.
		/// </summary>
		private System.Threading.Timer _timerAuth;
		/// <summary>
		/// Each command is created on first read and cached in its field, so the view keeps binding
		/// the same instance.
		/// </summary>
		public ICommand PrintQrCode
		{
			get
			{
				return commandPrintQrCode ??
					(commandPrintQrCode = new RelayCommand<object>(param =>
					{
						_PrintQrCode();
					}));
			}
		}
		public ICommand CancelarTransacao
		{
			get
			{
				return commandCancelarTransacao ??
					(commandCancelarTransacao = new RelayCommand<object>(param =>
					{
						_CancelarTransacao();
					}));
			}
		}
		/// <summary>
		/// SimulaPagamento and Confirma are enabled only while CanValidate is true, and each
		/// evaluation also copies the selected operator and bank into TransacaoGerada.
		/// </summary>
		public ICommand SimulaPagamento
		{
			get
			{
				return commandSimulaPagamento ??
					(commandSimulaPagamento = new RelayCommand<object>(param =>
					{
						_SimulaPagamento();
					},
					param => this.CanValidate));
			}
		}
		public ICommand Confirma
		{
			get
			{
				return commandConfirma ??
					(commandConfirma = new RelayCommand<object>(param =>
					{
						_Confirma();
					},
					param => this.CanValidate));
			}
		}
		/// <summary>
		/// EscolhaSim and EscolhaNao answer the yes/no box that ShowMessageUser opens after a final
		/// status; both print the establishment copy and close, and only Sim also prints the client
		/// copy.
		/// </summary>
		public ICommand EscolhaSim
		{
			get
			{
				return commandEscolhaSim ??
					(commandEscolhaSim = new RelayCommand<object>(param =>
					{
						this.EscolhaFinaliza(true);
					}));
			}
		}
		public ICommand EscolhaNao
		{
			get
			{
				return commandEscolhaNao ??
					(commandEscolhaNao = new RelayCommand<object>(param =>
					{
						this.EscolhaFinaliza(false);
					}));
			}
		}
		/// <summary>
		/// When true, the next DoWorkAuth tick stops querying the status and records the
		/// transaction in the refund list instead.
		/// </summary>
		public bool IsFinalizarOperacao { get; set; }

		public Proxy_Transacoes TransacaoGerada { get; set; }
		public BaseWallet Base { get; set; }

		/// <summary>
		/// idOperadora and idBanco are cast straight to enum_DW_Operadoras and enum_DW_Bancos with
		/// no range check.
		/// </summary>
		public vm_Transacoes_Wallet(decimal value, int idOperadora = 0, int idBanco = 0)
		{
			uc_Push = Visibility.Collapsed;
			uc_QrCode = Visibility.Collapsed;
			uc_MsgBox_YesOrNo = Visibility.Collapsed; OnPropertyChanged("uc_MsgBox_YesOrNo");
			uc_MsgBox_Ok = Visibility.Collapsed; OnPropertyChanged("uc_MsgBox_Ok");
			strError = string.Empty;

			// After a failed connection only strError is set and Base and TransacaoGerada stay
			// null; _CancelarTransacao reports a null TransacaoGerada with its own message.
			if (!Software.TestConnection())
			{
				strError = "Não há conexão com Banco de Dados." + "\n" + " Favor configurar e tentar novamente!";
				return;
			}

			Base = Software.GetBaseWallet();
			TransacaoGerada = new Proxy_Transacoes();

			uc_QrCode_Confirm = Visibility.Visible; OnPropertyChanged("uc_QrCode_Confirm");

			TransacaoGerada.eOperadora = (enum_DW_Operadoras)idOperadora;
			TransacaoGerada.eBanco = (enum_DW_Bancos)idBanco;
			TransacaoGerada.ValorLiquido = value;
			ImgIntegradora = enum_DW_Integradora.DigitSi.GetImage().ToBitmap();
			IsFinalizarOperacao = false;
			uc_Select = Visibility.Visible; OnPropertyChanged("uc_Select");
			// The simulate-payment panel is shown only when the configuration is in homologation
			// mode.
			uc_QrCode_SimulaPagamento = BaseController.SettingFileStatic.Config_DigitalWallet_IsHomologacao ? Visibility.Visible : Visibility.Collapsed;
			OnPropertyChanged("uc_QrCode_SimulaPagamento");

			Base.RefreshOperadora(TransacaoGerada);
			View_GetData_Wallet(Base, TransacaoGerada, TransacaoGerada.eOperadora, TransacaoGerada.eBanco);
			// A preset operator (plus a bank for DebitMastercard) makes View_Construtor return
			// true, so the charge is created without waiting for the user to choose.
			if (View_Construtor())
			{
				this._Confirma();
			}
		}
		/// <summary>
		/// Returns true only when IsValidFields passes and View_IsValidate accepts the operator. A
		/// failure while parsing the selections resets operator and bank to nenhum and brings the
		/// selection panel back. An InvalidOperationException only shows its message in strError.
		/// </summary>
		private bool CanValidate
		{
			get
			{
				try
				{
					if (this.IsValidFields)
					{
						if (OperatorSelected != null)
						{
							// The list item value is parsed via ToString and int.Parse, so a
							// non-numeric value throws FormatException and ends in the generic
							// catch.
							TransacaoGerada.eOperadora = (enum_DW_Operadoras)int.Parse(OperatorSelected.Value.ToString());
							if (BankSelected != null)
								TransacaoGerada.eBanco = (enum_DW_Bancos)int.Parse(BankSelected.Value.ToString());
						}
						return View_IsValidate();
					}
				}
				catch (InvalidOperationException e)
				{
					strError = e.Message;
					return false;
				}
				catch (Exception)
				{
					TransacaoGerada.eOperadora = enum_DW_Operadoras.nenhum;
					TransacaoGerada.eBanco = enum_DW_Bancos.nenhum;
					uc_Select = Visibility.Visible; OnPropertyChanged("uc_Select");
					uc_Push = Visibility.Collapsed; OnPropertyChanged("uc_Push");
					uc_QrCode = Visibility.Collapsed; OnPropertyChanged("uc_QrCode");
				}
				return false;
			}
		}

		/// <summary>
		/// Checks the operator already stored on TransacaoGerada, which CanValidate writes only
		/// after this check passes, so the DebitMastercard bank rule applies from the evaluation
		/// after that operator was stored.
		/// </summary>
		private bool IsValidFields
		{
			get
			{
				if (OperatorSelected == null) return false;
				if (TransacaoGerada.eOperadora == enum_DW_Operadoras.DebitMastercard && BankSelected == null) return false;
				return true;
			}
		}
		/// <summary>
		/// Stops polling and asks Base to cancel. A Cancelado result prints a receipt with an empty
		/// label, saves the transaction and ends with a message. Any other status restarts polling
		/// so DoWorkAuth picks up the final state.
		/// </summary>
		private void _CancelarTransacao()
		{
			try
			{
				if (TransacaoGerada == null)
				{
					ShowMessageUser("Cancelado, ainda não tinha gerado ordem de cobrança!", enum_DW_ProcessoLog.error);
				}
				else if (TransacaoGerada.eOperadora == enum_DW_Operadoras.nenhum)
				{
					ShowMessageUser("Cancelado, sem operadora selecionada!", enum_DW_ProcessoLog.error);
				}
				else
				{
					// The timer is stopped first so no tick runs against the transaction object
					// that Base.Cancelar replaces.
					this.CloseTask();
					if (Base != null)
					{
						TransacaoGerada = Base.Cancelar(TransacaoGerada);
						if (TransacaoGerada.eStatus == enum_DW_Status.Cancelado)
						{
							Software.ComprovantePagamento_Wallet(TransacaoGerada, "");
							Utility_Events.SaveFileTransaction(TransacaoGerada);
							ShowMessageUser("Cancelado pelo usuario!", enum_DW_ProcessoLog.error);
						}
						else
						{
							_timerAuth = new Timer(DoWorkAuth, null, TimeSpan.FromMinutes(00), TimeSpan.FromSeconds(2));
						}
					}
					else
					{
						// Without Base there is nothing to cancel remotely, so the view simply
						// closes.
						Messenger.Default.Send(new HandlingClose(), this);
					}
				}
			}
			catch (DwException ex)
			{
				Utility_Events.SavePathLogs(ex.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.WARNING, "_CancelarTransacao");
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.WARNING, "_CancelarTransacao");
			}
		}
		private void _PrintQrCode()
		{
			try
			{
				// Reprints the QR receipt with the last argument false, whereas _Confirma passes
				// true when it first prints it.
				Software.ComprovanteQrCode_Wallet(TransacaoGerada, this.Base.Proxy_Parametros, false);
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.WARNING, "_PrintQrCode");
			}
		}
		/// <summary>
		/// Exceptions other than DwException and InvalidOperationException reset the operator to
		/// nenhum and return to the selection panel; a DwException shows its Caption in strError
		/// and is logged.
		/// </summary>
		private void _Confirma()
		{
			try
			{
				if (View_Confirma())
				{
					Software.ComprovanteQrCode_Wallet(TransacaoGerada, this.Base.Proxy_Parametros, true);
					strOperacao = this.Base.GenerateStrLog(strOperacao, TransacaoGerada, enum_DW_ProcessoLog.loop);
					// A due time of zero runs the first status check immediately, then every two
					// seconds.
					_timerAuth = new Timer(DoWorkAuth, null, TimeSpan.FromMinutes(00), TimeSpan.FromSeconds(2));
				}
			}
			catch (DwException ex)
			{
				strError = ex.Caption;
				Utility_Events.SavePathLogs(ex.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.WARNING, "_Confirma");
			}
			catch (InvalidOperationException e)
			{
				strError = e.Message;
			}
			catch (Exception)
			{
				TransacaoGerada.eOperadora = enum_DW_Operadoras.nenhum;
				uc_Select = Visibility.Visible; OnPropertyChanged("uc_Select");
				uc_Push = Visibility.Collapsed; OnPropertyChanged("uc_Push");
				uc_QrCode = Visibility.Collapsed; OnPropertyChanged("uc_QrCode");
			}
		}
		private void _SimulaPagamento()
		{
		}

		/// <summary>
		/// Calling this with no timer does nothing; ShowMessageUser calls it so that no more ticks
		/// follow a final message.
		/// </summary>
		private void CloseTask()
		{
			if (this._timerAuth != null)
			{
				this._timerAuth.Dispose();
				this._timerAuth = null;
			}
		}
		private void EscolhaFinaliza(bool IsPrintCliente)
		{
			Software.ComprovantePagamento_Wallet(TransacaoGerada, "Via Estabelecimento");
			if (IsPrintCliente)
				Software.ComprovantePagamento_Wallet(TransacaoGerada, "Via Cliente");

			Thread.Sleep(TimeSpan.FromSeconds(1));
			Messenger.Default.Send(new HandlingClose(), this);
		}
		/// <summary>
		/// Returns true only when a charge was created with status Processada. When the operator
		/// still needs push data, it just shows the push panel and returns false, so _Confirma
		/// starts no polling and the user confirms again after filling it in.
		/// </summary>
		private bool View_Confirma()
		{
			uc_Select = Visibility.Collapsed; OnPropertyChanged("uc_Select");
			if (this.GetIsValidatePush(TransacaoGerada.eOperadora))
			{
				uc_Push = Visibility.Visible; OnPropertyChanged("uc_Push");
			}
			else
			{
				uc_MsgBox_YesOrNo = Visibility.Collapsed; OnPropertyChanged("uc_MsgBox_YesOrNo");
				uc_Push = Visibility.Collapsed; OnPropertyChanged("uc_Push");
				uc_QrCode = Visibility.Visible; OnPropertyChanged("uc_QrCode");
				IsWaitStatus = true; OnPropertyChanged("IsWaitStatus");

				ImgOperadora = TransacaoGerada.eOperadora.GetImage().ToBitmap(); OnPropertyChanged("ImgOperadora");
				if (BankSelected != null)
				{
					ImgBanco = TransacaoGerada.eBanco.GetImage().ToBitmap(); OnPropertyChanged("ImgBanco");
				}

				// lstTecPay holds the TechPay entries matching both operator and bank; a
				// certificate is generated only when a bank is selected and one of those entries
				// asks for it.
				var lstTecPay = Base.Proxy_Parametros?.TechPay?.Where(a => a.eOperadora == TransacaoGerada.eOperadora && a.eBanco == this.TransacaoGerada.eBanco)?.ToList();
				if (BankSelected != null)
				{
					if (lstTecPay != null && lstTecPay.Any(a => a.IsGenerateCertificate))
					{
						Base.Operadora.Banco.GenerateCertificate();
						this.GenerateCertificateFinish(TransacaoGerada, Base.Proxy_Parametros);
					}
				}

				Proxy_Push proxyPush = null;
				// Only PagamTech sends customer data. Push_Nome is split on spaces, with the first
				// word as Nome and the rest rejoined as SobreNome; for example, "first second
				// third" gives Nome "first" and SobreNome "second third".
				if (new enum_DW_Operadoras[] { enum_DW_Operadoras.PagamTech }.Contains(TransacaoGerada.eOperadora))
				{
					string push_Nome = string.Empty;
					string push_SobreNome = string.Empty;
					foreach (var s in Push_Nome?.Split(' '))
					{
						if (string.IsNullOrEmpty(push_Nome)) push_Nome = s;
						else push_SobreNome = (string.IsNullOrEmpty(push_SobreNome) ? string.Empty : push_SobreNome + " ") + s;
					}
					proxyPush = new Proxy_Push()
					{
						Documento = Push_Documento,
						EmailAddress = Push_EmailAddress,
						Nome = push_Nome,
						SobreNome = push_SobreNome,
						Telefone = Push_Telefone,
					};
				}

				// Base.Criar returns the transaction that replaces TransacaoGerada; any status
				// other than Processada falls through to false.
				TransacaoGerada = Base.Criar(TransacaoGerada, proxyPush);
				if (TransacaoGerada.eStatus == enum_DW_Status.Processada)
				{
					_IsInitilized = TransacaoGerada != null;

					// The QR payload is rendered as an image at size 300 and also kept as text in
					// strQrCode.
					var _imgQrCode = TransacaoGerada?.QrCode.ToQrCodeImg(300);
					strQrCode = TransacaoGerada.QrCode; OnPropertyChanged("strQrCode");
					imgQrCode = _imgQrCode; OnPropertyChanged("imgQrCode");

					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Seeds the selection controls from the preset values and leaves each one enabled only
		/// when its preset is nenhum. Returns true when the presets are enough to create the
		/// charge: both selections for DebitMastercard, otherwise an operator other than nenhum. An
		/// invalid settings file sets strError and returns false.
		/// </summary>
		private bool View_Construtor()
		{
			if (BaseController.SettingFileStatic.IsValid)
			{
				OnPropertyChanged("ImgIntegradora");

				IsEnableOperator = TransacaoGerada.eOperadora == enum_DW_Operadoras.nenhum; OnPropertyChanged("IsEnableOperator");
				OperatorSelected = new Proxy_ListItem(TransacaoGerada.eOperadora.GetEnumDescription(), (int)TransacaoGerada.eOperadora); OnPropertyChanged("OperatorSelected");

				IsEnableBank = TransacaoGerada.eBanco == enum_DW_Bancos.nenhum; OnPropertyChanged("IsEnableBank");
				BankSelected = new Proxy_ListItem(TransacaoGerada.eBanco.GetEnumDescription(), (int)TransacaoGerada.eBanco); OnPropertyChanged("BankSelected");

				strValor = "R$ " + TransacaoGerada.ValorLiquido.FormatValue(2); OnPropertyChanged("strValor");
				if (TransacaoGerada.eOperadora == enum_DW_Operadoras.DebitMastercard) return OperatorSelected != null && BankSelected != null;
				else return OperatorSelected != null && TransacaoGerada.eOperadora != enum_DW_Operadoras.nenhum;
			}
			else strError = "Aplicação não configurada!\nFavor configurar e tentar novamente!"; return false;
		}
		private bool View_IsValidate()
		{
			// Same push check that View_Confirma uses, but with the second argument true.
			return this.GetIsValidatePush(TransacaoGerada.eOperadora, true);
		}

		/// <summary>
		/// Runs on a timer thread and reports outcomes through exceptions. InvalidCastException
		/// marks a final status and leads to a fim message. WebException sends an empty string
		/// through Messenger. InvalidOperationException is ignored, so polling continues.
		/// DwException and any other exception end with a message that stops the timer.
		/// </summary>
		private void DoWorkAuth(object stateObj)
		{
			// The finally below is reached only after the lock was taken here, so Monitor.Exit
			// never runs for a tick that skipped.
			if (!Monitor.TryEnter(_lockerAuth))
				return;
			try
			{
				if (!IsFinalizarOperacao)
				{
					View_VerificaStatus(this.Base, this.TransacaoGerada, false);
				}
				else
				{
					// After the refund entry is saved, the exception thrown below lands in the
					// generic catch, which shows it as a warning and stops polling.
					TransacaoGerada.eStatus = enum_DW_Status.EmConfirmacao;
					FileDevolucoes.ListaNsuEstorno.Add(new Proxy_ItemDevolucao
					{
						IdNsu = TransacaoGerada.NSU,
						IdTransacao = TransacaoGerada.IDTransacao,
						Data = TransacaoGerada.DataHora,
						Valor = TransacaoGerada.ValorLiquido,
						eIntegradora = TransacaoGerada.eIntegradora,
						eOperadora = TransacaoGerada.eOperadora,
						eBanco = TransacaoGerada.eBanco,
					});
					FileDevolucoes.Save();
					FileDevolucoes = null;
					throw new Exception("Operação cancelada pelo Usuario!");
				}
			}
			catch (DwException ex)
			{
				Utility_Events.SavePathLogs(ex.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.WARNING, "DoWorkAuth");
				this.ShowMessageUser(ex.Message, enum_DW_ProcessoLog.error);
			}
			catch (System.Net.WebException)
			{
				Messenger.Default.Send(string.Empty, this);
			}
			catch (InvalidOperationException)
			{
			}
			catch (InvalidCastException e)
			{
				// Confirmed or cancelled transactions are written to the transaction file before
				// the closing message.
				if (new enum_DW_Status[] { enum_DW_Status.Confirmada, enum_DW_Status.Cancelado }.Contains(TransacaoGerada.eStatus))
					Utility_Events.SaveFileTransaction(TransacaoGerada);

				if (TransacaoGerada == null)
				{
					ShowMessageUser(e.Message, enum_DW_ProcessoLog.error);
				}
				else
				{
					// When the client-copy question is turned off, both copies print here; when it
					// is on, ShowMessageUser asks instead.
					if (TransacaoGerada.eStatus == enum_DW_Status.Confirmada && !BaseController.SettingFileStatic.Config_DigitalWallet_IsPrintQuestionReceiptClient)
					{
						Software.ComprovantePagamento_Wallet(TransacaoGerada, "Via Estabelecimento");
						Software.ComprovantePagamento_Wallet(TransacaoGerada, "Via Cliente");
					}

					ShowMessageUser(e.Message, enum_DW_ProcessoLog.fim);
				}
			}
			catch (Exception e)
			{
				ShowMessageUser(e.Message, enum_DW_ProcessoLog.warning);
			}
			finally
			{
				Monitor.Exit(_lockerAuth);
			}
		}

		/// <summary>
		/// Hides the QR panels, appends to the operation log when Base exists, writes the message
		/// to the log and stops polling. Only a fim message with the client-copy question turned on
		/// keeps the view open, showing the yes/no box. Every other case waits one second and sends
		/// HandlingClose.
		/// </summary>
		public void ShowMessageUser(string sMessage, enum_DW_ProcessoLog eProcessLog)
		{
			uc_QrCode = Visibility.Collapsed; OnPropertyChanged("uc_QrCode");
			uc_QrCode_Confirm = Visibility.Collapsed; OnPropertyChanged("uc_QrCode_Confirm");
			uc_QrCode_SimulaPagamento = Visibility.Collapsed; OnPropertyChanged("uc_QrCode_SimulaPagamento");
			IsWaitStatus = false; OnPropertyChanged("IsWaitStatus");

			if (Base != null) strOperacao = Base.GenerateStrLog(strOperacao, TransacaoGerada, eProcessLog);
			WriteLog(TransacaoGerada, $"Message Box: {sMessage}");
			CloseTask();

			if (eProcessLog == enum_DW_ProcessoLog.fim && BaseController.SettingFileStatic.Config_DigitalWallet_IsPrintQuestionReceiptClient)
			{
				labelEntrada = "Imprimir via Cliente?"; OnPropertyChanged("labelEntrada");
				uc_MsgBox_YesOrNo = Visibility.Visible; OnPropertyChanged("uc_MsgBox_YesOrNo");
			}
			else
			{
				Thread.Sleep(TimeSpan.FromSeconds(1));
				Messenger.Default.Send(new HandlingClose(), this);
			}
		}
	}
}
