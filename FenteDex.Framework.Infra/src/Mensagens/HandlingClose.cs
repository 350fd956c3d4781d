/*
 * An MVVM Light notification message whose content and notification text are both empty, so only
 * its type carries meaning.
 */
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Mensagens
{

    public class HandlingClose : NotificationMessage<string>
    {
        public HandlingClose() : base(string.Empty, string.Empty)
        {
        }
    }
}
