// Stand-in for the Windows rendering part of Gma.QrCodeNet (not served): FixedCodeSize,
// QuietZoneModules and GraphicsRenderer draw a BitMatrix with System.Drawing (GDI+, Windows only).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules
    {
        Zero = 0,
        Two = 2,
        Four = 4
    }

    /// <summary>
    /// The image is CodeSize pixels square, quiet zone included; modules get the whole number of
    /// pixels that fits, and the rest is shared out as margin.
    /// </summary>
    public class FixedCodeSize
    {
        public FixedCodeSize(int codeSize, QuietZoneModules quietZoneModules)
        {
            CodeSize = codeSize;
            QuietZoneModules = quietZoneModules;
        }

        public int CodeSize { get; }

        public QuietZoneModules QuietZoneModules { get; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedCodeSize _size;
        private readonly Brush _darkBrush;
        private readonly Brush _lightBrush;

        public GraphicsRenderer(FixedCodeSize size, Brush darkBrush, Brush lightBrush)
        {
            _size = size;
            _darkBrush = darkBrush;
            _lightBrush = lightBrush;
        }

        public void WriteToStream(BitMatrix matrix, ImageFormat imageFormat, Stream stream)
        {
            var modules = matrix.Width + 2 * (int)_size.QuietZoneModules;
            var moduleSize = Math.Max(1, _size.CodeSize / modules);
            var offset = (_size.CodeSize - moduleSize * matrix.Width) / 2;

            using (var bitmap = new Bitmap(_size.CodeSize, _size.CodeSize))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.FillRectangle(_lightBrush, 0, 0, _size.CodeSize, _size.CodeSize);
                for (var y = 0; y < matrix.Height; y++)
                    for (var x = 0; x < matrix.Width; x++)
                        if (matrix[x, y])
                            graphics.FillRectangle(_darkBrush, offset + x * moduleSize, offset + y * moduleSize, moduleSize, moduleSize);
                bitmap.Save(stream, imageFormat);
            }
        }
    }
}
