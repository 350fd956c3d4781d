/*
 * Printer on a serial port: the constructor opens the port at the given baud rate at once, so an
 * unavailable port throws there, and writer and reader share the port's BaseStream.
 */
using System.IO;
using System.IO.Ports;

namespace FenteDex.Framework.Infra.EscPos
{
    public class SerialPrinter : BasePrinter
    {
        private SerialPort _serialPort;

        public SerialPrinter(string portName, int baudRate)
        {
            _serialPort = new SerialPort(portName, baudRate);

            _serialPort.Open();

            Writer = new BinaryWriter(_serialPort.BaseStream);
            Reader = new BinaryReader(_serialPort.BaseStream);
        }

        protected override void OverridableDispose()
        {
            _serialPort?.Close();
            _serialPort?.Dispose();

            // Blocks the calling thread for 250 ms after the port is closed and disposed.
            System.Threading.Tasks.Task.Delay(250).Wait();
        }
    }
}
