using System.Windows;

namespace FenteDex.Services.View.DFe
{
    /// <summary>
    /// The SAT activation code change (VmSat of the SAT window); closes when the device has it.
    /// </summary>
    public partial class w_SatCodigoAtivacao : Window
    {
        public w_SatCodigoAtivacao()
        {
            InitializeComponent();
            WindowMessages.On(this, "CloseMe", Close);
        }
    }
}
