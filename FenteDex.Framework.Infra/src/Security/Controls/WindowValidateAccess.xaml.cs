/*
 * Code-behind of a password dialog: it focuses the password box when built, and the OK button
 * accepts only a non-empty password that ValidateAccess.ValidateAccessPass approves, then sets
 * DialogResult to true.
 */
using System.Windows;

namespace FenteDex.Framework.Infra.Security.Controls;

/// <summary>
/// Interaction logic for WindowValidateAccess.xaml
/// </summary>
public partial class windowValidateAccess : Window
{
    public windowValidateAccess()
    {
        this.InitializeComponent();
        this.passwordBoxSenhaAcesso.Focus();
    }

    private void buttonOK_Click(object sender, RoutedEventArgs e)
    {

        if(string.IsNullOrEmpty(this.passwordBoxSenhaAcesso.Password))
        {
            e.Handled = true;

            MessageBox.Show("É necessário informar uma senha!", "FenteDex - Security", MessageBoxButton.OK, MessageBoxImage.Warning);

            return;
        }


        // On an empty or rejected password the method returns without setting DialogResult, so the
        // window stays open for another try.
        if(!ValidateAccess.ValidateAccessPass(this.passwordBoxSenhaAcesso.Password))
        {
            e.Handled = true;

            MessageBox.Show("Senha informada inválida", "FenteDex - Security", MessageBoxButton.OK, MessageBoxImage.Warning);

            return;
        }


        this.DialogResult = true;
    }
}
