namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Line Spacing / Paper Feed Amount Setting
    /// </summary>
    public interface ILineSpacingCommands
    {
        byte[] DefaultSpace();

        /// <summary>
        /// DefaultSpace resets whatever SetLineSpace changed.
        /// </summary>
        byte[] SetLineSpace(int n);
    }
}
