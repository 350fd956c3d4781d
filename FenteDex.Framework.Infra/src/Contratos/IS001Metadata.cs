/*
 * Read-only metadata record keyed by a Guid, with name, version and text fields.
 */
namespace FenteDex.Framework.Infra.Contratos
{
    using System;

    public interface IS001Metadata
    {
        Guid Id { get; }

        string Nome { get; }

        string Sigla { get; }

        string Sobre { get; }

        string Versao { get; }
    }
}
