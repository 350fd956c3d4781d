/*
 * Builds positioning and page-mode commands as raw byte arrays that each start with ESC; every int
 * argument is cast to byte, so only its low 8 bits are sent.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    public class PositonCommands : BaseCommands, IPositionCommands
    {
        /// <summary>
        /// Each coordinate and size arrives already split into low and high bytes; for example x =
        /// 300 is passed as xL = 44, xH = 1.
        /// </summary>
        public byte[] ConfigurePage(
            int xL,
            int xH,
            int yL,
            int yH,
            int dxL,
            int dxH,
            int dyL,
            int dyH)
        {
            return new byte[10]
            {
                ESC,
                87,
                (byte) xL,
                (byte) xH,
                (byte) yL,
                (byte) yH,
                (byte) dxL,
                (byte) dxH,
                (byte) dyL,
                (byte) dyH
            };
        }

        public byte[] PrintDirection(int n = 0) => new byte[3]
        {
            ESC,
            84,
            (byte) n
        };

        public byte[] SetPageMode() => new byte[2] { ESC, 76 };

        public byte[] SetStandardMode() => new byte[2] { ESC, 83 };
    }
}
