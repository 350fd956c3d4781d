using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// Queues invoice numbers to be voided (VmInutilizacao).
    /// </summary>
    public partial class w_Inutilizacao : Window
    {
        public w_Inutilizacao()
        {
            InitializeComponent();
            var vm = new VmInutilizacao();
            DataContext = vm;
            WindowMessages.Register(this, vm);
        }
    }
}
