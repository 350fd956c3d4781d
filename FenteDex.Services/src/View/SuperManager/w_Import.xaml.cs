using System.Windows;
using FenteDex.Services.ViewModel.SuperManager;
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Services.View.SuperManager
{
    /// <summary>
    /// Reads an automation log (VmImport), lists the fuelings the database lacks and inserts
    /// them, after asking.
    /// </summary>
    public partial class w_Import : Window
    {
        public w_Import()
        {
            InitializeComponent();
            var vm = new VmImport();
            DataContext = vm;
            WindowMessages.Register(this, vm);
            WindowMessages.Confirm(this, "Validacao_Log");
            WindowMessages.Confirm(this, "Inserção_Save");
            WindowMessages.On(this, "Inserção_Concluida", () => MessageBox.Show(this, "Abastecimento(s) inserido(s)!", Title));
            Messenger.Default.Register<NotificationMessage>(this, "Error_Handling", m => MessageBox.Show(this, m.Notification, Title, MessageBoxButton.OK, MessageBoxImage.Error));
        }
    }
}
