using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// Installs or removes the certificate chains (VmTools of the tools window), after asking.
    /// </summary>
    public partial class w_Certificados : Window
    {
        public w_Certificados(VmTools vm)
        {
            InitializeComponent();
            DataContext = vm;
            WindowMessages.Confirm(this, "Validacao");
        }
    }
}
