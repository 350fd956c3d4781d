using System.Windows;
using FenteDex.Services.ViewModel.DFe;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// The XML assistant (VmXmlImport): checks a folder, a period or access keys, then corrects the faults found.
    /// </summary>
    public partial class w_XmlImport : Window
    {
        public w_XmlImport()
        {
            InitializeComponent();
            var vm = new VmXmlImport();
            DataContext = vm;
            WindowMessages.Register(this, vm);
        }
    }
}
