/*
 * Builds single printer commands in the ESC/POS style as byte arrays: BaseCommands supplies the
 * prefix bytes ESC (27) and GS (29), and each CharacterCommands method returns a new array made of
 * a prefix, an ASCII command letter and, for most, one parameter byte. No state is kept, so the
 * methods can be called in any order and their results joined into whatever stream the caller
 * prints.
 */
namespace FenteDex.Framework.Infra.EscPos
{
  public abstract class BaseCommands : IBaseCommands
  {
    public byte ESC => 27;
    public byte GS => 29;
  }

  public class CharacterCommands : BaseCommands, ICharacterCommands
  {
    public byte[] BoldOff()
    {
      return new byte[] { ESC, (byte)'E', 0 };
    }

    public byte[] BoldOn()
    {
      return new byte[] { ESC, (byte)'E', 1 };
    }

    /// <summary>
    /// The only command here with no prefix and no parameter: a single byte, 24.
    /// </summary>
    public byte[] CancelPrint()
    {
      return new byte[] { 24 };
    }

    /// <summary>
    /// Emits the same three bytes as SetCharCode. The int is cast to byte, so only its low 8 bits
    /// survive; 257 is sent as 1, and the same holds for every int parameter in this class.
    /// </summary>
    public byte[] CharSet(int n)
    {
      return new byte[] { ESC, (byte)'t', (byte)n };
    }

    public byte[] DoubleStrikeOff()
    {
      return new byte[] { ESC, (byte)'G', 0 };
    }

    public byte[] DoubleStrikeOn()
    {
      return new byte[] { ESC, (byte)'G', 1 };
    }

    public byte[] PrintMode(int n)
    {
      return new byte[] { ESC, (byte)'!', (byte)n };
    }

    /// <summary>
    /// Sends GS 'B' n.
    /// </summary>
    public byte[] ReverseWBOff()
    {
      return new byte[] { GS, (byte)'B', 0 };
    }

    public byte[] ReverseWBOn()
    {
      return new byte[] { GS, (byte)'B', 1 };
    }

    public byte[] Rotate90Off()
    {
      return new byte[] { ESC, (byte)'V', 0 };
    }

    public byte[] Rotate90On()
    {
      return new byte[] { ESC, (byte)'V', 1 };
    }

    public byte[] SelectFont(int n)
    {
      return new byte[] { ESC, (byte)'M', (byte)n };
    }

    public byte[] SetCharCode(int n)
    {
      return new byte[] { ESC, (byte)'t', (byte)n };
    }

    public byte[] SetColor(int n)
    {
      return new byte[] { ESC, (byte)'r', (byte)n };
    }

    /// <summary>
    /// The enum's numeric value becomes the parameter byte, so the enum_Alignment values must match
    /// what the printer expects after ESC 'a'.
    /// </summary>
    public byte[] SetAlignment(Enums.EscPos.enum_Alignment n)
    {
      return new byte[] { ESC, (byte)'a', (byte)n };
    }

    public byte[] Size(int n)
    {
      return new byte[] { GS, (byte)'!', (byte)n };
    }

    public byte[] SmoothOff()
    {
      return new byte[] { GS, (byte)'b', 0 };
    }

    public byte[] SmoothOn()
    {
      return new byte[] { GS, (byte)'b', 1 };
    }

    public byte[] Spacing(int n)
    {
      return new byte[] { ESC, (byte)' ', (byte)n };
    }

    public byte[] UnderLineOff()
    {
      return new byte[] { ESC, (byte)'-', 0 };
    }

    public byte[] UnderLineOn()
    {
      return new byte[] { ESC, (byte)'-', 1 };
    }

    public byte[] UpSideDownOff()
    {
      return new byte[] { ESC, (byte)'{', 0 };
    }

    public byte[] UpSideDownOn()
    {
      return new byte[] { ESC, (byte)'{', 1 };
    }
  }
}
