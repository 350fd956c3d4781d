using System.Windows;
using FenteDex.Framework.Infra.Mensagens;
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Services.View
{
    /// <summary>
    /// What a window answers for its view model (the messenger token): notices and errors shown in
    /// a message box, HandlingClose closes the window. The registrations end when it closes.
    /// </summary>
    public static class WindowMessages
    {
        public static void Register(Window window, object viewModel)
        {
            Messenger.Default.Register<NotificationMessage>(window, viewModel, m =>
                window.Dispatcher.Invoke(() => MessageBox.Show(window, m.Notification, window.Title, MessageBoxButton.OK, MessageBoxImage.Information)));
            Messenger.Default.Register<ErrorHandlingMessage>(window, viewModel, m =>
                window.Dispatcher.Invoke(() => MessageBox.Show(window, m.Content, m.Notification ?? window.Title, MessageBoxButton.OK, MessageBoxImage.Error)));
            Messenger.Default.Register<HandlingClose>(window, viewModel, m => window.Dispatcher.Invoke(window.Close));
            window.Closed += (s, e) => Messenger.Default.Unregister(window);
        }
    }
}
