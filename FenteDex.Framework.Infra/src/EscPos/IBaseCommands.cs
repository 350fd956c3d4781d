/*
 * Exposes the ESC and GS prefix bytes that ESC/POS commands begin with.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    public interface IBaseCommands
    {
        byte ESC { get; }

        byte GS { get; }
    }
}
