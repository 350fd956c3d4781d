using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interação lógica para uc_found.xam
    /// </summary>
    public partial class uc_found : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; buttonConfirma gets no handler here.
        /// </summary>
        public uc_found()
        {
            // Must run first, or buttonConfirma stays null.
            InitializeComponent();
        }
    }
}
