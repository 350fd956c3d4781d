using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// Builds an access key from the model, date and numbers (VmGenerateKeyAcess).
    /// </summary>
    public partial class w_GenerateKeyAcess : Window
    {
        public w_GenerateKeyAcess()
        {
            InitializeComponent();
            var vm = new VmGenerateKeyAcess();
            DataContext = vm;
            WindowMessages.Register(this, vm);
        }
    }
}
