/*
 * Checks that RestHelper's redundant calls try their base addresses in order and use the first one
 * that answers. A local HttpListener on one free loopback port echoes each request back as JSON. A
 * second free port is left with no listener, so calls to it fail. Each test lists that dead
 * address first and reads the echo to see which verb, path and body arrived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using FenteDex.Framework.InfraStandard.Proxy;
using Xunit;
using RestHelperClass = FenteDex.Framework.InfraStandard.Commons.RestHelper.RestHelper;

namespace FenteDex.Framework.InfraStandard.Tests
{
    /// <summary>
    /// Shape of the JSON that the echo server writes; RestHelper deserializes it as the call's
    /// result type.
    /// </summary>
    public class Echo
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// The vendor-server calls (backup transfers, settings, SEFAZ service data) go to a list of
    /// base addresses and must fall over to the next one when a server does not answer.
    /// </summary>
    public sealed class RestHelperTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _live;
        private readonly string _dead;

        public RestHelperTests()
        {
            // Both ports come from FreePort, but only _live is then bound, so connections to _dead
            // are refused and RestHelper has to move on.
            _dead = $"http://127.0.0.1:{FreePort()}/";
            _live = $"http://127.0.0.1:{FreePort()}/";
            _listener.Prefixes.Add(_live);
            _listener.Start();
            // The echo loop runs in the background for the life of the fixture and stops when
            // Dispose closes the listener.
            Task.Run(Serve);
        }

        /// <summary>
        /// Binding port 0 lets the operating system pick an unused port, which is read back and
        /// then released.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers every request with its verb, path and body as JSON.
        /// </summary>
        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // Once the listener is closed, GetContextAsync throws; returning here ends the
                // loop instead of faulting the task.
                try { ctx = await _listener.GetContextAsync(); } catch { return; }
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    body = reader.ReadToEnd();
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(new Echo { Method = ctx.Request.HttpMethod, Path = ctx.Request.Url.PathAndQuery, Body = body });
                var bytes = Encoding.UTF8.GetBytes(json);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        [Fact]
        public void Post_falls_over_to_the_next_server_and_marks_which_answered()
        {
            var servers = new List<Proxy_WsUrl> { new Proxy_WsUrl { Url = _dead }, new Proxy_WsUrl { Url = _live } };

            // The dead server comes first, so getting an echo back proves the POST was retried on
            // the second address.
            var echo = RestHelperClass.TsPostResponseRedundacy<Echo>("checkstatusclient", servers, new { cnpj = "11222333000181" }, null, false, "", "", true, false, 5);

            Assert.Equal("POST", echo.Method);
            Assert.Equal("/checkstatusclient", echo.Path);
            Assert.Equal("{\"cnpj\":\"11222333000181\"}", echo.Body);
            // IsRunning records each server's outcome: false for the one that refused the
            // connection, true for the one that replied.
            Assert.False(servers[0].IsRunning);
            Assert.True(servers[1].IsRunning);
        }

        [Fact]
        public void Get_joins_method_and_query_on_the_first_server_that_answers()
        {
            // The method and the query string are passed separately, and the echoed path shows
            // they are joined as /getsefazservicedata?uf=SP&model=55.
            var echo = RestHelperClass.TsGetResponseRedundacy<Echo>("getsefazservicedata", "?uf=SP&model=55", new List<string> { _dead, _live });

            Assert.Equal("GET", echo.Method);
            Assert.Equal("/getsefazservicedata?uf=SP&model=55", echo.Path);
        }

        [Fact]
        public void When_no_server_answers_it_throws_or_gives_default_as_asked()
        {
            var none = new List<string> { _dead };

            // With only the dead address, the last argument decides the outcome: true makes the
            // call throw a WebException, and false returns null, the default for Echo.
            Assert.ThrowsAny<WebException>(() => RestHelperClass.TsPostResponseRedundacy<Echo>("transfermaster", none, "x", null, false, "", "", "", true));
            Assert.Null(RestHelperClass.TsPostResponseRedundacy<Echo>("transfermaster", none, "x", null, false, "", "", "", false));
            // PostResponse with isThrow false returns default(bool), which is false.
            Assert.False(RestHelperClass.PostResponse<bool>(_dead, "transfer", "x", isThrow: false));
        }
    }
}
