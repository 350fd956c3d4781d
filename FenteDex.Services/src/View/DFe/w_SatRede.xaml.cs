using System.Windows;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// The SAT network settings (VmSat of the SAT window); closes when the device has them.
    /// </summary>
    public partial class w_SatRede : Window
    {
        public w_SatRede()
        {
            InitializeComponent();
            WindowMessages.On(this, "CloseMe", Close);
        }
    }
}
