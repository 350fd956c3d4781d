/*
 * Builds line-spacing commands: ESC 50 restores the default, ESC 51 n sets spacing n.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    public class LineSpacingCommands : BaseCommands, ILineSpacingCommands
    {
        public byte[] DefaultSpace() => new byte[] { ESC, 50 };

        public byte[] SetLineSpace(int n) => new byte[] { ESC, 51, (byte)n };
    }
}
