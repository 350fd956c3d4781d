using System.Net;
using System.Net.Sockets;
using System.Text;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using Xunit;

namespace FenteDex.Framework.DigitalWallet.Tests
{
    /// <summary>
    /// The replies the banks' APIs give, read by the wallets' RestHelper from a server on this
    /// machine: "/vazio" answers 204 with no body, "/lista" a JSON array of strings.
    /// </summary>
    public sealed class RestHelperTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _url;
        private readonly RestHelper _rest = new RestHelper(new Proxy_Parametro());

        public RestHelperTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            _listener.Prefixes.Add(_url);
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _listener.GetContextAsync(); } catch { return; }
                if (ctx.Request.Url.AbsolutePath == "/vazio")
                {
                    ctx.Response.StatusCode = 204;
                }
                else
                {
                    var bytes = Encoding.UTF8.GetBytes("[\"a\",\"b\"]");
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// A removed webhook is answered 204 No Content, a success with nothing to read.
        /// </summary>
        [Fact]
        public void NoContent_IsASuccessWithoutBody()
        {
            Assert.Null(_rest.Ws_Request<string, object>(enum_Verbs.DELETE, enum_ContentTypeWs.Json, _url + "vazio"));
        }

        /// <summary>
        /// A JSON array of strings is parsed into the array, not converted as a plain value.
        /// </summary>
        [Fact]
        public void JsonArrayOfStrings_IsParsed()
        {
            Assert.Equal(new[] { "a", "b" }, _rest.Ws_Request<string[], object>(enum_Verbs.GET, enum_ContentTypeWs.Json, _url + "lista"));
        }
    }
}
