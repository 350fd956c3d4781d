/*
 * Converts a Bitmap into a packed one-bit-per-pixel raster, eight pixels per byte with the
 * leftmost pixel in the high bit and each row padded to a whole byte. GetBytesFromBitmap marks
 * every pixel that is not pure white. GetBytesFromBitmap2 marks a pixel when any of its R, G or B
 * is 160 or below, and walks the rows in bands of 24, but writes into the same row-major layout.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    using System.Drawing;

    public class ImageHelper
    {
        public byte[] GetBytesFromBitmap(Bitmap image)
        {
            // Rounds the width up to a multiple of 8; a width of 100 becomes 104, giving 13 bytes
            // per row.
            var width = (image.Width + 7) & ~7;
            var bytes = new byte[width / 8 * image.Height]; // The number of bytes

            // Loads the dot matrix (take the point)
            for (int i = 0; i < image.Height; i++)
            {
                int rowStart = i * (width / 8);

                for (int j = 0; j < image.Width; ++j)
                {
                    var color = image.GetPixel(j, i);
                    if (!this.IsWhite(color))
                    {
                        // Pixel j goes to byte j/8 of its row at bit 7 - j%8; pixel 10 sets 0x20
                        // in byte 1.
                        bytes[rowStart + j / 8] |= (byte)(1 << (7 - j % 8));
                    }
                }
            }

            return bytes;
        }

        public byte[] GetBytesFromBitmap2(Bitmap image)
        {
            var bytes = new byte[((image.Width + 7) & ~7) / 8 * image.Height]; // The number of bytes

            // The height/24 + 1 count can yield one band past the image, for example 48 rows gives
            // 3 bands; the height check below skips those rows.
            for (var j = 0; j < image.Height / 24 + 1; j++)
            {
                for (var i = 0; i < image.Width; i++)
                {
                    for (var k = 0; k < 24; k++)
                    {
                        if (j * 24 + k < image.Height) // If the picture can, starting from the real height can pull, complete with 0
                        {
                            var point = image.GetPixel(i, j * 24 + k);
                            if (point.R <= 160 || point.G <= 160 || point.B <= 160)
                            {
                                // Uses += rather than |=; each pixel is visited once, so each bit
                                // is added at most once and the sum equals setting the bit. (Width
                                // + 7) / 8 is the same padded row length as above.
                                bytes[(j * 24 + k) * ((image.Width + 7) / 8) + i / 8] += (byte)(128 >> (i % 8));
                            }
                        }
                    }
                }
            }

            return bytes;
        }

        private bool IsWhite(Color color)
        {
            return color.R == 255 && color.G == 255 && color.B == 255;
        }

        private bool IsBlack(Color color)
        {
            return color.R == 0 && color.G == 0 && color.B == 0;
        }
    }
}
