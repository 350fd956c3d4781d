/*
 * Checks that WindowsFirewallHelper.CheckPort reports a port as not free while a loopback listener
 * holds it on an OS-chosen port.
 */
using System.Net;
using System.Net.Sockets;
using FenteDex.Framework.Infra.Helpers;
using Xunit;

namespace FenteDex.Framework.Infra.Tests
{
    public class WindowsFirewallHelperTests
    {
        [Fact]
        public void A_port_a_server_listens_on_is_not_free()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Assert.False(WindowsFirewallHelper.CheckPort(((IPEndPoint)listener.LocalEndpoint).Port));
            }
            finally
            {
                // Stopped in finally, so the port is released even when the assertion fails.
                listener.Stop();
            }
        }
    }
}
