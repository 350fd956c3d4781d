/*
 * Each member returns the raw byte sequence for one character or style command and sends nothing
 * itself. Most styles come as On/Off pairs, and the int-taking setters pass their argument as the
 * command parameter.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Character Expansion and Style Setting Commands
    /// </summary>
    public interface ICharacterCommands
    {
        byte[] BoldOn();

        byte[] BoldOff();

        byte[] CancelPrint();

        byte[] CharSet(int n);

        byte[] DoubleStrikeOff();

        byte[] DoubleStrikeOn();

        byte[] PrintMode(int n);

        byte[] ReverseWBOff();

        byte[] ReverseWBOn();

        byte[] Rotate90Off();

        byte[] Rotate90On();

        byte[] SelectFont(int n);

        byte[] SetCharCode(int n);

        byte[] SetColor(int n);

        /// <summary>
        /// Takes enum_Alignment, unlike the other setters here, which take a raw int.
        /// </summary>
        byte[] SetAlignment(Enums.EscPos.enum_Alignment n);

        byte[] Size(int n);

        byte[] SmoothOff();

        byte[] SmoothOn();

        byte[] Spacing(int n);

        byte[] UnderLineOff();

        byte[] UnderLineOn();

        byte[] UpSideDownOn();

        byte[] UpSideDownOff();
    }
}
