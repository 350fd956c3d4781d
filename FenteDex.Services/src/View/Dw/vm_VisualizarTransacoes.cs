/*
 * Shows a single transaction given by the caller and lets the user save it to the transaction
 * file, reporting success or the exception message through the default Messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Input;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.CommonsBase.Commons.Extensions;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using System;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Services.View.Dw
{
	public class vm_VisualizarTransacoes : _vm_baseWallet
	{
		private RelayCommand<object> commandSave;
		public ICommand Save
		{
			get
			{
				return commandSave ??
					(commandSave = new RelayCommand<object>(param =>
					{
						this._Save();
					}));
			}
		}

		public Proxy_Transacoes TransacaoSelecionada { get; set; }
		public bool IsAcceptCancel { get; set; }

		public vm_VisualizarTransacoes(Proxy_Transacoes transacao)
		{
			this.TransacaoSelecionada = transacao; OnPropertyChanged("TransacaoSelecionada");
            // Cancelling is allowed only while the transaction is still Processada.
            IsAcceptCancel = transacao.eStatus == enum_DW_Status.Processada; OnPropertyChanged("IsAcceptCancel");
		}
		/// <summary>
		/// Shows the wait cursor while writing and restores the arrow in finally, so it comes back
		/// even when saving throws; a failure is sent as ErrorHandlingMessage instead of being
		/// rethrown.
		/// </summary>
		private void _Save()
		{
			try
			{
				Cursor = Cursors.Wait;
				OnPropertyChanged("Cursor");
				FenteDex.Framework.InfraStandard.Commons.Utility_Events.SaveFileTransaction(TransacaoSelecionada);
				Messenger.Default.Send(new NotificationMessage("Salvo com Sucesso!"), this);
			}
			catch (System.Exception e)
			{
				Messenger.Default.Send(new ErrorHandlingMessage(e.Message), this);
			}
			finally
            {
                Cursor = Cursors.Arrow;
                OnPropertyChanged("Cursor");
            }
		}
	}
}
