/*
 * WPF user control whose content and behavior come from its XAML markup, with no logic added in
 * code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// Interaction logic for uc_msgbox.xaml
    /// </summary>
    public partial class uc_msgbox : UserControl
    {
        public uc_msgbox()
        {
            // Builds the visual tree declared in that markup.
            InitializeComponent();
        }

    }
}
