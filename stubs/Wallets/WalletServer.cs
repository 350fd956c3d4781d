// Stand-in plumbing shared by the wallet stand-ins (PicPay, Ame) that 008 FenteDex.Framework.DigitalWallet
// calls: a JSON server on 127.0.0.1, one call at a time, state in memory. Not provider code.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace FenteDex.Stubs.Wallets
{
    public abstract class WalletServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public int Port { get; }
        public string Url => $"http://127.0.0.1:{Port}";

        protected WalletServer(int port)
        {
            Port = port;
            _listener.Prefixes.Add(Url + "/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// One call: the path's segments, the headers and the JSON body (null when there is none;
        /// property names are read in any case, as the provider's clients send them).
        /// </summary>
        protected abstract (int, JsonNode) Handle(string method, string[] path, NameValueCollection headers, JsonObject body);

        /// <summary>
        /// The payer's side, outside the provider's API (POST /stub/pagar/{id}): pays that payment.
        /// </summary>
        protected abstract (int, JsonNode) Pagar(string id);

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch { return; }

                (int status, JsonNode body) answer;
                try
                {
                    var text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var body = string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, new JsonNodeOptions { PropertyNameCaseInsensitive = true }).AsObject();
                    var path = ctx.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
                    answer = path.Length == 3 && path[0] == "stub" && path[1] == "pagar" && ctx.Request.HttpMethod == "POST"
                        ? Pagar(path[2]) : Handle(ctx.Request.HttpMethod, path, ctx.Request.Headers, body);
                }
                catch (Exception ex)
                {
                    answer = Error(400, ex.Message);
                }

                var bytes = Encoding.UTF8.GetBytes(answer.body?.ToJsonString() ?? string.Empty);
                ctx.Response.StatusCode = answer.status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        protected static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

        protected static (int, JsonNode) Error(int status, string message) => (status, new JsonObject { ["message"] = message });
    }
}
