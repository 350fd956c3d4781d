using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// The DFe tools (VmTools): each button opens its tool's window; the certificate chains
    /// window works on this same view model.
    /// </summary>
    public partial class w_Tools : Window
    {
        public w_Tools()
        {
            InitializeComponent();
            var vm = new VmTools();
            DataContext = vm;
            WindowMessages.Register(this, vm);
            WindowMessages.On(this, "_DFe_Tools_Sat", () => new w_Sat { Owner = this }.ShowDialog());
            WindowMessages.On(this, "_DFe_Tools_UpdateCertificate", () => new w_Certificados(vm) { Owner = this }.ShowDialog());
            WindowMessages.On(this, "_DFe_Tools_AssistenteXml", () => new w_XmlImport { Owner = this }.ShowDialog());
            WindowMessages.On(this, "_DFe_Tools_Inutilizacoes", () => new w_Inutilizacao { Owner = this }.ShowDialog());
        }

        private void ChaveAcesso_Click(object sender, RoutedEventArgs e) => new w_GenerateKeyAcess { Owner = this }.ShowDialog();
    }
}
