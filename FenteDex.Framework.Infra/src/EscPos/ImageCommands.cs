/*
 * Turns an image into printer bytes by two routes. BufferImage2 rasterises the bitmap itself into
 * bands 24 pixels high, each sent as an ESC 42 bit-image command followed by a line feed.
 * BufferImage instead wraps pixel bytes from ImageHelper in two GS ( L blocks with size fields,
 * and WriteImageFromBuffer emits a further GS ( L block whose function byte is '2'. GetHeader
 * frames every such block.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FenteDex.Framework.Infra.EscPos
{
  public class ImageCommands : BaseCommands, IImageCommands
  {
    public byte[] BufferImage2(Image image, bool highDensity = true)
    {
      List<byte> output = new List<byte>();
      Bitmap bitmap = new Bitmap(image);

      string lineSpacingCommand;
      byte[] columnBytes;
      lineSpacingCommand = "\u001B3\n";
      // The three-character string only sizes columnBytes at three bytes, one per 8 of a column's
      // 24 rows; its contents are zeroed straight after.
      columnBytes = new byte[lineSpacingCommand.Length];
      for (int i = 0; (i < lineSpacingCommand.Length); i++)
      {
        columnBytes[i] = ((byte)lineSpacingCommand[i]);
      }
      columnBytes[0] = 0;
      columnBytes[1] = 0;
      columnBytes[2] = 0;
      byte[] bandHeader = new byte[] { ESC, 42, 0, 0, 0 };
      bandHeader[2] = 33;
      // Width goes out as low then high byte: 300 pixels gives 44 and 1.
      bandHeader[3] = (byte)(bitmap.Width % 0x100);
      bandHeader[4] = (byte)(bitmap.Width / 0x100);
      // Height / 24 + 1 bands: a height of 48 gives three, and the last lies wholly past the
      // bottom, so the guard below leaves all its bits unset.
      for (int j = 0; (j < ((bitmap.Height / 24) + 1)); j++)
      {
        output.AddRange(bandHeader);
        for (int k = 0; (k < bitmap.Width); k++)
        {
          for (int m = 0; (m < 24); m++)
          {
            int bandTop = j * 24;
            if (((bandTop + m) < bitmap.Height))
            {
              Color color = bitmap.GetPixel(k, j * 24 + m);
              // In low-density mode a pure-red-zero pixel is marked here and skips the threshold
              // test below, so its bit is added only once.
              if (!highDensity && color.R == 0)
                columnBytes[m / 8] += (byte)(128 >> m % 8);
              else if ((color.R <= 160 || color.G <= 160 || color.B <= 160))
              {
                // Row m sets bit 128 >> (m % 8) of byte m / 8, with the top row as the high bit; m
                // = 10 adds 32 to byte 1.
                columnBytes[m / 8] += (byte)(128 >> m % 8);
              }
            }
          }
          output.AddRange(columnBytes);
          columnBytes[0] = 0;
          columnBytes[1] = 0;
          columnBytes[2] = 0;
        }
        byte[] lineFeed = new byte[] { 10 };
        output.AddRange(lineFeed);
      }
      return output.ToArray();
    }

    public byte[] BufferImage(Image image)
    {
      ByteArrayBuilder builder = new ByteArrayBuilder();
      ImageHelper imageHelper = new ImageHelper();
      byte[] bytes = imageHelper.GetBytesFromBitmap2(image as System.Drawing.Bitmap);
      byte[] checkSumTag = new byte[] { (byte)'0', (byte)'1' };
      byte[] defineImageParams = new byte[] { (byte)'0', (byte)'p', (byte)'0', 0x01, 0x01, (byte)'1' };

      // Width and height are split into low and high bytes: 384 gives xL 128 and xH 1.
      byte xL = (byte)(image.Width);
      byte xH = (byte)(image.Width >> 8);
      byte yL = (byte)(image.Height);
      byte yH = (byte)(image.Height >> 8);

      builder.Append(GetHeader(checkSumTag.Length));
      builder.Append(checkSumTag);

      byte[] command = ByteSplicer.Combine(defineImageParams, new byte[] { xL, xH, yL, yH }, bytes);

      builder.Append(GetHeader(command.Length));
      builder.Append(command);

      return builder.ToArray();
    }

    public byte[] WriteImageFromBuffer()
    {
      ByteArrayBuilder builder = new ByteArrayBuilder();

      byte fn = (byte)'2';

      byte[] checkSumTag = new byte[] { (byte)'0', fn };

      builder.Append(GetHeader(checkSumTag.Length));
      builder.Append(checkSumTag);

      return builder.ToArray();
    }

    private byte[] GetHeader(int commandLength)
    {
      // Lays the length out little-endian, but only the two low bytes reach the header, so 300
      // becomes 44, 1 and a zero length leaves both at 0.
      var lengthBytes = new byte[4];
      var index = 0;
      while (commandLength > 0)
      {
        lengthBytes[index] = (byte)(commandLength & 255);
        commandLength >>= 8;
        index++;
      }

      return new byte[] { GS, (byte)'(', (byte)'L', lengthBytes[0], lengthBytes[1] };
    }
  }
}
