using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FenteDex.Framework.Infra.Mensagens;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;

namespace FenteDex.Services.View
{
    /// <summary>
    /// What a window answers for its view model (the messenger token): notices and errors shown in
    /// a message box, HandlingClose closes the window. The registrations end when it closes.
    /// The view models' RelayCommands do not follow WPF's requery, so each requery raises their
    /// CanExecuteChanged; the UI dispatcher is handed to DispatcherHelper for their worker threads.
    /// </summary>
    public static class WindowMessages
    {
        public static void Register(Window window, object viewModel)
        {
            DispatcherHelper.Initialize();
            Messenger.Default.Register<NotificationMessage>(window, viewModel, m =>
                window.Dispatcher.Invoke(() => MessageBox.Show(window, m.Notification, window.Title, MessageBoxButton.OK, MessageBoxImage.Information)));
            Messenger.Default.Register<ErrorHandlingMessage>(window, viewModel, m =>
                window.Dispatcher.Invoke(() => MessageBox.Show(window, m.Content, m.Notification ?? window.Title, MessageBoxButton.OK, MessageBoxImage.Error)));
            Messenger.Default.Register<HandlingClose>(window, viewModel, m => window.Dispatcher.Invoke(window.Close));
            EventHandler requery = (s, e) =>
            {
                foreach (var command in viewModel.GetType().GetProperties().Where(p => p.PropertyType == typeof(ICommand)).Select(p => p.GetValue(viewModel)))
                    command?.GetType().GetMethod("RaiseCanExecuteChanged")?.Invoke(command, null);
            };
            CommandManager.RequerySuggested += requery;
            window.Closed += (s, e) => { Messenger.Default.Unregister(window); CommandManager.RequerySuggested -= requery; };
        }

        /// <summary>
        /// Runs the action when a view model sends the token (the windows it opens, a close).
        /// </summary>
        public static void On(Window window, string token, Action action)
        {
            Messenger.Default.Register<Messenger>(window, token, m => action(), true);
            window.Closed += (s, e) => Messenger.Default.Unregister(window);
        }

        /// <summary>
        /// Asks the question sent under the token; the view model reads "OK" as the yes.
        /// </summary>
        public static void Confirm(Window window, string token)
        {
            Messenger.Default.Register<NotificationMessageAction<string>>(window, token, m =>
                m.Execute(MessageBox.Show(window, m.Notification, window.Title, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK ? "OK" : "Cancel"), true);
            window.Closed += (s, e) => Messenger.Default.Unregister(window);
        }
    }
}
