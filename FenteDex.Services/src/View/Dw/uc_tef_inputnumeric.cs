/*
 * WPF user control whose layout and bindings live in its XAML markup, with no logic added in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_tef_inputnumeric.xaml
    /// </summary>
    public partial class uc_tef_inputnumeric : UserControl
    {
        public uc_tef_inputnumeric()
        {
            // Creates the elements declared in the markup.
            InitializeComponent();
        }



    }
}
