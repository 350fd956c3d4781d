using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_qrcode.xaml
    /// </summary>
    public partial class uc_qrcode : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the print, copy-text and copy-image buttons; no handlers are
        /// wired in code.
        /// </summary>
        public uc_qrcode()
        {
            InitializeComponent();
        }
    }
}
