using System.IO;
using System.Net.Sockets;

namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Sends the bytes to a printer over a raw TCP connection (port 9000 in the suite's setting).
    /// </summary>
    public class NetworkPrinter : BasePrinter
    {
        private readonly string _host;
        private readonly int _port;
        private readonly bool _reconnect;
        private TcpClient _client;

        /// <summary>
        /// Connects here, so construction throws when the printer cannot be reached. With
        /// reconnect set, a write on a dropped connection connects again and sends once more.
        /// </summary>
        public NetworkPrinter(string host, int port, bool reconnect)
        {
            _host = host;
            _port = port;
            _reconnect = reconnect;
            Connect();
        }

        private void Connect()
        {
            _client = new TcpClient(_host, _port);
            Writer = new BinaryWriter(_client.GetStream());
            Reader = new BinaryReader(_client.GetStream());
        }

        public override void Write(byte[] bytes)
        {
            try
            {
                base.Write(bytes);
            }
            catch (IOException) when (_reconnect)
            {
                _client.Close();
                Connect();
                base.Write(bytes);
            }
        }

        protected override void OverridableDispose()
        {
            _client?.Close();
        }
    }
}
