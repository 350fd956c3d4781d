/*
 * WPF user control defined by its XAML markup; the code-behind adds nothing beyond construction.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_wallet_select.xaml
    /// </summary>
    public partial class uc_wallet_select : UserControl
    {

        public uc_wallet_select()
        {
            // Loads the markup so its named elements exist once construction ends.
            InitializeComponent();
        }



    }
}
