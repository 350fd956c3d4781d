/*
 * Read-only metadata with a Guid S001_Id of the same type as IS001Metadata.Id, plus a string id,
 * location, assembly and namespace names and an Ativo flag.
 */
namespace FenteDex.Framework.Infra.Contratos
{
    using System;

    public interface IS002Metadata
    {
        Guid S001_Id { get; }

        string S002_Id { get; }

        string Tipo { get; }


        string Uri { get; }

        string Nome { get; }

        string ToolTip { get; }

        string Assembly { get; }

        string Namespace { get; }

        bool Ativo { get; }
    }
}
