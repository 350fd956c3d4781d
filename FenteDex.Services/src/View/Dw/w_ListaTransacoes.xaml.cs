/*
 * Opens the transaction list window: it builds and binds its view model, routes the view model's
 * messages through WindowMessages, and keeps the form controller's IsOpenView true while the
 * window is open.
 */
using System.Windows;
using FenteDex.Framework.CommonsBase;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// The list of transactions by period and source (vm_ListaTransacoes).
    /// </summary>
    public partial class w_ListaTransacoes : Window
    {
        public vm_ListaTransacoes _Lista { get; }

        public w_ListaTransacoes(BaseController_Form baseCtrl)
        {
            InitializeComponent();
            _Lista = new vm_ListaTransacoes();
            DataContext = _Lista;
            WindowMessages.Register(this, _Lista);
            baseCtrl.IsOpenView = true;
            // Clears the flag only on close, so a window hidden without closing keeps IsOpenView
            // true.
            Closed += (s, e) => baseCtrl.IsOpenView = false;
        }
    }
}
