/*
 * Lists the suite's Windows services that exist on this machine and lets the user start or stop
 * the selected one, or stop all of them. Every command goes through one BaseController created
 * with the window.
 */
using System;
using System.Linq;
using System.Windows;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Services.View
{
    /// <summary>
    /// Starts and stops the suite's Windows services ("FenteDex." + description of each
    /// Service_* member) that exist on this machine.
    /// </summary>
    public partial class window_ServiceHandle : Window
    {
        private readonly BaseController _controller = new BaseController();

        /// <summary>
        /// The eServiceOrApp argument is not read here; the list covers every service member
        /// whatever it is.
        /// </summary>
        public window_ServiceHandle(enum_ServiceOrApp eServiceOrApp)
        {
            InitializeComponent();
            // Names are built from each enum member whose name starts with "Service_", as
            // "FenteDex." plus its description. Distinct drops members that share a description,
            // and Service_DoesExist keeps only the names it accepts.
            listServices.ItemsSource = Enum.GetValues(typeof(enum_ServiceOrApp)).Cast<enum_ServiceOrApp>()
                .Where(a => a.ToString().StartsWith("Service_"))
                .Select(a => "FenteDex." + a.GetEnumDescription())
                .Distinct()
                .Where(_controller.Service_DoesExist)
                .ToList();
        }

        private void Command(BaseController.enum_StatesSvc operation)
        {
            // Does nothing when no row is selected. The list index is passed along with the name.
            if (listServices.SelectedItem is string service)
                _controller.Service_SetCommand(service, operation, listServices.SelectedIndex);
        }

        private void Iniciar_Click(object sender, RoutedEventArgs e) => Command(BaseController.enum_StatesSvc.Iniciar);

        private void Parar_Click(object sender, RoutedEventArgs e) => Command(BaseController.enum_StatesSvc.Parar);

        /// <summary>
        /// Acts without any selection.
        /// </summary>
        private void PararTodos_Click(object sender, RoutedEventArgs e) => _controller.Service_StopAll();

        private void Fechar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
