/*
 * Converts a System.Drawing Image to command bytes; BufferImage2 uses high density unless told
 * otherwise.
 */
using System.Drawing;

namespace FenteDex.Framework.Infra.EscPos
{
    public interface IImageCommands
    {
        byte[] BufferImage(Image image);

        byte[] BufferImage2(Image image, bool highDensity = true);

        byte[] WriteImageFromBuffer();
    }
}
