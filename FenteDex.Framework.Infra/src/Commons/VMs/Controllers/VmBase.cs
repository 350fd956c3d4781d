using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Commons.VMs.Controllers
{
    /// <summary>
    /// Base of the view models and controllers: property-change notice, the busy cursor the view
    /// binds to, and a confirmation asked of the view through the messenger. The view answers by
    /// calling SendMessageCallback, which leaves the answer in CallbackReceived.
    /// </summary>
    public class VmBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Cursor Cursor { get; set; }

        public string CallbackReceived { get; set; }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clears the last answer, then sends the question under the given token.
        /// </summary>
        public void SendMessage(string message, string token)
        {
            CallbackReceived = null;
            Messenger.Default.Send(new NotificationMessageAction<string>(message, SendMessageCallback), token);
        }

        public void SendMessageCallback(string result)
        {
            CallbackReceived = result;
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// The view's save button: runs _save while CanSave holds.
        /// </summary>
        public ICommand SaveCommand => _saveCommand ??= new RelayCommand(_save, () => CanSave);

        protected virtual void _save() { }

        protected virtual bool CanSave => true;
    }
}
