/*
 * Wraps a serial port that is opened on construction, retrying through an error dialog until it
 * opens or the user cancels. Incoming data is read after a short pause, parsed by TrataRetorno,
 * checked by IsValidCheckSum, and only then raised through OnDataReceive as the parsed number. The
 * static port settings are read only when an instance is built, so they must be set before
 * construction.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FenteDex.Admin.Framework.Library
{
    public class TCU : IDisposable
    {
        public delegate void DataReceive(object sender, string value);
        public static int BaudRate { get; set; } = 9600;
        public static Parity Parity { get; set; } = Parity.None;
        public static StopBits StopBits { get; set; } = StopBits.One;
        public static byte DataBits { get; set; } = 8;
        private readonly SerialPort _serial;
        private bool _disposed;

        public event DataReceive OnDataReceive;

        public TCU(string portName)
        {
            DialogResult result;
            do
            {
                try
                {
                    _serial = new SerialPort(portName)
                    {
                        BaudRate = BaudRate,
                        Parity = Parity,
                        StopBits = StopBits,
                        DataBits = DataBits
                    };
                    _serial.DataReceived += _serial_DataReceived;
                    if (!_serial.IsOpen)
                        _serial.Open();
                    result = DialogResult.OK;
                }
                catch
                {
                    // Retry goes round the loop and builds a new port; Cancel leaves the
                    // constructor without an open port.
                    result = MessageBox.Show("Não foi possível estabelecer um conexão com a porta " + portName + ".", "Falha ao comunicar!", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                }
            } while (result == DialogResult.Retry);
        }

        private void _serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The pause lets more of the message reach the buffer before ReadExisting, since a
            // partial read usually fails parsing.
            Thread.Sleep(50);
            Retorno result;
            try
            {
                result = TrataRetorno(((SerialPort)sender).ReadExisting());
            }
            catch (ArgumentException)
            {
                // Substring on a missing marker or short text throws ArgumentOutOfRangeException,
                // caught here as ArgumentException, so the read is dropped silently.
                return;
            }
            if (IsValidCheckSum(result))
                OnDataReceive?.Invoke(this, result.Number);
        }

        public void Open()
        {
            if (!_serial.IsOpen)
                _serial.Open();
        }

        public void Close()
        {
            _serial.Close();
        }

        public static Retorno TrataRetorno(string response)
        {
            // Type and Action are the characters at positions 1 and 2, Number starts after the
            // first "R", and Checksum is the two characters after the "$".
            return new Retorno
            {
                Type = Convert.ToChar(response.Substring(1, 1)),
                Action = Convert.ToChar(response.Substring(2, 1)),
                NumberForChecksum = response.Substring(response.IndexOf("#", StringComparison.Ordinal), response.IndexOf("$", StringComparison.Ordinal)),
                Number = response.Substring(response.IndexOf("R", StringComparison.Ordinal) + 1, response.IndexOf("$", StringComparison.Ordinal) - 3),
                Checksum = response.Substring(response.IndexOf("$", StringComparison.Ordinal) + 1, 2)
            };
        }

        public static bool IsValidCheckSum(Retorno retorno)
        {
            // Sums the character codes, formats the total as uppercase hex, and compares its end
            // with Checksum; for example "AB" gives 65+66=131, which is 83 in hex.
            return retorno.NumberForChecksum.Aggregate<char, uint>(0, (current, c) => current + Convert.ToUInt32(c)).ToString("X").EndsWith(retorno.Checksum);
        }
        //implementando o metodo dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing; disposing is not checked, so the finalizer
            // also closes the port.
            if (!_disposed)
            {
                _serial.Close();
                _serial.Dispose();
                _disposed = true;
            }
        }

        ~TCU()
        {
            Dispose(false);
        }
    }
}
