/*
 * A NotificationMessage carrying string content, where the notification text defaults to null when
 * it is omitted.
 */
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Mensagens
{
    public class ErrorHandlingMessage : NotificationMessage<string>
    {
        public ErrorHandlingMessage(string content, string notification = null) : base(content, notification)
        {
        }
    }
}
