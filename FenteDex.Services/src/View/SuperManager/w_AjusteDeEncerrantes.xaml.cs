/*
 * Opens the nozzle total correction window and binds a new VmAjusteDeEncerrantes. It asks the
 * "Ajuste_Save" question in a box, and it shows a notice when "Ajuste_Concluido" arrives.
 */
using System.Windows;
using FenteDex.Services.ViewModel.SuperManager;

namespace FenteDex.Services.View.SuperManager
{
    /// <summary>
    /// Corrects the nozzle totals (VmAjusteDeEncerrantes), after asking.
    /// </summary>
    public partial class w_AjusteDeEncerrantes : Window
    {
        public w_AjusteDeEncerrantes()
        {
            InitializeComponent();
            var vm = new VmAjusteDeEncerrantes();
            DataContext = vm;
            WindowMessages.Register(this, vm);
            // The question box returns "OK" only when the user clicks OK, and "Cancel" otherwise,
            // including when the box is closed.
            WindowMessages.Confirm(this, "Ajuste_Save");
            WindowMessages.On(this, "Ajuste_Concluido", () => MessageBox.Show(this, "Encerrante(s) ajustado(s)!", Title));
        }
    }
}
