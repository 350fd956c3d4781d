using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// The SAT device (VmSat): its settings, the device commands and their exchanges (TxRx). The
    /// network and activation code commands open their dialogs on this view model.
    /// </summary>
    public partial class w_Sat : Window
    {
        public w_Sat()
        {
            InitializeComponent();
            var vm = new VmSat();
            DataContext = vm;
            WindowMessages.Register(this, vm);
            WindowMessages.On(this, "ConfigurarRede", () => new w_SatRede { DataContext = vm, Owner = this }.ShowDialog());
            WindowMessages.On(this, "TrocaCodigoAtivacao", () => new w_SatCodigoAtivacao { DataContext = vm, Owner = this }.ShowDialog());
        }
    }
}
