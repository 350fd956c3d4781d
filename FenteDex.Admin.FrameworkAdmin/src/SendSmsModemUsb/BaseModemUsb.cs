/*
 * Drives a serial-attached modem with text commands. Open configures and opens the port;
 * ExecCommand clears both buffers, writes one command and reads the reply; Close releases the
 * port. The DataReceived handler sets the shared ReceiveNow event, and ReadResponse waits on it
 * before each read, so Open must run before any command.
 */
namespace FenteDex.Admin.FrameworkAdmin.SendSmsModemUsb
{
    using System;
    using System.IO.Ports;
    using System.Text;
    using System.Threading;

    public class BaseModemUsb
    {
        private readonly SerialPort _serial;
        /// <summary>
        /// Each successful WaitOne resets this event. Arrivals before a wait leave it set only
        /// once, which is enough because ReadExisting drains every buffered byte.
        /// </summary>
        public AutoResetEvent ReceiveNow;

        public BaseModemUsb()
        {
            _serial = new SerialPort();
            ReceiveNow = new AutoResetEvent(false);
        }

        public void Open(string portname)
        {
            _serial.PortName = portname;
            // A threshold of one byte raises DataReceived as soon as the modem starts answering.
            _serial.ReceivedBytesThreshold = 1;
            _serial.BaudRate = 9600;
            _serial.DataBits = 8;
            _serial.StopBits = StopBits.One;
            _serial.Parity = Parity.None;
            _serial.ReadTimeout = 300;
            _serial.WriteTimeout = 300;
            _serial.Encoding = Encoding.GetEncoding("iso-8859-1");
            _serial.DataReceived += (sender, args) => ReceiveNow.Set();
            _serial.Open();
            _serial.DtrEnable = _serial.RtsEnable = true;
        }

        public string ExecCommand(string command)
        {
            _serial.DiscardOutBuffer();
            // Clearing the input first keeps leftover bytes from an earlier reply out of this
            // command's response.
            _serial.DiscardInBuffer();
            _serial.Write(command);
            return ReadResponse();
        }

        public void Close()
        {
            _serial.Close();
        }

        public string ReadResponse()
        {
            var buffer = string.Empty;

            try
            {
                // Reads until the text ends with a final OK, an ERROR, or the "> " prompt that
                // asks for message text. For example, "\r\n> " after AT+CMGS ends the loop so the
                // message body can be written next.
                do
                {
                    // Any gap longer than 60 s between chunks ends the read, so the confirmation
                    // of a sent message, which comes after the network takes it, still arrives;
                    // a modem that never answers raises an exception rather than blocking forever.
                    if (ReceiveNow.WaitOne(60000, false))
                    {
                        var data = _serial.ReadExisting();
                        buffer += data;
                    }
                    else
                    {
                        if (buffer.Length > 0)
                            throw new ApplicationException("Response received is incomplete.");
                        throw new ApplicationException("No data received from phone.");
                    }
                } while (!buffer.EndsWith("\r\nOK\r\n") && !buffer.EndsWith("\r\n> ") && !buffer.EndsWith("\r\nERROR\r\n"));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return buffer;
        }
    }
}
