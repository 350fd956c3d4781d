/*
 * Checks NetworkPrinter over a TCP loopback connection. One test builds an ESC/POS receipt with
 * EpsonCommands and compares the bytes a local listener receives with a hand-written array. The
 * other expects the constructor to throw when nothing listens on the port.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using FenteDex.Framework.Infra.EscPos;
using FenteDex.Framework.Infra.Extensions;
using Xunit;
using enum_Alignment = FenteDex.Framework.Infra.Enums.EscPos.enum_Alignment;

namespace FenteDex.Framework.Infra.Tests
{
    public class NetworkPrinterTests
    {
        [Fact]
        public async Task Receipt_ReachesThePrinterByteForByte()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The accept runs on a pool thread before the printer connects. CopyTo returns only
            // when the printer side closes the connection, which happens when the using block
            // below disposes the printer, so the await gets the complete stream.
            var received = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var ms = new MemoryStream())
                {
                    client.GetStream().CopyTo(ms);
                    return ms.ToArray();
                }
            });

            var commands = new EpsonCommands();
            // AddBytes appends each command and text in call order, so the expected array must
            // list the bytes in exactly this order.
            var buffer = new byte[0]
                .AddBytes(commands.Initialize())
                .AddBytes(commands.CharacterCommands.SetAlignment(enum_Alignment.Center))
                .AddBytes(commands.CharacterCommands.BoldOn())
                .AddBytes("VIA CLIENTE\n")
                .AddBytes(commands.CharacterCommands.BoldOff())
                .AddBytes(commands.CharacterCommands.SetAlignment(enum_Alignment.Right))
                .AddBytes("R$ 12,50\n")
                .AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));

            using (var printer = new NetworkPrinter("127.0.0.1", port, true))
            {
                printer.Write(buffer);
            }

            var bytes = await received;
            listener.Stop();

            // Each \n in the text strings arrives as a single 0x0A, and the text bytes are plain
            // ASCII.
            var expected = new byte[]
            {
                0x1B, 0x40,                 // ESC @ initialize
                0x1B, 0x61, 0x01,           // ESC a 1 centre
                0x1B, 0x45, 0x01,           // ESC E 1 bold on
                (byte)'V', (byte)'I', (byte)'A', (byte)' ', (byte)'C', (byte)'L', (byte)'I',
                (byte)'E', (byte)'N', (byte)'T', (byte)'E', 0x0A,
                0x1B, 0x45, 0x00,           // ESC E 0 bold off
                0x1B, 0x61, 0x02,           // ESC a 2 right
                (byte)'R', (byte)'$', (byte)' ', (byte)'1', (byte)'2', (byte)',', (byte)'5',
                (byte)'0', 0x0A,
                0x1D, 0x56, 0x42, 0x01,     // GS V B 1 feed and partial cut
            };
            Assert.Equal(expected, bytes);
        }

        [Fact]
        public void UnreachablePrinter_FailsAtConstruction()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener leaves a port with nothing listening on it, so the connection
            // is refused. The test expects the constructor itself to throw, before any Write.
            listener.Stop();

            Assert.ThrowsAny<SocketException>(() => new NetworkPrinter("127.0.0.1", port, true));
        }
    }
}
