/*
 * WPF user control whose content is declared in XAML, with no extra logic in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_wallet_push.xaml
    /// </summary>
    public partial class uc_wallet_push : UserControl
    {
        public uc_wallet_push()
        {
            // Instantiates the elements that the markup declares.
            InitializeComponent();
        }
    }
}
