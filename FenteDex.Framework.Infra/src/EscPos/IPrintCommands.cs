/*
 * Print and paper-feed commands. The int argument of each feed or cut method sets the amount, and
 * the Reverse variants feed backward.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Print Commands
    /// </summary>
    public interface IPrintCommands
    {
        byte[] CarrigeReturn();

        byte[] LineFeed();

        byte[] PartialCutAfterFeed(int n);

        byte[] PrintDataPM();

        byte[] PrintDataPMandExit();

        byte[] PrintFeed(int n);

        byte[] PrintFeedLines(int n);

        byte[] PrintFeedLinesReverse(int n);

        byte[] PrintFeedReverse(int n);
    }
}
