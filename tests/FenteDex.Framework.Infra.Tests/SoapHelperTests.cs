/*
 * Posts SOAP 1.1 and 1.2 envelopes through SOAPHelper.PostSoapRequest to a one-request
 * HttpListener on a free loopback port and checks both sides of the exchange. The reply body must
 * come back unchanged. The server must have seen a POST to the given path, with the action in the
 * SOAPAction header, a content type chosen by the envelope's namespace, and the envelope itself as
 * the body.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using FenteDex.Framework.Infra.Helpers;
using Xunit;

namespace FenteDex.Framework.Infra.Tests
{
    public class SoapHelperTests
    {
        /// <summary>
        /// The accented text in the body checks that the envelope is sent as UTF-8, because the
        /// listener decodes the body with UTF-8 and compares it with this string.
        /// </summary>
        private const string Soap11 = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><consStatServ>ção</consStatServ></soap:Body></soap:Envelope>";
        private const string Soap12 = "<soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body><consStatServ>ção</consStatServ></soap12:Body></soap12:Envelope>";

        [Theory]
        [InlineData(Soap11, "text/xml; charset=\"utf-8\"")]
        [InlineData(Soap12, "application/soap+xml; charset=\"utf-8\"")]
        public async Task Envelope_IsPostedWithItsAction_AndTheReplyReturned(string envelope, string contentType)
        {
            var port = FreePort();
            var url = $"http://127.0.0.1:{port}/ws/NfeStatusServico4.asmx";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                // GetContext blocks until the single request arrives. The body is read before the
                // reply is written, so the returned tuple describes exactly what the client sent.
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var reply = Encoding.UTF8.GetBytes("<retConsStatServ><cStat>107</cStat></retConsStatServ>");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return (context.Request.HttpMethod, context.Request.Url.AbsolutePath,
                            context.Request.Headers["SOAPAction"], context.Request.ContentType, body);
                });

                var result = SOAPHelper.PostSoapRequest(envelope, new X509Certificate2(), url, "urn:nfeStatusServicoNF", "");
                var request = await served;

                Assert.Equal("<retConsStatServ><cStat>107</cStat></retConsStatServ>", result);
                // Tuple equality compares all five parts in order, so this one assert covers the
                // method, path, SOAPAction, content type and body.
                Assert.Equal(("POST", "/ws/NfeStatusServico4.asmx", "urn:nfeStatusServicoNF", contentType, envelope), request);
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
