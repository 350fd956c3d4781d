using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FenteDex.DatabaseClear.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace FenteDex.DatabaseClear.View
{
    /// <summary>
    /// The clear wizard: connection, tables kept, summary, execution. WPF runs a button's Click
    /// before its Command, so the page moves first and the view model then does the work of the
    /// page entered (saves the connection, builds the summary, starts the clear). Leaving the
    /// first page needs a connection that lists the tables. The window stays open while the clear
    /// runs.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly VM_ViewController vm = new VM_ViewController();
        private readonly EventHandler requery;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = vm;
            // The view model's RelayCommands do not follow WPF's requery by themselves.
            requery = (s, e) => { ((RelayCommand)vm.Avancar).RaiseCanExecuteChanged(); ((RelayCommand)vm.Voltar).RaiseCanExecuteChanged(); };
            CommandManager.RequerySuggested += requery;
            Show(EnumPosition.Origem);
        }

        private void Show(EnumPosition position)
        {
            vm.CurrentPosition = position;
            foreach (var page in pages.Children.Cast<UIElement>())
                page.Visibility = pages.Children.IndexOf(page) == (int)position ? Visibility.Visible : Visibility.Collapsed;
            btnAvancar.Visibility = position == EnumPosition.Execution ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Avancar_Click(object sender, RoutedEventArgs e)
        {
            if (vm.CurrentPosition == EnumPosition.Origem && !vm.CanConnect_Origem()) return;
            Show(vm.CurrentPosition + 1);
        }

        private void Voltar_Click(object sender, RoutedEventArgs e) => Show(vm.CurrentPosition - 1);

        private void Fechar_Click(object sender, RoutedEventArgs e) => Close();

        protected override void OnClosing(CancelEventArgs e) => e.Cancel = vm.bEmExecucao;
    }
}
