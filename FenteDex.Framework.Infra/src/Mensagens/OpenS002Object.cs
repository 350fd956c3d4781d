/*
 * A GenericMessage whose Content is the IS002Metadata passed to its constructor; the Objeto and
 * Modo properties are separate and are not set by it.
 */
using GalaSoft.MvvmLight.Messaging;
using FenteDex.Framework.Infra.Contratos;

namespace FenteDex.Framework.Infra.Mensagens
{
    public class OpenS002Object : GenericMessage<IS002Metadata>
    {
        public OpenS002Object(IS002Metadata S002) : base(S002)
        {
        }

        public IS002Metadata Objeto { get; set; }
        public ShowMode Modo { get; set; }
    }
}
