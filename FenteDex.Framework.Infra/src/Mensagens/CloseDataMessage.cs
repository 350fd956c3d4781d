/*
 * Declares an empty subclass of the MvvmLight Messenger that adds no members.
 */
using GalaSoft.MvvmLight.Messaging;

namespace FenteDex.Framework.Infra.Mensagens
{
    public class CloseDataMessage : Messenger
    { }
}
