/*
 * WPF user control defined entirely by its XAML markup; the code-behind holds only the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_search.xaml
    /// </summary>
    public partial class uc_search : UserControl
    {
        public uc_search()
        {
            // Loads the markup and connects its named elements.
            InitializeComponent();
        }
    }
}
