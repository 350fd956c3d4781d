/*
 * Serves the update web service's GET operations on a loopback port, plus a blanket true for every
 * POST. One background thread takes requests one at a time. It logs each one to Requests before
 * answering, so tests can check what the client called, failed calls included. Answers are built
 * from the Releases list and the ValidateClient and HasNewUpdateFails switches, which tests set
 * before starting the client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Threading;
using FenteDex.Framework.Infra.DataContracts;

namespace FenteDex.Update.Client.ViewModel.Tests
{
    /// <summary>
    /// The vendor's update web service (048) on a loopback port, for releases of one attachment each:
    /// the GET operations the client calls, answered with the data contracts in WCF's JSON form
    /// (DataContractJsonSerializer), and every POST answered true. Chunks are 64 KiB, each stored
    /// under the position where it ends.
    /// </summary>
    public sealed class UpdateServiceListener : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();
        public string Uri { get; }
        /// <summary>
        /// Returned as-is by validateclient; the default 1 lets the client go on, and tests set
        /// other values to have it refused.
        /// </summary>
        public int ValidateClient { get; set; } = 1;
        /// <summary>Answers hasnewupdate with an error, so the client reads no list.</summary>
        public bool HasNewUpdateFails { get; set; }
        public List<Release> Releases { get; } = new List<Release>();

        public sealed class Release
        {
            /// <summary>
            /// Both ids are new for each Release, so releases never collide on product or update
            /// id.
            /// </summary>
            public Guid ProductId { get; } = Guid.NewGuid();
            public Guid Id { get; } = Guid.NewGuid();
            /// <summary>
            /// Chunk requests find their release by this id, so it must be unique within Releases.
            /// </summary>
            public int AttachId { get; set; }
            public byte[] File { get; set; }
            public string Md5 { get; set; }
        }

        public UpdateServiceListener()
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped so HttpListener
            // can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Uri = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/svc/";
            probe.Stop();
            _listener.Prefixes.Add(Uri);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Lower-case hex of the MD5 hash with the dashes removed, 32 characters.
        /// </summary>
        public static string Md5Of(byte[] data) => BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Close makes a pending GetContext throw, which ends this thread.
                try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                // Logged as method, a space, then path and query, e.g. "GET /svc/hasnewupdate/…",
                // which the tests match on.
                Requests.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                using (var response = context.Response)
                {
                    if (HasNewUpdateFails && context.Request.Url.AbsolutePath.Contains("/hasnewupdate/"))
                    {
                        response.StatusCode = 500;
                        // The using block still disposes the response, so the 500 reaches the
                        // client with an empty body.
                        continue;
                    }
                    response.ContentType = "application/json; charset=utf-8";
                    var answer = Answer(context.Request);
                    var json = new MemoryStream();
                    // Serialized with the runtime type of the answer, so a bool, an int, a list or
                    // a contract each get their own JSON shape.
                    new DataContractJsonSerializer(answer.GetType()).WriteObject(json, answer);
                    response.OutputStream.Write(json.ToArray(), 0, (int)json.Length);
                }
            }
        }

        object Answer(HttpListenerRequest request)
        {
            // The operation is the path after the listener's own base path, e.g. "getupdate" or
            // "hasnewupdate/<cnpj>".
            var operation = request.Url.AbsolutePath.Substring(new System.Uri(Uri).AbsolutePath.Length);
            // Every POST, whatever its path or body, is answered true.
            if (request.HttpMethod == "POST") return true;
            if (operation.StartsWith("validateclient/")) return ValidateClient;
            if (operation.StartsWith("hasnewupdate/"))
                return operation == "hasnewupdate/" ? new List<NewUpdateInfo>()
                    : Releases.Select(r => new NewUpdateInfo { ProductId = r.ProductId, UpdateId = r.Id, VersaoExe = "6.1.19" }).ToList();
            if (operation == "getupdate")
            {
                // Single throws when the update id is not in Releases or appears twice.
                var release = Releases.Single(r => r.Id == Guid.Parse(request.QueryString["updateid"]));
                return new UpdateInfo
                {
                    Id = release.Id, ProductId = release.ProductId, Version = "6.1.19", Build = 19, ReleaseDate = DateTime.Now,
                    UpdateAttachments = { new UpdateAttachment { Id = release.AttachId, FileName = "setup.exe", IsExecutable = true, Md5 = release.Md5, Parameters = "/S", Size = release.File.Length } }
                };
            }
            // getupdatechunck
            var attach = Releases.Single(r => r.AttachId == int.Parse(request.QueryString["attachid"]));
            var position = long.Parse(request.QueryString["chunckposition"]);
            // Rounds down to the start of the 64 KiB block that ends at position. For 65536, start
            // is 0, giving chunk Id 1 with 65536 bytes; for 70000, start is 65536, giving Id 2
            // with the last 4464 bytes.
            var start = (position - 1) / 65536 * 65536;
            return new AttachChunck { AttachId = attach.AttachId, Id = (int)(start / 65536) + 1, Position = position, Data = attach.File.Skip((int)start).Take((int)(position - start)).ToArray() };
        }

        public void Dispose() => _listener.Close();
    }
}
