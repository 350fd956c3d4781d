using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_tef_wait.xaml
    /// </summary>
    public partial class uc_tef_wait : UserControl
    {
        /// <summary>
        /// The XAML is an empty Grid, so this control shows nothing by itself.
        /// </summary>
        public uc_tef_wait()
        {
            InitializeComponent();
        }

    }
}
