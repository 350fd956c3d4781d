using System.Windows;
using FenteDex.Framework.CommonsBase;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// One wallet payment (vm_Transacoes_Wallet). The client reads _Transacao after the window
    /// closes; while it is open the client's timers stay idle (IsOpenView).
    /// </summary>
    public partial class w_TransacoesWallet : Window
    {
        public vm_Transacoes_Wallet _Transacao { get; }

        public w_TransacoesWallet(BaseController_Form baseCtrl, decimal value, int idOperadora, int idBanco)
        {
            InitializeComponent();
            _Transacao = new vm_Transacoes_Wallet(value, idOperadora, idBanco);
            DataContext = _Transacao;
            WindowMessages.Register(this, _Transacao);
            baseCtrl.IsOpenView = true;
            // Closed while the charge still waits for payment: the view model's next status tick
            // queues it for the client's refund retries (a finished charge has stopped its ticks).
            Closed += (s, e) => { baseCtrl.IsOpenView = false; _Transacao.IsFinalizarOperacao = true; };
        }
    }
}
