/*
 * Extension methods that turn image data into other forms: a base64 PNG or JPEG string is
 * re-encoded as a base64 24-bit BMP, raw bytes or a base64 string are loaded into a WPF
 * BitmapImage, and text is encoded as a QR code and rendered into a WPF BitmapImage. Each method
 * works through a MemoryStream that is disposed when the method returns, so the WPF methods set
 * OnLoad caching to read every pixel during EndInit. The methods share no state.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;

namespace FenteDex.Framework.CommonsBase.Commons.Extensions
{
    public static class bitmapImage
    {

        public static string ConvertBase64ToBmpForVB6(this string base64)
        {
            // Only data-URI prefixes for png, jpeg and jpg are removed; any other prefix leaves a
            // colon and comma in the string, and Convert.FromBase64String then throws
            // FormatException.
            base64 = base64
                       .Replace("data:image/png;base64,", "")
                       .Replace("data:image/jpeg;base64,", "")
                       .Replace("data:image/jpg;base64,", "")
                       .Replace("\r", "")
                       .Replace("\n", "")
                       .Replace(" ", "");

            using (var inputStream = new MemoryStream(Convert.FromBase64String(base64)))
            using (var image = Image.FromStream(inputStream))
            using (var bmp = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // Passing the source width and height draws pixel for pixel, so a source with
                    // a different DPI is not rescaled.
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }

                using (var outputStream = new MemoryStream())
                {
                    bmp.Save(outputStream, System.Drawing.Imaging.ImageFormat.Bmp);
                    // The result is the whole BMP file, header included, as base64.
                    return Convert.ToBase64String(outputStream.ToArray());
                }
            }
        }


        public static System.Windows.Media.Imaging.BitmapImage? ToBitmap(this byte[]? array)
        {

            // Null in gives null out; bytes that are not a decodable image make EndInit throw.
            if (array == null)
                return null;

            using (var ms = new MemoryStream(array))
            {
                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                // OnLoad reads the stream completely inside EndInit; without it the image would
                // read from ms after the using block has disposed it.
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();

                return image;
            }
        }

        public static System.Windows.Media.Imaging.BitmapImage ToQrCodeImgBase64(this string Code, int Tamanho)
        {
            // Keeps the text after the first comma, e.g. "data:image/png;base64,iVBOR" has its
            // comma at 21, so decoding starts at 22; with no comma IndexOf gives -1 and the whole
            // string is decoded.
            Code = Code.Substring(Code.IndexOf(',') + 1, Code.Length - (Code.IndexOf(',') + 1));
            using (MemoryStream Ms = new MemoryStream(Convert.FromBase64String(Code)))
            {
                System.Drawing.Image Img = System.Drawing.Image.FromStream(Ms);

                using (var memory = new MemoryStream())
                {
                    Img.Save(memory, Img.RawFormat);
                    memory.Position = 0;

                    var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                    bitmap.BeginInit();
                    // Setting both decode sizes to Tamanho yields a square of Tamanho pixels,
                    // stretching input that is not square.
                    bitmap.DecodePixelHeight = Tamanho;
                    bitmap.DecodePixelWidth = Tamanho;
                    bitmap.StreamSource = memory;
                    bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    // Freezing makes the bitmap read-only and usable from threads other than the
                    // one that created it.
                    bitmap.Freeze();

                    return bitmap;
                }
            }
        }
        public static System.Windows.Media.Imaging.BitmapImage ToQrCodeImg(this string Code, int Tamanho)
        {
            Gma.QrCodeNet.Encoding.ErrorCorrectionLevel qrLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.M;

            Gma.QrCodeNet.Encoding.QrCode qrCode = new Gma.QrCodeNet.Encoding.QrEncoder(qrLevel).Encode(Code);

            using (MemoryStream stream = new MemoryStream())
            {
                // Tamanho sets the rendered size and the zero quiet zone leaves no white margin
                // around the modules.
                Gma.QrCodeNet.Encoding.Windows.Render.FixedCodeSize fixedCodeSize = new Gma.QrCodeNet.Encoding.Windows.Render.FixedCodeSize(Tamanho, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Zero);
                Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer renderer = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(fixedCodeSize, System.Drawing.Brushes.Black, System.Drawing.Brushes.White);
                renderer.WriteToStream(qrCode.Matrix,System.Drawing.Imaging.ImageFormat.Png, stream);

                // The renderer leaves the stream at its end; rewinding lets BitmapImage read the
                // PNG from the start.
                stream.Position = 0;

                var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();

                return bitmapImage;
            }

        }
    }
}
