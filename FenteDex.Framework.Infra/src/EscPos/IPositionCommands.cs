/*
 * Page mode and positioning commands; ConfigurePage takes separate low and high values for each of
 * four coordinates.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Absolute Print Position Commands
    /// </summary>
    public interface IPositionCommands
    {
        byte[] ConfigurePage(int xL, int xH, int yL, int yH, int dxL, int dxH, int dyL, int dyH);

        byte[] PrintDirection(int n = 0);

        byte[] SetPageMode();

        byte[] SetStandardMode();
    }
}
