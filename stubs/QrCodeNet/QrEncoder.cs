// Stand-in for the encoding part of Gma.QrCodeNet (not served): QrEncoder, QrCode, BitMatrix and
// ErrorCorrectionLevel, as 007 calls them. The symbol itself is computed by QRCoder.
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }

    /// <summary>
    /// Dark (true) and light modules of a QR symbol, without quiet zone; [x, y] with x the column.
    /// </summary>
    public class BitMatrix
    {
        private readonly bool[,] _modules;

        public BitMatrix(bool[,] modules)
        {
            _modules = modules;
        }

        public int Width => _modules.GetLength(0);

        public int Height => _modules.GetLength(1);

        public bool this[int x, int y] => _modules[x, y];
    }

    public class QrCode
    {
        public QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel _level;

        public QrEncoder(ErrorCorrectionLevel level)
        {
            _level = level;
        }

        public QrCode Encode(string content)
        {
            using (var data = QRCodeGenerator.GenerateQrCode(content, (QRCodeGenerator.ECCLevel)System.Enum.Parse(typeof(QRCodeGenerator.ECCLevel), _level.ToString())))
            {
                // QRCoder's matrix carries a quiet zone on every side; the symbol is cut out of it.
                var size = 21 + (data.Version - 1) * 4;
                var border = (data.ModuleMatrix.Count - size) / 2;
                var modules = new bool[size, size];
                for (var y = 0; y < size; y++)
                    for (var x = 0; x < size; x++)
                        modules[x, y] = data.ModuleMatrix[y + border][x + border];
                return new QrCode(new BitMatrix(modules));
            }
        }
    }
}
