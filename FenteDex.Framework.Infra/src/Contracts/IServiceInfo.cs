namespace FenteDex.Framework.Infra.Contracts
{
    public interface IServiceInfo
    {
        bool IsDesativado { get; }

        ApplicationData AppData { get; }

        /// <summary>
        /// Takes no arguments, unlike the Solravik variant, which passes a message and backup data.
        /// </summary>
        void AtualizaInformacoesServico();
    }
}
