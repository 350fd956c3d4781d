using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public class TCU : IDisposable
    {
        private readonly SerialPort _serial;
        public delegate void DataReceive(object sender, string value);
        public event DataReceive OnDataReceive;

        /// <summary>
        /// These are read only when a TCU is constructed, so changing them later does not affect
        /// ports already created.
        /// </summary>
        public static int BaudRate { get; set; } = 9600;
        public static Parity Parity { get; set; } = Parity.None;
        public static StopBits StopBits { get; set; } = StopBits.One;
        public static byte DataBits { get; set; } = 8;

        public TCU(string portName)
        {
            DialogResult resultado;
            // Retry builds a fresh port from the current settings and tries again. Cancel leaves
            // the loop with the port unopened.
            do
            {
                try
                {
                    _serial = new SerialPort(portName) { BaudRate = BaudRate, Parity = Parity, StopBits = StopBits, DataBits = DataBits };
                    _serial.DataReceived += _serial_DataReceived;
                    if (!_serial.IsOpen) _serial.Open();
                    resultado = DialogResult.OK;
                }
                catch
                {
                    resultado = MessageBox.Show(@"Não foi possível estabelecer um conexão com a porta " + portName + @".", @"Falha ao comunicar!", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                }

            } while (resultado == DialogResult.Retry);
        }
        ~TCU()
        {
            Dispose(false);
        }
        /// <summary>
        /// SerialPort raises this event on a secondary thread, so OnDataReceive listeners are
        /// called off the UI thread.
        /// </summary>
        private void _serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Gives the rest of a message 50 ms to arrive, since ReadExisting returns only what is
            // already buffered.
            Thread.Sleep(50);

            var response = ((SerialPort)sender).ReadExisting();

            Retorno retorno;
            try
            {
                retorno = TrataRetorno(response);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Incomplete or malformed message; ignore it.
                return;
            }

            if (IsValidCheckSum(retorno))
                OnDataReceive?.Invoke(this, retorno.Number);
        }
        /// <summary>
        /// Sums the character codes of NumberForChecksum and checks that the upper-case hex form of
        /// that sum ends with the received checksum. For "AB" the sum is 65 + 66 = 131, which is
        /// hex "83".
        /// </summary>
        private bool IsValidCheckSum(Retorno retorno)
        {
            uint sum = retorno.NumberForChecksum.Aggregate<char, uint>(0, (current, c) => current + Convert.ToUInt32(c));
            return sum.ToString("X").EndsWith(retorno.Checksum);
        }
        private Retorno TrataRetorno(string response)
        {
            // Type and action are the characters at positions 1 and 2. The checksum is the two
            // characters right after '$', and Number starts after the first 'R'.
            var retorno = new Retorno
            {
                Type = Convert.ToChar(response.Substring(1, 1)),
                Action = Convert.ToChar(response.Substring(2, 1)),
                NumberForChecksum = response.Substring(response.IndexOf("#", StringComparison.Ordinal), response.IndexOf("$", StringComparison.Ordinal)),
                Number = response.Substring(response.IndexOf("R", StringComparison.Ordinal) + 1, response.IndexOf("$", StringComparison.Ordinal) - 3),
                Checksum = response.Substring(response.IndexOf("$", StringComparison.Ordinal) + 1, 2)
            };

            return retorno;
        }
        public void Open()
        {
            if (!_serial.IsOpen)
                _serial.Open();
        }
        public void Close() => _serial.Close();
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called. 
            if (!_disposed)
            {
                if (disposing)
                {
                }

                _serial?.Close();
                _serial?.Dispose();
                // Note disposing has been done.
                _disposed = true;
            }
        }
    }
}
