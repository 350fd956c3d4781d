/*
 * Asks for an access password in a WPF dialog and checks it through
 * ValidateAccess.ValidateAccessPass when OK is clicked. Empty or rejected input shows a warning
 * and keeps the dialog open.
 */
using System.Windows;

namespace FenteDex.Framework.Security.Controls
{
    public partial class windowValidateAccess
    {
        public windowValidateAccess()
        {
            InitializeComponent();
            passwordBoxSenhaAcesso.Focus();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.passwordBoxSenhaAcesso.Password))
            {
                e.Handled = true;
                MessageBox.Show("É necessário informar uma senha!", "FenteDex - Security", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (!ValidateAccess.ValidateAccessPass(this.passwordBoxSenhaAcesso.Password))
            {
                e.Handled = true;
                MessageBox.Show("Senha informada inválida", "FenteDex - Security", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Setting DialogResult to true closes a dialog opened with ShowDialog, which then
            // returns true to its caller.
            this.DialogResult = true;
        }
    }
}
