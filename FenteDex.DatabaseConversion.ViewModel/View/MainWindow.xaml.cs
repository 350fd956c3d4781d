using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FenteDex.DatabaseConversion.ViewModel;
using GalaSoft.MvvmLight.Command;
using static FenteDex.DatabaseConversion.Library.Resources;

namespace FenteDex.DatabaseConversion.View
{
    /// <summary>
    /// The conversion wizard: start, source program and database type, source credentials,
    /// BeltaDex credentials, conversion. The view model does the work of the page being left
    /// (saves the choice or the credentials, starts the import on the last page); WPF runs a
    /// button's Click before its Command, so the page moves once the command has run. Leaving a
    /// credentials page needs a connection to that database. The window stays open while the
    /// import runs.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly VM_ViewController vm = new VM_ViewController();
        private readonly EventHandler requery;

        public MainWindow()
        {
            InitializeComponent();
            cboSistema.ItemsSource = Enum.GetNames(typeof(Enum_Program));
            cboTipo.ItemsSource = Enum.GetNames(typeof(Enum_BD));
            DataContext = vm;
            // The view model's RelayCommands do not follow WPF's requery by themselves.
            requery = (s, e) => { ((RelayCommand)vm.Avancar).RaiseCanExecuteChanged(); ((RelayCommand)vm.Voltar).RaiseCanExecuteChanged(); };
            CommandManager.RequerySuggested += requery;
            Show(EnumPosition.Inicial);
        }

        private void Show(EnumPosition position)
        {
            vm.CurrentPosition = position;
            foreach (var page in pages.Children.Cast<UIElement>())
                page.Visibility = pages.Children.IndexOf(page) == (int)position ? Visibility.Visible : Visibility.Collapsed;
            var origem = new UIElement[] { origemFirebird, origemOracle, origemPostgres, origemSqlServer };
            foreach (var group in origem)
                group.Visibility = Array.IndexOf(origem, group) == vm.FileCommon.Tipo_BancoDados ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Avancar_Click(object sender, RoutedEventArgs e) => Dispatcher.BeginInvoke(new Action(Next));

        private void Next()
        {
            var position = vm.CurrentPosition;
            if (position == EnumPosition.Conversao)
                btnAvancar.Visibility = Visibility.Collapsed;
            else if ((position != EnumPosition.CampoOrigemCredenciais || vm.CanConnect_Origem())
                && (position != EnumPosition.CampoDestinoCredenciais || vm.CanConnect_Destino()))
                Show(position + 1);
        }

        private void Voltar_Click(object sender, RoutedEventArgs e) => Show(vm.CurrentPosition - 1);

        private void Fechar_Click(object sender, RoutedEventArgs e) => Close();

        protected override void OnClosing(CancelEventArgs e) => e.Cancel = vm.bEmExecucao;
    }
}
