using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_tef_menu.xaml
    /// </summary>
    public partial class uc_tef_menu : UserControl
    {
        /// <summary>
        /// listBoxMenu starts empty after InitializeComponent; this constructor adds no items.
        /// </summary>
        public uc_tef_menu()
        {
            InitializeComponent();
        }
    }
}
