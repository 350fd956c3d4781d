/*
 * Builds print and paper-feed commands as byte arrays; every n argument is cast to byte, so values
 * above 255 wrap, 260 becoming 4.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    public class PrintCommands : BaseCommands, IPrintCommands
    {
        /// <summary>
        /// Single bytes 13 and 10 are the ASCII carriage return and line feed.
        /// </summary>
        public byte[] CarrigeReturn() => new byte[] { 13 };

        public byte[] LineFeed() => new byte[] { 10 };

        /// <summary>
        /// GS 86 followed by 66 selects cutting after a feed of n units, rather than an immediate
        /// cut.
        /// </summary>
        public byte[] PartialCutAfterFeed(int n) => new byte[4]
        {
            GS,
            86,
            66,
            (byte) n
        };

        public byte[] PrintDataPM() => new byte[2] { ESC, 12 };

        /// <summary>
        /// Same byte 12 as PrintDataPM but without the leading ESC.
        /// </summary>
        public byte[] PrintDataPMandExit() => new byte[1] { 12 };

        public byte[] PrintFeed(int n) => new byte[3]
        {
            ESC,
            74,
            (byte) n
        };

        public byte[] PrintFeedLines(int n) => new byte[3]
        {
            ESC,
            100,
            (byte) n
        };

        public byte[] PrintFeedLinesReverse(int n) => new byte[3]
        {
            ESC,
            101,
            (byte) n
        };

        public byte[] PrintFeedReverse(int n) => new byte[3]
        {
            ESC,
            75,
            (byte) n
        };
    }
}
