/*
 * Runs a tray-resident payment client. A one-second thread-pool timer reads IntPos request files
 * from the Sent folder, sends each one by header to a wallet or TEF dialog on a blocking STA
 * thread, and writes the reply to the Received folder. The same timer also runs a pending-refund
 * pass and a service heartbeat at slower intervals. The context menu turns one hidden panel into a
 * sale, lookup, cancellation or certificate screen. Any handler that opens a modal operation stops
 * the timer first and restarts it in a finally block, so a polling tick never starts while the
 * user is in a dialog. The controller, wallet and TEF objects are lazily created shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenteDex.DigitalWalletClient.AppClient.Properties;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.CommonsBase.Commons;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Enums;
using FenteDex.Framework.Infra.Enums.Intpos;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;
using FenteDex.Services.View;
using FenteDex.Services.View.Dw;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;

namespace FenteDex.DigitalWalletClient.App;

/// <summary>
/// A borderless form that starts hidden. Its notify icon and context menu are the user's entry
/// points, and the same instance also owns the background polling timer.
/// </summary>
public class AppWindow : Form
{
	/// <summary>
	/// Becomes false while a view is open or an app update is running. DoWork and most menu
	/// handlers check it, so neither a polling tick nor a second menu dialog starts on top of that
	/// work.
	/// </summary>
	public bool IsWorkTimers
	{
		get
		{
			if (Base_Ctrl.IsOpenView)
			{
				return false;
			}

			if (Base_Ctrl.IsUpdateAppRunning)
			{
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// Seconds between refund passes. DoWork compares it against the elapsed seconds reported for
	/// the Devolucao entry.
	/// </summary>
	protected const int CONST_TimeDevolucao = 10;

	/// <summary>
	/// Minutes between heartbeat runs, which mark the service row active, send service info and run
	/// the manual update check.
	/// </summary>
	protected const int CONST_TimeServiceInfo = 5;

	/// <summary>
	/// Width applied when the panel is shown. The designer's ClientSize is 456, which only reveals
	/// pctBox. At 771, groupBox1 at x = 457 with width 310 (ending at 767) becomes visible too.
	/// </summary>
	protected const int CONST_Widht = 771;

	/// <summary>
	/// Created by StartService and disposed and nulled by StopService. Null means polling is
	/// stopped.
	/// </summary>
	private System.Threading.Timer? _timerWork;

	/// <summary>
	/// Set only by the load thread after the first timer start. Until then Fill returns
	/// immediately, so the CheckedChanged raised during load does not populate the combos.
	/// </summary>
	public bool IsFormReady { get; set; }

	protected BaseController_Form _baseCtrl;

	/// <summary>
	/// The lazy getter creates the controller with both flags false, so IsWorkTimers is true until
	/// something sets them.
	/// </summary>
	public BaseController_Form Base_Ctrl
	{
		get
		{
			if (_baseCtrl == null)
			{
				_baseCtrl = new BaseController_Form
				{
					IsUpdateAppRunning = false,
					IsOpenView = false
				};
			}

			return _baseCtrl;
		}
		set
		{
			_baseCtrl = value;
		}
	}

	protected BaseTef _base_Tef;

	/// <summary>
	/// Built lazily from View_Tef.Software. Assigning null makes the next read build a fresh one.
	/// </summary>
	public BaseTef Base_Tef
	{
		get
		{
			if (_base_Tef == null)
			{
				_base_Tef = View_Tef.Software.GetBaseTef();
			}

			return _base_Tef;
		}
		set
		{
			_base_Tef = value;
		}
	}

	protected BaseWallet _base_Wallet;

	/// <summary>
	/// Built lazily from View_Wallet.Software. DoWorkIntPos and the wallet sale menu assign null so
	/// the next read builds a new instance.
	/// </summary>
	public BaseWallet Base_Wallet
	{
		get
		{
			if (_base_Wallet == null)
			{
				_base_Wallet = View_Wallet.Software.GetBaseWallet();
			}

			return _base_Wallet;
		}
		set
		{
			_base_Wallet = value;
		}
	}

	/// <summary>
	/// Last-run timestamps keyed by the int value of DateTimeMaintenance, read and reset through
	/// BaseController.GetDateControl and SetDateControl.
	/// </summary>
	private Dictionary<int, DateTime> _MaintenceDateControl;

	private enum DateTimeMaintenance
	{
		Devolucao,
		ServiceInfo,
		Update
	}

	/// <summary>
	/// The first access seeds Devolucao 10 seconds in the past, equal to CONST_TimeDevolucao, and
	/// ServiceInfo one minute in the future. The Update key gets no entry.
	/// </summary>
	private Dictionary<int, DateTime> MaintenceDateControl
	{
		get
		{
			if (_MaintenceDateControl == null)
			{
				_MaintenceDateControl = new Dictionary<int, DateTime>
				{
					{ (int)DateTimeMaintenance.Devolucao, DateTime.Now.AddSeconds(-CONST_TimeDevolucao) },
					{ (int)DateTimeMaintenance.ServiceInfo, DateTime.Now.AddMinutes(1) }
				};
			}

			return _MaintenceDateControl;
		}
		set
		{
			_MaintenceDateControl = value;
		}
	}

	/// <summary>
	/// Set by the menu handler that opened the panel and read by btnTransacao_Click to pick a
	/// branch. It is reset to Nenhum whenever the window is hidden or closed.
	/// </summary>
	private enum_Adm _operacao;

	private enum enum_Adm
	{
		Nenhum,
		Venda,
		Adm,
		Cancelamento
	}

	protected _vm_baseTef _view_Tef;

	protected _vm_baseTef View_Tef
	{
		get
		{
			if (_view_Tef == null)
			{
				_view_Tef = new _vm_baseTef();
			}
			return _view_Tef;
		}
		set
		{
			_view_Tef = value;
		}
	}

	protected _vm_baseWallet _view_Wallet;

	protected _vm_baseWallet View_Wallet
	{
		get
		{
			if (_view_Wallet == null)
			{
				_view_Wallet = new _vm_baseWallet();
			}
			return _view_Wallet;
		}
		set
		{
			_view_Wallet = value;
		}
	}

	/// <summary>
	/// Only DoWork takes this lock. Timer callbacks can overlap while a dialog blocks a tick, and
	/// the later ones skip rather than queue.
	/// </summary>
	private readonly object _lockerWork = new object();

	/// <summary>
	/// Clears any request left in the Sent folder before polling starts, so a request from an
	/// earlier run is not picked up. It then prepares the TEF library with default settings.
	/// </summary>
	public AppWindow()
	{
		InitializeComponent();

		IntPos intpos = new IntPos(AppDomain.CurrentDomain.BaseDirectory);
		intpos.DeleteAll(enum_intpos_path.Sent);

		try
		{
			// Exceptions are only written to the console so the window is still constructed.
			GeraDLL();
		}
		catch (Exception ex)
		{
			Console.Write(ex);
		}
	}

	#region AppWindow

	/// <summary>
	/// When the Schannel Messaging key can be created, sets MessageLimitClient to 65536 as a DWORD
	/// if it holds another value. It then finishes startup on a separate thread so Load returns at
	/// once.
	/// </summary>
	private void AppWindow_Load(object sender, EventArgs e)
	{
		if (Regedit.CreateKeys(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\Schannel", "Messaging"))
		{
			if (Regedit.GetValue(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\Schannel\Messaging", "MessageLimitClient") != "65536")
			{
				Regedit.SetValue(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\Schannel\Messaging", "MessageLimitClient", "65536", Microsoft.Win32.RegistryValueKind.DWord);
			}
		}

		#region Àrea do ThreadStop - Load

		// Waits one second, then does the UI work through Invoke because this is not the UI
		// thread. It hides the window, starts the timer and only then marks the form ready.
		Thread th = new Thread(() =>
		{
			Thread.Sleep(TimeSpan.FromMilliseconds(1000));

			// Writing Base_Ctrl forces the lazy getter to create the controller before the timer
			// starts.
			Console.Write(Base_Ctrl);

			Invoke(() => rdButtonWallet.Checked = true);
			Invoke(() => Hide());

			_operacao = enum_Adm.Nenhum;

			Service_StartOnStop(enum_StartOnStop.Start, true);

			IsFormReady = true;
		});

		th.Start();

		#endregion Àrea do ThreadStop - Load
	}

	/// <summary>
	/// A user close is cancelled so the form stays alive behind the tray icon. Other close reasons,
	/// such as Application.Exit, go ahead.
	/// </summary>
	private void AppWindow_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (e.CloseReason == CloseReason.UserClosing)
		{
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Minimising is treated like closing the panel: hide it and drop the current operation mode.
	/// </summary>
	private void AppWindow_SizeChanged(object sender, EventArgs e)
	{
		if (WindowState == FormWindowState.Minimized)
		{
			Hide();
			_operacao = enum_Adm.Nenhum;
		}
	}

	private void AppWindow_FormClosed(object sender, FormClosedEventArgs e)
	{
		Hide();

		_operacao = enum_Adm.Nenhum;
	}

	/// <summary>
	/// The sale menus disable both radio buttons to lock the mode. Hiding the window enables them
	/// again.
	/// </summary>
	private void AppWindow_VisibleChanged(object sender, EventArgs e)
	{
		if (!Visible)
		{
			rdButtonWallet.Enabled = true;
			rdButtonTef.Enabled = true;
		}
	}

	#endregion AppWindow

	/// <summary>
	/// In wallet mode, each operator change clears the bank list. The bank combo is enabled only
	/// for operator value 1, and then Fill loads banks for that operator. Any other operator
	/// enables the transaction button straight away. TEF mode always enables it.
	/// </summary>
	private void cboOperadora_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (rdButtonWallet.Checked)
		{
			cboBancos.SelectedIndex = -1;
			cboBancos.Items.Clear();

			cboBancos.Enabled = false;

			if (cboOperadora.SelectedIndex >= 0)
			{
				// A null selection maps to -1, so the bank combo stays disabled.
				int i_operadora = int.Parse((cboOperadora.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());

				cboBancos.Enabled = i_operadora == 1;

				if (cboBancos.Enabled == true)
				{
					Fill();
				}
				else
				{
					btnTransacao.Enabled = true;
				}
			}
		}
		else
		{
			btnTransacao.Enabled = true;
		}
	}

	private void cboBancos_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The certificate button follows the same rule as the transaction button: both combos must
		// have a selection.
		btnTransacao.Enabled = cboOperadora.SelectedIndex >= 0 && cboBancos.SelectedIndex >= 0;

		btnGerarCertificado.Enabled = btnTransacao.Enabled;
	}

	/// <summary>
	/// Stops polling, then runs the operation chosen by _operacao for wallet mode, or a TEF test
	/// sale for TEF mode. Every early return still passes through finally, which restarts the
	/// timer.
	/// </summary>
	private void btnTransacao_Click(object sender, EventArgs e)
	{
		try
		{
			Service_StartOnStop(enum_StartOnStop.Stop);

			if (rdButtonWallet.Checked)
			{
				if (_operacao == enum_Adm.Venda)
				{
					enum_DW_Operadoras eOperadora = (enum_DW_Operadoras)int.Parse((cboOperadora.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());
					enum_DW_Bancos eBancos = (enum_DW_Bancos)int.Parse((cboBancos.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboBancos.SelectedItem).Value.ToString());

					// An empty or non-numeric value returns without a message. Only the timer
					// restart in finally runs.
					if (string.IsNullOrEmpty(txtParametro.Text))
					{
						return;
					}

					if (txtParametro.Text.IsNumeric() == false)
					{
						return;
					}

					// The dialog is shown only when its constructor left strError empty. Otherwise
					// the error is dropped.
					w_TransacoesWallet transacoesWallet = new w_TransacoesWallet(Base_Ctrl, txtParametro.Text.ToDecimal(), (int)eOperadora, (int)eBancos);
					if (string.IsNullOrEmpty(transacoesWallet._Transacao.strError))
					{
						transacoesWallet.ShowDialog();
					}
				}
				else if (_operacao == enum_Adm.Adm)
				{
					enum_DW_Operadoras eOperadora = (enum_DW_Operadoras)int.Parse((cboOperadora.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());
					enum_DW_Bancos eBancos = (enum_DW_Bancos)int.Parse((cboBancos.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboBancos.SelectedItem).Value.ToString());

					if (string.IsNullOrEmpty(txtParametro.Text))
					{
						return;
					}

					w_Administrativo w_adm = new w_Administrativo(Base_Ctrl, null, txtParametro.Text, (int)eOperadora, (int)eBancos);
					if (string.IsNullOrEmpty(w_adm._Administrativo.strError))
					{
						w_adm.ShowDialog();
					}
				}
				else
				{
					w_Administrativo w_adm = new w_Administrativo(Base_Ctrl, enum_DW_FuncoesAdm.Cancelamento, txtParametro.Text, 0, 0);
					if (string.IsNullOrEmpty(w_adm._Administrativo.strError))
					{
						w_adm.ShowDialog();
					}
				}
			}
			else
			{
				int i_operadora = int.Parse((cboOperadora.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());
				int i_bancos = int.Parse((cboBancos.SelectedItem == null) ? "-1" : ((Proxy_ListItem)cboBancos.SelectedItem).Value.ToString());

				if (string.IsNullOrEmpty(txtParametro.Text))
				{
					return;
				}

				if (txtParametro.Text.IsNumeric() == false)
				{
					return;
				}

				// Builds an in-memory sale request. The identification is the current time as
				// ddMMyyHHmmss, 12 digits. It uses one fixed product line whose sale value is the
				// typed amount.
				IntPos_File intPos = new IntPos_File
				{
					_000_Header = enum_intpos_types.VendaCompra,
					_001_Identificacao = DateTime.Now.ToString("ddMMyyHHmmss"),
					_003_ValorTotal = txtParametro.Text.ToDecimal(),
					_000_001_Integradora = (int)enum_Identificador_Integradora.INTPOS,
					_000_002_Operadora = i_operadora,
					_000_004_Tef_funcao = i_bancos,

					_515_Produto_EAN = ["00000000000001"],
					_524_Produto_ValorVenda = [txtParametro.Text.ToDouble()],
					_534_Produto_Qtde = [1.51],
					_537_Produto_Descricao = ["GASOLINA C COMUM"]
				};

				w_TransacoesTef tef = new w_TransacoesTef(Base_Ctrl, intPos, true);
				if (string.IsNullOrEmpty(tef._Transacao.strError))
				{
					tef.ShowDialog();
				}

				// Closes the TEF session whether or not the dialog was shown.
				tef?._Transacao?.Base?.CloseTef();
			}
		}
		catch
		{
		}
		finally
		{
			Service_StartOnStop(enum_StartOnStop.Start);
		}
	}

	private void btnFechar_Click(object sender, EventArgs e)
	{
		Hide();

		_operacao = enum_Adm.Nenhum;
	}

	/// <summary>
	/// Generates a certificate for the selected bank in wallet mode only. With no bank selected,
	/// the value is 0 and nothing happens.
	/// </summary>
	private void btnGerarCertificado_Click(object sender, EventArgs e)
	{
		try
		{
			Service_StartOnStop(enum_StartOnStop.Stop);

			if (rdButtonWallet.Checked)
			{
				var selectedItem = cboBancos.SelectedItem;
				enum_DW_Bancos eBanco = (selectedItem == null) ? 0 : (enum_DW_Bancos)int.Parse(((Proxy_ListItem)selectedItem).Value.ToString());
				if (eBanco != 0)
				{
					try
					{
						Proxy_Parametro ps = View_Wallet.Software.Parametros(false);
						string path = View_Wallet.Path_DW_Certificate;
						// The path goes in by ref and may come back changed. A non-empty message
						// means success, and Explorer is then opened on the returned path.
						string msg = AutomationCertificates.GenerateCertificate_Step_1(eBanco, ps.Empresa, ref path, out string szMsgError);
						if (!string.IsNullOrEmpty(msg))
						{
							MessageBox.Show("Certificado Gerado com Sucesso!!!\n" + msg, "FenteDex", MessageBoxButton.OK, MessageBoxImage.Information);

							if (!string.IsNullOrEmpty(path))
							{
								_ = Process.Start("explorer.exe", path);
							}
						}
						else
						{
							MessageBox.Show("Não existe certificado para o banco: " + eBanco.GetEnumDescription().ToUpper(), "FenteDex", MessageBoxButton.OK, MessageBoxImage.Warning);
						}
					}
					catch (Exception ex)
					{
						// Failures of the certificate library are shown to the user and do not
						// reach the outer catch.
						MessageBox.Show("Não foi possivel usar a DLL CHILKAT para gerar o CERTIFICADO.\n: " + ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
					}
				}
			}
			else
			{
				MessageBox.Show("Não existe geração de certificado para o tipo TEF.", "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Information);
			}
		}
		catch
		{
		}
		finally
		{
			Service_StartOnStop(enum_StartOnStop.Start);
		}
	}

	/// <summary>
	/// Switching modes raises CheckedChanged on both radio buttons, so Fill runs once for each.
	/// </summary>
	private void rdButtonTef_CheckedChanged(object sender, EventArgs e)
	{
		Fill();
	}

	private void rdButtonWallet_CheckedChanged(object sender, EventArgs e)
	{
		Fill();
	}

	private void toolStripMenuItemListagem_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			w_ListaTransacoes w_listTransacoes = new w_ListaTransacoes(Base_Ctrl);

			_ = w_listTransacoes.ShowDialog();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "FenteDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Enters cancellation mode. Operator and bank are hidden and the button is enabled without any
	/// selection, because that branch passes 0 for both.
	/// </summary>
	private void toolStripMenuItemFuncaoAdm_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			_operacao = enum_Adm.Cancelamento;

			Fill(true);

			lblOperadora.Visible = false;
			cboOperadora.Visible = false;
			lblBanco.Visible = false;
			cboBancos.Visible = false;

			btnGerarCertificado.Visible = false;
			btnTransacao.Enabled = true;

			btnTransacao.Text = "Busca em arquivos";
			lblParametro.Text = "NSU (ult. nº)/ AUT";
			txtParametro.Text = string.Empty;

			Show();

			Width = CONST_Widht;

			WindowState = FormWindowState.Normal;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Needs ValidateAccess.TryAccess. Polling is stopped while the configuration window is open,
	/// and the combos are reloaded afterwards. Service_StartOnStop with no argument restarts the
	/// timer.
	/// </summary>
	private void toolStripMenuItemConfigurar_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			if (ValidateAccess.TryAccess())
			{
				Service_StartOnStop(enum_StartOnStop.Stop);

				try
				{
					window_Main w_main = new window_Main(enum_ServiceOrApp.App_DigitalWalletClient);
					_ = w_main.ShowDialog();

					Fill(true);
				}
				finally
				{
					Service_StartOnStop();
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Wallet sale mode. Base_Wallet is reset and both radio buttons are locked on wallet. Setting
	/// Checked may already call Fill through CheckedChanged; Fill(true) then clears and reloads
	/// both combos.
	/// </summary>
	private void toolStripMenuItemVendaWalletAdm_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			if (ValidateAccess.TryAccess())
			{
				// Reset so Fill and later reads build a fresh wallet object.
				Base_Wallet = null;

				lblBanco.Text = "Banco";

				rdButtonWallet.Checked = true;
				rdButtonTef.Checked = false;

				rdButtonWallet.Enabled = false;
				rdButtonTef.Enabled = false;

				_operacao = enum_Adm.Venda;

				Fill(true);

				lblOperadora.Visible = true;
				cboOperadora.Visible = true;
				lblBanco.Visible = true;
				cboBancos.Visible = true;
				lblParametro.Visible = true;
				txtParametro.Visible = true;

				btnGerarCertificado.Visible = false;
				btnTransacao.Visible = true;

				btnTransacao.Text = "Gera Cobrança";
				lblParametro.Text = "Valor";
				txtParametro.Text = string.Empty;

				pctBox.SizeMode = PictureBoxSizeMode.StretchImage;
				pctBox.Image = Resources.TECH_PAY_01;

				Show();

				Width = CONST_Widht;

				WindowState = FormWindowState.Normal;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// TEF sale mode. The second combo is relabelled because, in TEF mode, Fill loads TEF functions
	/// into it instead of banks.
	/// </summary>
	private void toolStripMenuItemVendaTefAdm_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			if (ValidateAccess.TryAccess())
			{
				lblBanco.Text = "Funções";

				rdButtonWallet.Checked = false;
				rdButtonTef.Checked = true;

				rdButtonWallet.Enabled = false;
				rdButtonTef.Enabled = false;

				_operacao = enum_Adm.Venda;

				Fill(true);

				lblOperadora.Visible = true;
				cboOperadora.Visible = true;
				lblBanco.Visible = true;
				cboBancos.Visible = true;
				lblParametro.Visible = true;
				txtParametro.Visible = true;

				btnGerarCertificado.Visible = false;
				btnTransacao.Visible = true;

				btnTransacao.Text = "Gera Cobrança";
				lblParametro.Text = "Valor";
				txtParametro.Text = string.Empty;

				pctBox.SizeMode = PictureBoxSizeMode.StretchImage;
				pctBox.Image = Resources.TECH_TEF_01;

				Show();

				Width = CONST_Widht;

				WindowState = FormWindowState.Normal;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Lookup mode: btnTransacao_Click will run the administrative dialog with the typed AUT and
	/// the selected operator and bank.
	/// </summary>
	private void toolStripMenuItemBusca_Click(object sender, EventArgs e)
	{
		try
		{
			if (IsWorkTimers == false)
			{
				return;
			}

			_operacao = enum_Adm.Adm;

			Fill(true);

			lblOperadora.Visible = true;
			cboOperadora.Visible = true;
			lblBanco.Visible = true;
			cboBancos.Visible = true;

			btnGerarCertificado.Visible = false;
			btnTransacao.Visible = true;

			btnTransacao.Text = "Busca por Operadora";
			lblParametro.Text = "AUT";
			txtParametro.Text = string.Empty;

			Show();

			Width = CONST_Widht;

			WindowState = FormWindowState.Normal;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Shows only the bank combo and the certificate button. Fill runs first to load operators. The
	/// operator whose value equals the fixed enum member's hash code (for an int enum, its numeric
	/// value) is then selected, which raises cboOperadora_SelectedIndexChanged, and Fill runs
	/// again.
	/// </summary>
	private void toolStripMenuCertificado_Click(object sender, EventArgs e)
	{
		try
		{
			lblOperadora.Visible = false;
			cboOperadora.Visible = false;
			lblBanco.Visible = true;
			cboBancos.Visible = true;

			btnTransacao.Visible = false;
			btnGerarCertificado.Visible = true;

			lblParametro.Visible = false;
			txtParametro.Visible = false;

			Fill();

			foreach (Proxy_ListItem item in cboOperadora.Items)
			{
				if (item.Value.ToString() == enum_DW_Operadoras.pagseguro.GetHashCode().ToString())
				{
					cboOperadora.SelectedItem = item;

					break;
				}
			}

			Fill();

			Show();

			Width = CONST_Widht;

			WindowState = FormWindowState.Normal;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.FullMessage(), "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	/// <summary>
	/// Stops the timer before restarting so no tick runs during shutdown.
	/// </summary>
	private void toolStripMenuRestart_Click(object sender, EventArgs e)
	{
		Service_StartOnStop(enum_StartOnStop.Stop);

		Application.Restart();
	}

	private void toolStripMenuDLLProducao_Click(object sender, EventArgs e)
	{
		// Passing true always picks the production library and always copies, so the message
		// appears whenever a matching TEF configuration exists.
		bool isDLL = GeraDLL(true);

		if (isDLL == true)
		{
			MessageBox.Show("DLL's de produção gerada com Sucesso para o TEF!", "BeltaDex", MessageBoxButton.OK, MessageBoxImage.Information);
		}
	}

	private void toolStripMenuItemClose_Click(object sender, EventArgs e)
	{
		Service_StartOnStop(enum_StartOnStop.Stop);

		Application.Exit();
	}

	private enum enum_StartOnStop
	{
		Start,
		Stop
	}

	#region Métodos principais

	/// <summary>
	/// timerWork
	/// </summary>
	private void StartService()
	{
		// The first tick is one second after start and then one every second, each on a
		// thread-pool thread.
		_timerWork = new System.Threading.Timer(DoWork, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));

		notifyIcon1.Text = "Serviço Executando!";
	}

	/// <summary>
	/// timerWork
	/// </summary>
	private void StopService()
	{
		// Disposing the timer stops future ticks. The Sleep that follows adds a one-second pause
		// to every stop, including stops called on the UI thread.
		if (_timerWork != null)
		{
			_timerWork.Dispose();
			_timerWork = null;
		}

		notifyIcon1.Text = "Serviço Parado!";

		Thread.Sleep(TimeSpan.FromSeconds(1));
	}

	/// <summary>
	/// TryEnter does not block. If a previous tick still holds the lock, for example while a dialog
	/// is open, this tick returns at once.
	/// </summary>
	private void DoWork(object stateObj)
	{
		#region lock

		if (!Monitor.TryEnter(_lockerWork))
		{
			return;
		}

		// The lock is already held here, so this early return must release it itself.
		if (IsWorkTimers == false)
		{
			Monitor.Exit(_lockerWork);
			return;
		}

		#endregion lock

		try
		{
			// Request files are checked on every tick, refunds at most every 10 seconds and the
			// heartbeat every 5 minutes. A timestamp is reset only after its work finishes, so a
			// heartbeat that throws is retried on the next tick.
			DoWorkIntPos();

			if (BaseController.GetDateControl((int)DateTimeMaintenance.Devolucao, DateIntervalEnum.seconds, MaintenceDateControl) >= CONST_TimeDevolucao)
			{
				DoWorkDevolucao();
				BaseController.SetDateControl((int)DateTimeMaintenance.Devolucao, MaintenceDateControl);
			}

			if (BaseController.GetDateControl((int)DateTimeMaintenance.ServiceInfo, DateIntervalEnum.minutes, MaintenceDateControl) >= CONST_TimeServiceInfo)
			{
				using (ContextModel context = Base_Ctrl.GetContextModel())
				{
					// Single quotes in the service name and machine name are doubled so each value
					// stays inside its SQL string literal.
					string qry = @"UPDATE [S043_Servicos] SET S043_IsDesativado = 0 WHERE (S043_Servico = 'FenteDex." + enum_ServiceOrApp.App_DigitalWalletClient.GetEnumDescription().Replace("'", "''") + @"') AND (S043_Estacao = '" + Environment.MachineName.Replace("'", "''") + @"')";
					context.ExecuteSqlCommand(qry);
				}

				// Sends the PaymentTransaction text last set by GetFileResponse_Wallet.
				Base_Ctrl.Service_SetServiceInfoWS(enum_ServiceOrApp.App_DigitalWalletClient, Base_Ctrl.PaymentTransaction);

				Base_Ctrl.UpdateAppManually();

				BaseController.SetDateControl((int)DateTimeMaintenance.ServiceInfo, MaintenceDateControl);
			}
		}
		catch
		{
		}
		finally
		{
			Monitor.Exit(_lockerWork);
		}
	}

	#region Método DoWorkDevolucao

	/// <summary>
	/// Cancels every pending refund in FileDevolucoes through Base_Wallet. A cancelled item is
	/// logged, prints two receipts and is removed. A DwException is logged and the item is removed.
	/// A WebException keeps the item for the next pass. Any other exception, or a status other than
	/// Canceled, also removes the item.
	/// </summary>
	private void DoWorkDevolucao()
	{
		List<Proxy_ItemDevolucao> lstRemoved = new List<Proxy_ItemDevolucao>();

		try
		{
			if (View_Wallet.FileDevolucoes?.ListaNsuEstorno?.Any() == true)
			{
				foreach (Proxy_ItemDevolucao itemNSU in View_Wallet.FileDevolucoes?.ListaNsuEstorno)
				{
					try
					{
						if (View_Wallet != null)
						{
							Proxy_Transacoes pgto = itemNSU.GetTransacao(Base_Wallet);

							View_Wallet.strOperacao = Base_Wallet.GenerateStrLog(View_Wallet.strOperacao, pgto, enum_DW_ProcessoLog.Cancelar);
							pgto = Base_Wallet.Cancelar(pgto);
							if (pgto.eStatus == enum_DW_Status.Canceled)
							{
								View_Wallet.strOperacao = Base_Wallet.GenerateStrLog(View_Wallet.strOperacao, pgto, enum_DW_ProcessoLog.EditaTransacao_Cancelada);
								View_Wallet.WriteLog(pgto, "Timer Work Devoluções: Realizado com sucesso", enum_Notification.Success);

								//  Impressão do cupom.
								View_Wallet.Software.ComprovantePagamento_Wallet(pgto, "Via Cliente");
								View_Wallet.Software.ComprovantePagamento_Wallet(pgto, "Via Estabelecimento");

								lstRemoved.Add(itemNSU);

								continue;
							}
						}
					}
					catch (DwException dwex)
					{
						Utility_Events.SavePathLogs(dwex.Message, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
					}
					catch (WebException)
					{
						// Skips the removal below, so a network failure leaves the refund queued.
						continue;
					}
					catch (Exception)
					{
					}

					lstRemoved.Add(itemNSU);
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (lstRemoved.Any())
			{
				// Removal matches by IdTransacao, so every entry sharing a removed id goes,
				// including duplicates.
				View_Wallet.FileDevolucoes.ListaNsuEstorno.RemoveAll(a => lstRemoved.Select(s => s.IdTransacao).ToList().Contains(a.IdTransacao));

				// The file is saved and the cached object dropped only when something was removed.
				// A pass with nothing to do writes nothing.
				View_Wallet.FileDevolucoes.Save();
				View_Wallet.FileDevolucoes = null;
			}
		}
	}

	#endregion Método DoWorkDevolucao

	/// <summary>
	/// Handles at most one request per call. Nothing happens when no request is read or its
	/// FileTx_001 file is absent. Otherwise it resets the wallet object, forces both lazy objects
	/// to build, prepares the TEF library, and then branches on the header.
	/// </summary>
	public void DoWorkIntPos()
	{
		IntPos intPos = new IntPos(AppDomain.CurrentDomain.BaseDirectory);
		try
		{
			intPos.Read(enum_intpos_path.Sent);
			if (intPos?.ObjIntPos == null)
			{
				Console.Write("Nada faz!");
			}
			else if (File.Exists(intPos.FileTx_001) == false)
			{
				Console.Write("Nada faz!");
			}
			else
			{
				Base_Wallet = null;
				Console.Write(Base_Tef);
				Console.Write(Base_Wallet);

				GeraDLL(null);

				// An Empty header gets an immediate Received reply with no license check.
				if (intPos.ObjIntPos._000_Header == enum_intpos_types.Empty) //  Reset.
				{
					intPos.Write(enum_intpos_path.Received, true);
				}
				else if (IsValidateLicense(intPos) == true)
				{
					if (intPos.ObjIntPos._000_Header == enum_intpos_types.VendaCompra)
					{
						// Each handler has already joined its worker thread and returns a
						// completed task, so .Result does not wait.
						Console.Write(DoWorkIntPos_Transacao(intPos).Result);
					}
					else if (intPos.ObjIntPos._000_Header == enum_intpos_types.ConfirmChoice)
					{
						// A confirmed choice runs the administrative lookup. A refused choice goes
						// down the IsCancel path, which returns the request with the cancellation
						// text set by DoWorkIntPos_Choice.
						if (DoWorkIntPos_Choice(intPos).Result == true)
						{
							Console.Write(DoWorkIntPos_Administrativo(false, intPos).Result);
						}
						else
						{
							Console.Write(DoWorkIntPos_Administrativo(true, intPos).Result);
						}
					}
					else if (intPos.ObjIntPos._000_Header == enum_intpos_types.DevolucaoTotal)
					{
						Console.Write(DoWorkIntPos_Cancelamento(intPos).Result);
					}
					else if (intPos.ObjIntPos._000_Header == enum_intpos_types.VendaNaoConfirmada)
					{
						Console.Write(DoWorkIntPos_Cancelamento_NaoConfirmado(intPos).Result);
					}
					else if (intPos.ObjIntPos._000_Header == enum_intpos_types.ConfirmacaoAutomacao)
					{
						Console.Write(DoWorkIntPos_Confirmar(intPos).Result);
					}
				}
			}
		}
		catch (Exception ex)
		{
			Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);

			// Both folders are cleared so a request that failed is not read again on the next
			// tick.
			intPos.DeleteAll(enum_intpos_path.Sent);
			intPos.DeleteAll(enum_intpos_path.Received);
		}
	}

	/// <summary>
	/// Gathers the TechPay entries from both the wallet and TEF parameters and lets w_Select choose
	/// integrator and operator. If the constructor already filled both ids, the dialog closes
	/// without showing. The chosen ids are written into the request. The result is true only when
	/// both ids are positive, and stays false if the thread throws.
	/// </summary>
	public Task<bool> DoWorkIntPos_Choice(IntPos obj)
	{
		bool isReturn = false;

		List<Proxy_Carteira> parametrosAll = new List<Proxy_Carteira>();

		if (Base_Wallet?.Proxy_Parametros?.TechPay?.Any() == true)
		{
			parametrosAll.AddRange(Base_Wallet?.Proxy_Parametros?.TechPay);
		}

		if (Base_Tef?.Proxy_Parametros?.TechPay?.Any() == true)
		{
			parametrosAll.AddRange(Base_Tef?.Proxy_Parametros?.TechPay);
		}

		Thread myThread = new Thread(() =>
		{
			try
			{
				w_Select w_select = new w_Select(Base_Ctrl, parametrosAll);

				if (w_select.idTipo > 0 && w_select.idOperadora > 0)
				{
					w_select.Close();
				}
				else
				{
					_ = w_select.ShowDialog();
				}

				obj.ObjIntPos._000_001_Integradora = w_select.idTipo;
				obj.ObjIntPos._000_002_Operadora = w_select.idOperadora;

				isReturn = w_select.idTipo > 0 && w_select.idOperadora > 0;

				if (isReturn == false)
				{
					obj.ObjIntPos._030_TextoOperador = "Operacao cancelada!";
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
			}
		});

		// WinForms dialogs need an STA thread. Join blocks the timer callback until the user
		// finishes, and the foreground flag stops process exit from killing the dialog.
		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(isReturn);
	}

	#region Método DoWorkIntPos_Transacao

	/// <summary>
	/// TECHPAY requests go to the wallet sale dialog and its reply is built by
	/// GetFileResponse_Wallet. INTPOS requests go to the TEF dialog, or to a canned test file. The
	/// result is always true; the outcome travels only in the reply file.
	/// </summary>
	public Task<bool> DoWorkIntPos_Transacao(IntPos obj)
	{
		Thread myThread = new Thread(() =>
		{
			w_TransacoesTef? w_tef = null;

			try
			{
				if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.TECHPAY)
				{
					w_TransacoesWallet w_walllet = new w_TransacoesWallet(Base_Ctrl, obj.ObjIntPos._003_ValorTotal.Value, obj.ObjIntPos._000_002_Operadora.Value, obj.ObjIntPos._000_003_Banco.Value);
					if (string.IsNullOrEmpty(w_walllet._Transacao.strError))
					{
						_ = w_walllet.ShowDialog();
					}
					else
					{
						w_walllet.Close();
					}

					GetFileResponse_Wallet(obj, w_walllet._Transacao.TransacaoGerada, w_walllet._Transacao.strError, enum_Adm.Venda);
				}
				else if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.INTPOS)
				{
					string szFile = Regedit.GetValue(@"SOFTWARE\FenteDex\DigitalWalletClient", "PathTeste");
					// In homologation, when the PathTeste registry value points to an existing
					// file, that file is used as the reply. Only the request's identification is
					// kept, so the reply still matches the request.
					if (Base_Ctrl.SettingFileView.Config_DigitalWallet_IsHomologacao && !string.IsNullOrEmpty(szFile) && File.Exists(szFile))
					{
						string szIdentificacao = obj.ObjIntPos._001_Identificacao;
						obj.Read(szFile);
						obj.ObjIntPos._001_Identificacao = szIdentificacao;
						obj.Write(enum_intpos_path.Received);
					}
					else
					{
						w_tef = new w_TransacoesTef(Base_Ctrl, obj.ObjIntPos);
						if (string.IsNullOrEmpty(w_tef._Transacao.strError))
						{
							_ = w_tef.ShowDialog();
						}
						else
						{
							w_tef.Close();
						}

						// The response is the acquirer's IntPos object. When the dialog failed before an
						// acquirer reply was created, the request's own object carries the error back.
						// Any dialog error then overwrites the operator text.
						obj.ObjIntPos = w_tef._Transacao.Base.Adquirente?.mIntPos ?? (string.IsNullOrEmpty(w_tef._Transacao.strError) ? null : obj.ObjIntPos);
						if (!string.IsNullOrEmpty(w_tef._Transacao.strError))
						{
							obj.ObjIntPos._030_TextoOperador = w_tef._Transacao.strError;
						}

						// The TEF reply goes to Received here. Only the wallet path deletes the
						// Sent request, through GetFileResponse_Wallet.
						obj.Write(enum_intpos_path.Received);
					}
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
				// Any exception still produces a Received reply with this operator text.
				obj.ObjIntPos._030_TextoOperador = "Operacao com erro!";
				obj.Write(enum_intpos_path.Received);
			}
			finally
			{
				// The TEF session is closed even after an exception or a test-file reply.
				if (w_tef != null)
				{
					w_tef._Transacao?.Base?.CloseTef();
				}
			}
		});

		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(true);
	}

	#endregion Método DoWorkIntPos_Transacao

	/// <summary>
	/// With IsCancel, the request is written back unchanged as the reply. Otherwise TECHPAY runs a
	/// wallet lookup by AUT with bank 0, and INTPOS runs the TEF dialog on the request as given.
	/// </summary>
	public Task<bool> DoWorkIntPos_Administrativo(bool IsCancel, IntPos obj)
	{
		Thread myThread = new Thread(() =>
		{
			try
			{
				if (IsCancel == true)
				{
					obj.Write(enum_intpos_path.Received);
				}
				else if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.TECHPAY)
				{
					w_Administrativo w_adm = new w_Administrativo(Base_Ctrl, null, obj.ObjIntPos._013_AUT, obj.ObjIntPos._000_002_Operadora.Value, 0);
					if (string.IsNullOrEmpty(w_adm._Administrativo.strError))
					{
						_ = w_adm.ShowDialog();
					}
					else
					{
						w_adm.Close();
					}

					GetFileResponse_Wallet(obj, w_adm._Administrativo.TransacaoSelecionada, w_adm._Administrativo.strError, enum_Adm.Adm);
				}
				else if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.INTPOS)
				{
					w_TransacoesTef w_tef = new w_TransacoesTef(Base_Ctrl, obj.ObjIntPos);
					if (string.IsNullOrEmpty(w_tef._Transacao.strError))
					{
						_ = w_tef.ShowDialog();
					}
					else
					{
						w_tef.Close();
					}

					obj.ObjIntPos = w_tef._Transacao.Base.Adquirente?.mIntPos ?? (string.IsNullOrEmpty(w_tef._Transacao.strError) ? null : obj.ObjIntPos);
					if (!string.IsNullOrEmpty(w_tef._Transacao.strError))
					{
						obj.ObjIntPos._030_TextoOperador = w_tef._Transacao.strError;
					}

					obj.Write(enum_intpos_path.Received);
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
				obj.ObjIntPos._030_TextoOperador = "Operacao com erro!";
				obj.Write(enum_intpos_path.Received);
			}
		});

		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(true);
	}

	#region Método DoWorkIntPos_Cancelamento

	/// <summary>
	/// Cancels a sale. TECHPAY uses the administrative dialog in cancellation mode with operator
	/// and bank from the request. INTPOS uses the TEF dialog, and a dialog error also sets status
	/// "1".
	/// </summary>
	public Task<bool> DoWorkIntPos_Cancelamento(IntPos obj)
	{
		Thread myThread = new Thread(() =>
		{
			try
			{
				if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.TECHPAY)
				{
					w_Administrativo w_adm = new w_Administrativo(Base_Ctrl, enum_DW_FuncoesAdm.Cancelamento, obj.ObjIntPos._013_AUT, obj.ObjIntPos._000_002_Operadora.Value, obj.ObjIntPos._000_003_Banco.Value);

					if (string.IsNullOrEmpty(w_adm._Administrativo.strError))
					{
						_ = w_adm.ShowDialog();
					}
					else
					{
						w_adm.Close();
					}

					GetFileResponse_Wallet(obj, w_adm._Administrativo.TransacaoSelecionada, w_adm._Administrativo.strError, enum_Adm.Cancelamento);
				}
				else if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.INTPOS)
				{
					w_TransacoesTef w_tef = new w_TransacoesTef(Base_Ctrl, obj.ObjIntPos);
					if (string.IsNullOrEmpty(w_tef._Transacao.strError))
					{
						_ = w_tef.ShowDialog();
					}
					else
					{
						w_tef.Close();
					}

					obj.ObjIntPos = w_tef._Transacao.Base.Adquirente?.mIntPos ?? (string.IsNullOrEmpty(w_tef._Transacao.strError) ? null : obj.ObjIntPos);
					if (!string.IsNullOrEmpty(w_tef._Transacao.strError))
					{
						obj.ObjIntPos._030_TextoOperador = w_tef._Transacao.strError;
						// "1" is the failure status, as GetFileResponse_Wallet uses it.
						obj.ObjIntPos._009_StatusTransacao = "1";
					}
					obj.Write(enum_intpos_path.Received);
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
				obj.ObjIntPos._030_TextoOperador = "Operacao com erro!";
				obj.Write(enum_intpos_path.Received);
			}
		});

		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(true);
	}

	#endregion Método DoWorkIntPos_Cancelamento

	/// <summary>
	/// Only INTPOS requests are handled. The undo call gets a transaction built from the request's
	/// identification, function and total, with a missing total becoming 0. The Sent file is
	/// deleted in finally, so a failed or non-INTPOS request is never re-read, but then no reply is
	/// written.
	/// </summary>
	public Task<bool> DoWorkIntPos_Cancelamento_NaoConfirmado(IntPos obj)
	{
		Thread myThread = new Thread(() =>
		{
			try
			{
				if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.INTPOS)
				{
					//  CANCELAMENTO AUTOMÁTICO (NÃO CONFIRMAÇÃO) ( NCN )
					Proxy_Transacoes pgto = new Proxy_Transacoes()
					{
						eTef = (enum_DW_Tef)obj.ObjIntPos._000_001_Integradora,

						Documento = obj.ObjIntPos._001_Identificacao,
						ProgressoId = obj.ObjIntPos._000_004_Tef_funcao,
						ValorLiquido = obj.ObjIntPos._003_ValorTotal.GetValueOrDefault(),
					};

					Base_Tef.Cancelar_NaoConfirmado(pgto, obj.ObjIntPos);
					obj.Write(enum_intpos_path.Received);
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
			}
			finally
			{
				obj.Delete(enum_intpos_path.Sent);
			}
		});

		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(true);
	}

	/// <summary>
	/// Same shape as the unconfirmed-cancel handler, but it confirms the transaction. Here too the
	/// Sent file is deleted even when no reply was written.
	/// </summary>
	public Task<bool> DoWorkIntPos_Confirmar(IntPos obj)
	{
		Thread myThread = new Thread(() =>
		{
			try
			{
				if (obj.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.INTPOS)
				{
					Proxy_Transacoes pgto = new Proxy_Transacoes()
					{
						eTef = (enum_DW_Tef)obj.ObjIntPos._000_001_Integradora,

						Documento = obj.ObjIntPos._001_Identificacao,
						ProgressoId = obj.ObjIntPos._000_004_Tef_funcao,
						ValorLiquido = obj.ObjIntPos._003_ValorTotal.GetValueOrDefault(),
					};
					Base_Tef.Confirma(pgto, obj.ObjIntPos);

					obj.Write(enum_intpos_path.Received);
				}
			}
			catch (Exception ex)
			{
				Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
			}
			finally
			{
				obj.Delete(enum_intpos_path.Sent);
			}
		});

		myThread.SetApartmentState(ApartmentState.STA);
		myThread.IsBackground = false;
		myThread.Start();
		myThread.Join();

		return Task.FromResult(true);
	}

	/// <summary>
	/// Deletes the Sent request first, then fills the reply fields from the wallet transaction and
	/// writes it to Received. A null transaction or an exception still produces a reply with status
	/// "1".
	/// </summary>
	private void GetFileResponse_Wallet(IntPos obj, Proxy_Transacoes pgto, string szError, enum_Adm eAdm)
	{
		try
		{
			obj.Delete(enum_intpos_path.Sent);

			if (pgto != null)
			{
				// Uses DataHoraMov only when it is set and is neither DateTime.MinValue nor
				// MaxValue, otherwise DataHora. The reply then carries it as ddMMyyyy and HHmmss.
				DateTime? dt_DataHoraMov = pgto.DataHoraMov.HasValue && pgto.DataHoraMov != DateTime.MinValue && pgto.DataHoraMov != DateTime.MaxValue ? pgto.DataHoraMov : pgto.DataHora;

				switch (eAdm)
				{
					case enum_Adm.Venda:
						// A sale succeeds ("0") only when the transaction is Computed and has a
						// non-empty NSU. A Computed sale with no NSU replies "1".
						obj.ObjIntPos._009_StatusTransacao = (pgto.eStatus == enum_DW_Status.Computed && !string.IsNullOrEmpty(pgto.NSU)) ? "0" : "1";
						break;

					case enum_Adm.Cancelamento:
						//  Verifica se a transação foi cancelada.
						obj.ObjIntPos._009_StatusTransacao = (pgto.eStatus == enum_DW_Status.Canceled) ? "0" : "1";
						break;

					case enum_Adm.Adm:
						//  Verifica se a transação foi cancelada.
						obj.ObjIntPos._009_StatusTransacao = (obj.ObjIntPos._000_Header == enum_intpos_types.ConfirmChoice) ? "0" : (pgto.eStatus == enum_DW_Status.Canceled) ? "0" : "1";
						break;

					default:
						obj.ObjIntPos._009_StatusTransacao = "1";
						break;
				}

				obj.ObjIntPos._010_NomeRede = pgto.Integradora;

				obj.ObjIntPos._012_NSU = pgto.NSU;
				obj.ObjIntPos._013_AUT = pgto.IDTransacao;

				obj.ObjIntPos._022_DataTransacao = dt_DataHoraMov?.ToString("ddMMyyyy");
				obj.ObjIntPos._023_HoraTransacao = dt_DataHoraMov?.ToString("HHmmss");

				obj.ObjIntPos._025_NSUCancelado = pgto.NSU_Cancelamento;

				// A finalization value already in the request is kept. "1" is filled in only when
				// it is empty.
				if (string.IsNullOrEmpty(obj.ObjIntPos._027_Finalizacao))
				{
					obj.ObjIntPos._027_Finalizacao = "1";
				}

				obj.ObjIntPos._028_000_QuantidadeLinhaComprovante = 1;
				// Empty for Computed, the caller's error for Error, and otherwise the status text,
				// for example "Transação Canceled!" when Status holds Canceled.
				obj.ObjIntPos._030_TextoOperador = pgto.eStatus == enum_DW_Status.Computed ? string.Empty : (pgto.eStatus == enum_DW_Status.Error ? szError : $"Transação {pgto.Status}!");

				obj.ObjIntPos._033_Banco = pgto.Banco;
				obj.ObjIntPos._040_NomeAdministradora = pgto.Operadora;

				obj.Write(enum_intpos_path.Received);

				// Kept for the heartbeat, which sends it with the service info.
				Base_Ctrl.PaymentTransaction = $"{pgto.Integradora} [ {pgto.Operadora} - {pgto.Banco} ]";
			}
			else
			{
				obj.ObjIntPos._009_StatusTransacao = "1";
				obj.ObjIntPos._030_TextoOperador = string.IsNullOrEmpty(szError) ? "Operação Cancelada!!!" : szError;
				obj.Write(enum_intpos_path.Received);
			}
		}
		catch (Exception ex)
		{
			Utility_Events.SavePathLogs(ex.FullMessage(), "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
			obj.ObjIntPos._009_StatusTransacao = "1";
			obj.ObjIntPos._030_TextoOperador = string.IsNullOrEmpty(szError) ? "Operação Cancelada, com erro: \n" + ex.Message : szError;
			obj.Write(enum_intpos_path.Received);
		}
	}

	/// <summary>
	/// Only TECHPAY requests need a license. Validity compares date parts only, so a license whose
	/// date is today still passes. On failure the reason is logged and a failure reply is written
	/// with a null transaction, so its text becomes the operator message.
	/// </summary>
	private bool IsValidateLicense(IntPos intpos)
	{
		if (intpos.ObjIntPos._000_001_Integradora == (int)enum_Identificador_Integradora.TECHPAY)
		{
			string MessageEven = string.Empty;
			DateTime dt_ValidateDate = Base_Ctrl.CheckLicense(ref MessageEven);
			bool IsValid = dt_ValidateDate.Date >= DateTime.Now.Date;
			if (IsValid == false)
			{
				Utility_Events.SavePathLogs("Digital Wallet Bloqueado!\n" + MessageEven, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error);
				GetFileResponse_Wallet(intpos, null, "Digital Wallet Bloqueado!\n" + MessageEven, enum_Adm.Nenhum);
			}

			return IsValid;
		}

		return true;
	}

	/// <summary>
	/// Runs only when the TEF parameters include a Techtef entry with the fiserv TEF. The library
	/// name is built from the process bitness plus an "h" or "p" prefix. Production always picks
	/// "p" and always copies. Otherwise copying happens only when TEF_DLL.dll is missing, with "h"
	/// in homologation. Returns whether copying was attempted.
	/// </summary>
	private bool GeraDLL(bool? isDLLProduction = default)
	{
		bool isReturn = false;

		List<Proxy_Carteira>? lstTef = Base_Tef?.Proxy_Parametros?.TechPay?.Where(a => a.eIntegradora == enum_DW_Integradora.Techtef)?.ToList();
		if (lstTef?.Count > 0)
		{
			string sz_DllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEF_DLL.dll");
			if (lstTef.Any(a => a.eTef == enum_DW_Tef.fiserv))
			{
				string sz_File = string.Empty;

				string bitProcess = Environment.Is64BitProcess ? "64" : "32";
				string sz_DllName = "CliSiTef" + bitProcess + "I.dll";
				if (isDLLProduction == true)
				{
					sz_DllName = "p" + sz_DllName;

					isReturn = true;
				}
				else
				{
					sz_DllName = (Base_Ctrl.SettingFileView.Config_DigitalWallet_IsHomologacao == true ? "h" : "p") + sz_DllName;
					isReturn = File.Exists(sz_DllPath) == false;
					if (Base_Ctrl.SettingFileView.Config_DigitalWallet_IsHomologacao == true)
					{
						// In homologation, an external copy is looked up under the assembly
						// metadata value in DLLs\64B or DLLs\32B.
						var sz_DllRoot = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyMetadataAttribute>()?.Value;
						sz_File = $@"{sz_DllRoot}\DLLs\{bitProcess}B\{sz_DllName}";

						Utility_Events.SavePathLogs("Caminho arquivo DLL!\n" + sz_File, "", enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Information);
					}
				}

				if (isReturn == true)
				{
					//  Obtendo o conjunto de recursos dll.
					Assembly executingAssembly = Assembly.GetExecutingAssembly();

					// Selects embedded resources ending in .dll whose name contains _64B or _32B
					// to match the bitness.
					var rDll = executingAssembly.GetManifestResourceNames().Where(a => a.EndsWith(".dll") && a.Contains("_" + bitProcess + "B")).ToList();
					foreach (var item in rDll)
					{
						if (!item.Contains("CliSiTef"))
						{
							// Other libraries are extracted under the last two dot-separated parts
							// of the name, so parts A, B, Lib and dll give Lib.dll. Only the
							// vendor resource matching the built name is extracted, as
							// TEF_DLL.dll.
							var lst_Name = item.GetFirstName().Split(".").ToList();
							var sz_Name = lst_Name[^2] + "." + lst_Name[^1];

							BaseController.CopyResource(executingAssembly, sz_Name, sz_Name);
						}
						else if (item.Contains(sz_DllName))
						{
							BaseController.CopyResource(executingAssembly, sz_DllName, "TEF_DLL.dll");
						}
					}

					// When the homologation file exists, it is also copied to TEF_DLL.dll.
					if (!string.IsNullOrEmpty(sz_File) && File.Exists(sz_File))
					{
						File.Copy(sz_File, sz_DllPath);
					}
				}
			}
		}

		return isReturn;
	}

	#endregion Métodos principais

	/// <summary>
	/// Refreshes the data for the selected operator (0 when none) and loads the two combos. In
	/// wallet mode they hold operators and banks; in TEF mode, acquirers and functions sorted by
	/// text. IsZerarFill clears both combos first. Items are added only to an empty combo, so
	/// repeated calls do not duplicate them. Exceptions are written to the console only.
	/// </summary>
	private void Fill(bool IsZerarFill = false)
	{
		if (IsFormReady == false)
		{
			return;
		}

		try
		{
			if (IsZerarFill == true)
			{
				cboOperadora.SelectedIndex = -1;
				cboOperadora.Items.Clear();

				cboBancos.SelectedIndex = -1;
				cboBancos.Items.Clear();
			}

			if (rdButtonWallet.Checked)
			{
				int i_operadora = int.Parse((cboOperadora.SelectedItem == null) ? "0" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());

				Proxy_Transacoes pgto = new Proxy_Transacoes()
				{
					eOperadora = (enum_DW_Operadoras)i_operadora
				};

				Base_Wallet.RefreshOperadora(pgto);
				View_Wallet.View_GetData_Wallet(Base_Wallet, pgto);

				if (View_Wallet != null)
				{
					if (View_Wallet.ListOperator?.Any() == true && cboOperadora.Items.Count <= 0)
					{
						foreach (var item in View_Wallet.ListOperator)
						{
							cboOperadora.Items.Add(item);
						}
					}

					if (View_Wallet.ListBank?.Any() == true && cboBancos.Items.Count <= 0)
					{
						foreach (var item in View_Wallet?.ListBank)
						{
							cboBancos.Items.Add(item);
						}
					}
				}

				// The transaction button needs a selection in both combos.
				btnTransacao.Enabled = cboOperadora.SelectedIndex >= 0 && cboBancos.SelectedIndex >= 0;
			}
			else
			{
				int i_operadora = int.Parse((cboOperadora.SelectedItem == null) ? "0" : ((Proxy_ListItem)cboOperadora.SelectedItem).Value.ToString());

				Proxy_Transacoes pgto = new Proxy_Transacoes()
				{
					eTef = (enum_DW_Tef)i_operadora
				};

				Base_Tef.RefreshAdquirente(pgto, false);
				View_Tef.View_GetData_Tef(Base_Tef, pgto);

				if (View_Tef != null)
				{
					if (View_Tef.ListAdquirente?.Any() == true && cboOperadora.Items.Count <= 0)
					{
						foreach (var item in View_Tef.ListAdquirente)
						{
							cboOperadora.Items.Add(item);
						}
					}

					if (View_Tef.ListFunctions?.Any() == true && cboBancos.Items.Count <= 0)
					{
						foreach (var item in View_Tef?.ListFunctions?.OrderBy(a => a.Text))
						{
							cboBancos.Items.Add(item);
						}
					}
				}
				btnTransacao.Enabled = cboOperadora.SelectedIndex >= 0 && cboBancos.SelectedIndex >= 0;
			}
		}
		catch (Exception ex)
		{
			Console.Write(ex);
		}
	}

	#region Métodos de Start e Stop Serviços

	/// <summary>
	/// Always stops first, so a start replaces the existing timer instead of adding a second one.
	/// </summary>
	private void Service_StartOnStop(enum_StartOnStop state = enum_StartOnStop.Start, bool isThread = false)
	{
		StopService();

		if (state == enum_StartOnStop.Start)
		{
			StartService();
		}
	}

	#endregion Métodos de Start e Stop Serviços

	private IContainer components;

	private ContextMenuStrip contextMenuStrip;

	private ToolStripMenuItem toolStripMenuItemClose;

	private NotifyIcon notifyIcon1;

	private ToolStripMenuItem toolStripMenuItemVendaWalletAdm;

	private ToolStripMenuItem toolStripMenuItemListagem;

	private ToolStripMenuItem toolStripMenuItemFuncaoAdm;

	private ToolStripMenuItem toolStripMenuRestart;

	private ToolStripMenuItem toolStripMenuCertificado;

	private ToolStripMenuItem toolStripMenuItemConfigurar;

	private PictureBox pctBox;

	private ToolStripMenuItem toolStripMenuItemVendaTefAdm;

	private GroupBox groupBox1;

	private RadioButton rdButtonWallet;

	private RadioButton rdButtonTef;

	private TextBox txtParametro;

	private Button btnGerarCertificado;

	private Label lblParametro;

	private Button btnFechar;

	private Label lblBanco;

	private Label lblOperadora;

	private Button btnTransacao;

	private ComboBox cboBancos;

	private ComboBox cboOperadora;

	private ToolStripMenuItem toolStripMenuDLLProducao;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. The form opens at a width of 456, showing only pctBox; the handlers widen
	/// it to reveal groupBox1. The context menu is attached to notifyIcon1, which makes the tray
	/// icon the way into every operation.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ToolStripMenuItem toolStripMenuItemBusca = new ToolStripMenuItem();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(AppWindow));
		contextMenuStrip = new ContextMenuStrip(components);
		toolStripMenuItemVendaWalletAdm = new ToolStripMenuItem();
		toolStripMenuItemVendaTefAdm = new ToolStripMenuItem();
		toolStripMenuItemFuncaoAdm = new ToolStripMenuItem();
		toolStripMenuItemConfigurar = new ToolStripMenuItem();
		toolStripMenuItemListagem = new ToolStripMenuItem();
		toolStripMenuCertificado = new ToolStripMenuItem();
		toolStripMenuRestart = new ToolStripMenuItem();
		toolStripMenuItemClose = new ToolStripMenuItem();
		notifyIcon1 = new NotifyIcon(components);
		pctBox = new PictureBox();
		groupBox1 = new GroupBox();
		rdButtonWallet = new RadioButton();
		rdButtonTef = new RadioButton();
		txtParametro = new TextBox();
		btnGerarCertificado = new Button();
		lblParametro = new Label();
		btnFechar = new Button();
		lblBanco = new Label();
		lblOperadora = new Label();
		btnTransacao = new Button();
		cboBancos = new ComboBox();
		cboOperadora = new ComboBox();
		toolStripMenuDLLProducao = new ToolStripMenuItem();
		contextMenuStrip.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)pctBox).BeginInit();
		groupBox1.SuspendLayout();
		SuspendLayout();
		// 
		// toolStripMenuItemBusca
		// 
		toolStripMenuItemBusca.Image = Resources.baseline_travel_explore_black_24dp;
		toolStripMenuItemBusca.Name = "toolStripMenuItemBusca";
		toolStripMenuItemBusca.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemBusca.Text = "&Busca Transação";
		toolStripMenuItemBusca.Click += toolStripMenuItemBusca_Click;
		// 
		// contextMenuStrip
		// 
		contextMenuStrip.Items.AddRange(new ToolStripItem[] { toolStripMenuItemVendaWalletAdm, toolStripMenuItemVendaTefAdm, toolStripMenuItemFuncaoAdm, toolStripMenuItemConfigurar, toolStripMenuItemListagem, toolStripMenuItemBusca, toolStripMenuCertificado, toolStripMenuDLLProducao, toolStripMenuRestart, toolStripMenuItemClose });
		contextMenuStrip.Name = "contextMenuStrip1";
		contextMenuStrip.Size = new System.Drawing.Size(197, 246);
		// 
		// toolStripMenuItemVendaWalletAdm
		// 
		toolStripMenuItemVendaWalletAdm.Image = Resources.baseline_account_balance_wallet_black_24dp;
		toolStripMenuItemVendaWalletAdm.Name = "toolStripMenuItemVendaWalletAdm";
		toolStripMenuItemVendaWalletAdm.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemVendaWalletAdm.Text = "&Venda Wallet";
		toolStripMenuItemVendaWalletAdm.Click += toolStripMenuItemVendaWalletAdm_Click;
		// 
		// toolStripMenuItemVendaTefAdm
		// 
		toolStripMenuItemVendaTefAdm.Image = Resources.baseline_credit_card_black_24dp;
		toolStripMenuItemVendaTefAdm.Name = "toolStripMenuItemVendaTefAdm";
		toolStripMenuItemVendaTefAdm.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemVendaTefAdm.Text = "&Venda TEF";
		toolStripMenuItemVendaTefAdm.Click += toolStripMenuItemVendaTefAdm_Click;
		// 
		// toolStripMenuItemFuncaoAdm
		// 
		toolStripMenuItemFuncaoAdm.Image = Resources.baseline_account_balance_black_24dp;
		toolStripMenuItemFuncaoAdm.Name = "toolStripMenuItemFuncaoAdm";
		toolStripMenuItemFuncaoAdm.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemFuncaoAdm.Text = "Função Adm";
		toolStripMenuItemFuncaoAdm.Click += toolStripMenuItemFuncaoAdm_Click;
		// 
		// toolStripMenuItemConfigurar
		// 
		toolStripMenuItemConfigurar.Image = Resources.baseline_settings_black_24dp;
		toolStripMenuItemConfigurar.Name = "toolStripMenuItemConfigurar";
		toolStripMenuItemConfigurar.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemConfigurar.Text = "&Configurar";
		toolStripMenuItemConfigurar.Click += toolStripMenuItemConfigurar_Click;
		// 
		// toolStripMenuItemListagem
		// 
		toolStripMenuItemListagem.Image = Resources.baseline_fact_check_black_24dp;
		toolStripMenuItemListagem.Name = "toolStripMenuItemListagem";
		toolStripMenuItemListagem.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemListagem.Text = "&Lista Transações";
		toolStripMenuItemListagem.Click += toolStripMenuItemListagem_Click;
		// 
		// toolStripMenuCertificado
		// 
		toolStripMenuCertificado.Image = Resources.baseline_workspace_premium_black_24dp;
		toolStripMenuCertificado.Name = "toolStripMenuCertificado";
		toolStripMenuCertificado.Size = new System.Drawing.Size(196, 22);
		toolStripMenuCertificado.Text = "Gerar Certificado";
		toolStripMenuCertificado.Click += toolStripMenuCertificado_Click;
		// 
		// toolStripMenuRestart
		// 
		toolStripMenuRestart.Image = Resources.baseline_restart_alt_black_24dp;
		toolStripMenuRestart.Name = "toolStripMenuRestart";
		toolStripMenuRestart.Size = new System.Drawing.Size(196, 22);
		toolStripMenuRestart.Text = "&Restart";
		toolStripMenuRestart.Click += toolStripMenuRestart_Click;
		// 
		// toolStripMenuItemClose
		// 
		toolStripMenuItemClose.Image = Resources.baseline_cancel_black_24dp;
		toolStripMenuItemClose.Name = "toolStripMenuItemClose";
		toolStripMenuItemClose.Size = new System.Drawing.Size(196, 22);
		toolStripMenuItemClose.Text = "&Fechar";
		toolStripMenuItemClose.Click += toolStripMenuItemClose_Click;
		// 
		// notifyIcon1
		// 
		notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
		notifyIcon1.BalloonTipText = "Digital Wallet Client";
		notifyIcon1.BalloonTipTitle = "Digital Wallet Client";
		notifyIcon1.ContextMenuStrip = contextMenuStrip;
		notifyIcon1.Icon = (System.Drawing.Icon)resources.GetObject("notifyIcon1.Icon");
		notifyIcon1.Text = "Digital Wallet Client (Configuração)";
		notifyIcon1.Visible = true;
		// 
		// pctBox
		// 
		pctBox.BorderStyle = BorderStyle.Fixed3D;
		pctBox.Image = Resources.TECH_DIGIT1;
		pctBox.Location = new System.Drawing.Point(1, 0);
		pctBox.Margin = new Padding(0);
		pctBox.Name = "pctBox";
		pctBox.Padding = new Padding(10, 20, 0, 0);
		pctBox.Size = new System.Drawing.Size(453, 304);
		pctBox.SizeMode = PictureBoxSizeMode.Zoom;
		pctBox.TabIndex = 14;
		pctBox.TabStop = false;
		// 
		// groupBox1
		// 
		groupBox1.Controls.Add(rdButtonWallet);
		groupBox1.Controls.Add(rdButtonTef);
		groupBox1.Controls.Add(txtParametro);
		groupBox1.Controls.Add(btnGerarCertificado);
		groupBox1.Controls.Add(lblParametro);
		groupBox1.Controls.Add(btnFechar);
		groupBox1.Controls.Add(lblBanco);
		groupBox1.Controls.Add(lblOperadora);
		groupBox1.Controls.Add(btnTransacao);
		groupBox1.Controls.Add(cboBancos);
		groupBox1.Controls.Add(cboOperadora);
		groupBox1.Location = new System.Drawing.Point(457, 0);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(310, 304);
		groupBox1.TabIndex = 0;
		groupBox1.TabStop = false;
		// 
		// rdButtonWallet
		// 
		rdButtonWallet.AutoSize = true;
		rdButtonWallet.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
		rdButtonWallet.Location = new System.Drawing.Point(6, 22);
		rdButtonWallet.Name = "rdButtonWallet";
		rdButtonWallet.Size = new System.Drawing.Size(108, 19);
		rdButtonWallet.TabIndex = 1;
		rdButtonWallet.TabStop = true;
		rdButtonWallet.Text = "Carteira Digital";
		rdButtonWallet.UseVisualStyleBackColor = true;
		rdButtonWallet.CheckedChanged += rdButtonWallet_CheckedChanged;
		// 
		// rdButtonTef
		// 
		rdButtonTef.AutoSize = true;
		rdButtonTef.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
		rdButtonTef.Location = new System.Drawing.Point(120, 22);
		rdButtonTef.Name = "rdButtonTef";
		rdButtonTef.Size = new System.Drawing.Size(44, 19);
		rdButtonTef.TabIndex = 2;
		rdButtonTef.TabStop = true;
		rdButtonTef.Text = "TEF";
		rdButtonTef.UseVisualStyleBackColor = true;
		rdButtonTef.CheckedChanged += rdButtonTef_CheckedChanged;
		// 
		// txtParametro
		// 
		txtParametro.Location = new System.Drawing.Point(7, 167);
		txtParametro.Margin = new Padding(4, 3, 4, 3);
		txtParametro.Name = "txtParametro";
		txtParametro.Size = new System.Drawing.Size(297, 23);
		txtParametro.TabIndex = 8;
		// 
		// btnGerarCertificado
		// 
		btnGerarCertificado.Location = new System.Drawing.Point(4, 230);
		btnGerarCertificado.Margin = new Padding(4, 3, 4, 3);
		btnGerarCertificado.Name = "btnGerarCertificado";
		btnGerarCertificado.Size = new System.Drawing.Size(300, 27);
		btnGerarCertificado.TabIndex = 10;
		btnGerarCertificado.Text = "Gerar Certificado";
		btnGerarCertificado.UseVisualStyleBackColor = true;
		btnGerarCertificado.Click += btnGerarCertificado_Click;
		// 
		// lblParametro
		// 
		lblParametro.AutoSize = true;
		lblParametro.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
		lblParametro.Location = new System.Drawing.Point(6, 149);
		lblParametro.Margin = new Padding(4, 0, 4, 0);
		lblParametro.Name = "lblParametro";
		lblParametro.Size = new System.Drawing.Size(24, 13);
		lblParametro.TabIndex = 7;
		lblParametro.Tag = "";
		lblParametro.Text = "{0}";
		// 
		// btnFechar
		// 
		btnFechar.Location = new System.Drawing.Point(6, 263);
		btnFechar.Margin = new Padding(4, 3, 4, 3);
		btnFechar.Name = "btnFechar";
		btnFechar.Size = new System.Drawing.Size(298, 27);
		btnFechar.TabIndex = 11;
		btnFechar.Text = "Fechar";
		btnFechar.UseVisualStyleBackColor = true;
		btnFechar.Click += btnFechar_Click;
		// 
		// lblBanco
		// 
		lblBanco.AutoSize = true;
		lblBanco.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
		lblBanco.Location = new System.Drawing.Point(6, 101);
		lblBanco.Margin = new Padding(4, 0, 4, 0);
		lblBanco.Name = "lblBanco";
		lblBanco.Size = new System.Drawing.Size(43, 13);
		lblBanco.TabIndex = 5;
		lblBanco.Text = "Banco";
		// 
		// lblOperadora
		// 
		lblOperadora.AutoSize = true;
		lblOperadora.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
		lblOperadora.Location = new System.Drawing.Point(6, 49);
		lblOperadora.Margin = new Padding(4, 0, 4, 0);
		lblOperadora.Name = "lblOperadora";
		lblOperadora.Size = new System.Drawing.Size(66, 13);
		lblOperadora.TabIndex = 3;
		lblOperadora.Text = "Operadora";
		// 
		// btnTransacao
		// 
		btnTransacao.Enabled = false;
		btnTransacao.Location = new System.Drawing.Point(6, 197);
		btnTransacao.Margin = new Padding(4, 3, 4, 3);
		btnTransacao.Name = "btnTransacao";
		btnTransacao.Size = new System.Drawing.Size(298, 27);
		btnTransacao.TabIndex = 9;
		btnTransacao.Text = "Transacao";
		btnTransacao.UseVisualStyleBackColor = true;
		btnTransacao.Click += btnTransacao_Click;
		// 
		// cboBancos
		// 
		cboBancos.DropDownStyle = ComboBoxStyle.DropDownList;
		cboBancos.FormattingEnabled = true;
		cboBancos.Location = new System.Drawing.Point(6, 120);
		cboBancos.Margin = new Padding(4, 3, 4, 3);
		cboBancos.Name = "cboBancos";
		cboBancos.Size = new System.Drawing.Size(298, 23);
		cboBancos.TabIndex = 6;
		cboBancos.SelectedIndexChanged += cboBancos_SelectedIndexChanged;
		// 
		// cboOperadora
		// 
		cboOperadora.DropDownStyle = ComboBoxStyle.DropDownList;
		cboOperadora.FormattingEnabled = true;
		cboOperadora.Location = new System.Drawing.Point(6, 68);
		cboOperadora.Margin = new Padding(4, 3, 4, 3);
		cboOperadora.Name = "cboOperadora";
		cboOperadora.Size = new System.Drawing.Size(298, 23);
		cboOperadora.TabIndex = 15;
		cboOperadora.SelectedIndexChanged += cboOperadora_SelectedIndexChanged;
		// 
		// toolStripMenuDLLProducao
		// 
		toolStripMenuDLLProducao.Image = Resources.baseline_settings_black_24dp;
		toolStripMenuDLLProducao.Name = "toolStripMenuDLLProducao";
		toolStripMenuDLLProducao.Size = new System.Drawing.Size(196, 22);
		toolStripMenuDLLProducao.Text = "Gera DLL Produção TEF";
		toolStripMenuDLLProducao.Click += toolStripMenuDLLProducao_Click;
		// 
		// AppWindow
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(456, 305);
		ControlBox = false;
		Controls.Add(groupBox1);
		Controls.Add(pctBox);
		FormBorderStyle = FormBorderStyle.None;
		Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		Margin = new Padding(4, 3, 4, 3);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "AppWindow";
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Funções Adm";
		FormClosing += AppWindow_FormClosing;
		FormClosed += AppWindow_FormClosed;
		Load += AppWindow_Load;
		SizeChanged += AppWindow_SizeChanged;
		VisibleChanged += AppWindow_VisibleChanged;
		contextMenuStrip.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)pctBox).EndInit();
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		ResumeLayout(false);
	}
}
