/*
 * Service-status contract whose update call takes a message and optional backup details, which
 * default to null.
 */
using FenteDex.Framework.Infra.DataContracts;

namespace FenteDex.Framework.Infra.Contracts
{
    public interface IServiceInfoSolravik
    {
        bool IsDesativado { get; }

        ApplicationData AppData { get; }

        void AtualizaInformacoesServico(string mensagem, ModuleBackup moduleBackup = null);
    }
}
