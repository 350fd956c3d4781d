/*
 * A NotificationMessageWithCallback subclass whose constructor passes sender, target, notification
 * and callback unchanged to the base class.
 */
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Mensagens
{
    public class DeleteDataMessage : NotificationMessageWithCallback
    {
        public DeleteDataMessage(object sender, object target, string notification, System.Delegate callback) : base(sender, target, notification, callback)
        {
        }
    }
}
