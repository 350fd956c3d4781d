/*
 * Builds the GS ( k packets used to print a QR code: each method wraps a short function body,
 * starting with 49 and a function byte, behind a five-byte header that carries the body length as
 * two little-endian bytes. SetModel, SetSize and SetErroLevel configure the symbol, SetData stores
 * UTF-8 text in the printer's symbol storage, and PrintBuffer prints what is stored. Each method
 * returns its own array; callers concatenate them, and no call order is enforced here.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    using System.Text;

    public class QrCodeCommands : BaseCommands, IQrCodeCommands
    {
        public byte[] PrintBuffer()
        {
            var builder = new ByteArrayBuilder();
            var command = new byte[3]
            {
                49,
                81,
                48
            }; // Command PrintBuffer - Print QR code symbol data in the symbol storage area

            builder.Append(this.GetHeader(command.Length));
            builder.Append(command);
            return builder.ToArray();
        }

        public byte[] SetData(string data)
        {
            var builder = new ByteArrayBuilder();
            var command = new byte[3]
            {
                49,
                80,
                48
            }; // Command SetData - Storing symbol data in the symbol storage area

            // Encoded as UTF-8, so the header counts bytes, not characters; "ação" yields 6 bytes.
            var data_bytes = Encoding.UTF8.GetBytes(data);
            var payload = ByteSplicer.Combine(command, data_bytes);

            // The length covers the three command bytes plus the data; 6 data bytes give 9.
            builder.Append(this.GetHeader(payload.Length));
            builder.Append(payload);
            return builder.ToArray();
        }

        public byte[] SetErroLevel(int l)
        {
            var builder = new ByteArrayBuilder();
            var command = new byte[3]
            {
                49,
                69,
                (byte)l
            }; // Command SetErroLevel - Erreur Correction Level

            builder.Append(this.GetHeader(command.Length));
            builder.Append(command);
            return builder.ToArray();
        }

        public byte[] SetModel(int m)
        {
            var builder = new ByteArrayBuilder();
            // The trailing 0 fills the last parameter byte of the model function.
            var command = new byte[4]
            {
                49,
                65,
                (byte)m,
                0
            }; // Command Set QRcode Model - Specify the model of the QR code symbol

            builder.Append(this.GetHeader(command.Length));
            builder.Append(command);
            return builder.ToArray();
        }

        public byte[] SetSize(int s)
        {
            var builder = new ByteArrayBuilder();
            var command = new byte[3]
            {
                49,
                67,
                (byte)s
            }; // Command Set QRcode Size - Specify the module size of the QR code symbol

            builder.Append(this.GetHeader(command.Length));
            builder.Append(command);
            return builder.ToArray();
        }

        /// <summary>
        /// Splits the length into little-endian bytes: 300 gives header[0] = 44 and header[1] = 1.
        /// Only the first two are emitted, so lengths of 65536 or more drop their upper bytes, and
        /// zero or a negative length leaves both bytes 0.
        /// </summary>
        private byte[] GetHeader(int commandLength)
        {
            var header = new byte[4];

            var current = 0;
            while (commandLength > 0)
            {
                header[current] = (byte)(commandLength & 255);
                commandLength >>= 8;
                current++;
            }

            // GS, 40, 107 form the fixed GS ( k prefix, followed by the low and high length bytes.
            return new byte[5]
            {
                GS,
                40,
                107,
                header[0],
                header[1]
            };
        }
    }
}
