namespace FenteDex.Framework.Infra.Mensagens
{
    /// <summary>
    /// Mostragem das mensagens
    /// </summary>
    /// <remarks></remarks>
    public enum ShowMode
    {
        Normal = 0,
        /// <summary>
        /// Explicit values keep the numbers stable.
        /// </summary>
        Modal = 1
    }
}
