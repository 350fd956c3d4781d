/*
 * Same shape as HandlingClose: empty content and empty notification text, so receivers tell it
 * apart by type alone.
 */
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Mensagens
{

    public class HandlingCloseError : NotificationMessage<string>
    {
        public HandlingCloseError() : base(string.Empty, string.Empty)
        {
        }
    }
}
