/*
 * WPF user control defined by its XAML markup; the constructor is its only code.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_tef_inputstring.xaml
    /// </summary>
    public partial class uc_tef_inputstring : UserControl
    {
        public uc_tef_inputstring()
        {
            // Builds the control's element tree from the markup.
            InitializeComponent();
        }

    }
}
