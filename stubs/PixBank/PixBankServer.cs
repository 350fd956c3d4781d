// Stand-in for a bank's Pix API (the BCB Pix API that each bank serves: OAuth token, charges "cob",
// received Pix and their refunds "devolucao"). Not bank code; written from the calls that
// 008 FenteDex.Framework.DigitalWallet makes. State lives in memory; a charge is paid only when a
// caller posts to the stand-in's own /stub/pagar/{txid} (the payer's side, outside the bank API).
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace FenteDex.Stubs.PixBank
{
    public sealed class PixBankServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, bool> _tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, JsonObject> _cobs = new ConcurrentDictionary<string, JsonObject>();
        private readonly ConcurrentDictionary<string, JsonObject> _pix = new ConcurrentDictionary<string, JsonObject>();
        private readonly object _lock = new object();

        public int Port { get; }
        public string Url => $"http://127.0.0.1:{Port}";

        public PixBankServer(int port)
        {
            Port = port;
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.EndGetContext(ar); }
            catch { return; }
            _listener.BeginGetContext(OnContext, null);

            int status;
            JsonNode body;
            try
            {
                string text;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    text = reader.ReadToEnd();
                lock (_lock)
                    (status, body) = Handle(ctx.Request, text);
            }
            catch (Exception ex)
            {
                (status, body) = Error(400, ex.Message);
            }
            // Banco do Brasil's gateway (the calls that carry gw-dev-app-key) lists its errors as "erros".
            if (status >= 400 && ctx.Request.QueryString["gw-dev-app-key"] != null)
                body = new JsonObject { ["erros"] = new JsonArray(new JsonObject { ["codigo"] = status.ToString(), ["versao"] = "1", ["mensagem"] = (string)body["detail"], ["ocorrencia"] = Guid.NewGuid().ToString("N") }) };

            var bytes = Encoding.UTF8.GetBytes(body?.ToJsonString() ?? string.Empty);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private (int, JsonNode) Handle(HttpListenerRequest req, string text)
        {
            var path = req.Url.AbsolutePath.TrimEnd('/').Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            var method = req.HttpMethod;

            if (path.Length > 0 && path[^1] == "token" && method == "POST")
                return Token(req, text);

            if (path.Length == 3 && path[0] == "stub" && path[1] == "pagar" && method == "POST")
                return Pagar(path[2], text);

            if (!(req.Headers["Authorization"] ?? string.Empty).StartsWith("Bearer ") || !_tokens.ContainsKey(req.Headers["Authorization"].Substring(7)))
                return Error(401, "Token de acesso ausente ou inválido");

            // The API routes are the last segments of the path, so any base path ("/pix/v1", "/v2") works.
            int i = Array.LastIndexOf(path, "cob");
            if (i >= 0 && i == path.Length - 2)
            {
                var txid = path[i + 1];
                switch (method)
                {
                    case "PUT": return CriarCob(txid, text);
                    case "GET": return _cobs.TryGetValue(txid, out var cob) ? (200, cob) : Error(404, "Cobrança não encontrada");
                    case "PATCH": return RevisarCob(txid, text);
                }
            }

            i = Array.LastIndexOf(path, "pix");
            if (i >= 0 && i == path.Length - 1 && method == "GET")
                return ListarPix(req.QueryString);
            if (i >= 0 && i == path.Length - 2 && method == "GET")
                return _pix.TryGetValue(path[i + 1], out var pix) ? (200, pix) : Error(404, "Pix não encontrado");

            if (i >= 0 && i == path.Length - 4 && path[i + 2] == "devolucao")
            {
                if (!_pix.TryGetValue(path[i + 1], out var pix2))
                    return Error(404, "Pix não encontrado");
                if (method == "PUT")
                    return Devolver(pix2, path[i + 3], text);
                if (method == "GET")
                {
                    var dev = pix2["devolucoes"].AsArray().FirstOrDefault(d => (string)d["id"] == path[i + 3]);
                    return dev != null ? (200, dev.DeepClone()) : Error(404, "Devolução não encontrada");
                }
            }

            return Error(404, $"Rota não atendida: {method} {req.Url.AbsolutePath}");
        }

        private (int, JsonNode) Token(HttpListenerRequest req, string text)
        {
            var basic = req.Headers["Authorization"] ?? string.Empty;
            bool hasClient = basic.StartsWith("Basic ") || text.Contains("client_id=");
            if (!hasClient)
                return Error(401, "Credenciais do cliente ausentes");

            // Any Basic header or client_id in the body gets a token here, whatever the
            // credentials. The token stays valid for the life of the process although expires_in
            // says 3600. A bank checks the client credentials and lets the token expire.
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = true;
            return (200, new JsonObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = "3600", ["scope"] = req.QueryString["scope"] ?? "" });
        }

        private (int, JsonNode) CriarCob(string txid, string text)
        {
            // char.IsLetterOrDigit also passes non-ASCII letters and digits, which the Pix API's
            // txid rule of 26 to 35 ASCII letters and digits does not allow.
            if (txid.Length < 26 || txid.Length > 35 || !txid.All(char.IsLetterOrDigit))
                return Error(400, "txid inválido");
            if (_cobs.ContainsKey(txid))
                return Error(409, "txid já utilizado");

            var req = JsonNode.Parse(text).AsObject();
            var original = (string)req["valor"]?["original"];
            if (!decimal.TryParse(original, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var valor) || valor <= 0)
                return Error(400, "valor.original inválido");

            var cob = new JsonObject
            {
                ["calendario"] = new JsonObject { ["criacao"] = Now(), ["expiracao"] = (int?)req["calendario"]?["expiracao"] ?? 86400 },
                ["txid"] = txid,
                ["revisao"] = 0,
                ["location"] = $"127.0.0.1:{Port}/qr/v2/{Guid.NewGuid():N}",
                ["status"] = "ATIVA",
                ["valor"] = new JsonObject { ["original"] = valor.ToString("0.00", CultureInfo.InvariantCulture) },
                ["chave"] = (string)req["chave"],
                ["solicitacaoPagador"] = (string)req["solicitacaoPagador"],
            };
            if (req["devedor"] != null)
                cob["devedor"] = req["devedor"].DeepClone();
            _cobs[txid] = cob;
            return (201, cob);
        }

        private (int, JsonNode) RevisarCob(string txid, string text)
        {
            if (!_cobs.TryGetValue(txid, out var cob))
                return Error(404, "Cobrança não encontrada");
            if ((string)cob["status"] != "ATIVA")
                return Error(400, $"Cobrança com status {(string)cob["status"]} não pode ser revisada");

            // Of the revision body only status and valor.original are applied. Other fields the
            // API lets a charge revise, such as devedor or solicitacaoPagador, are ignored. The
            // new value is stored as sent, without the parse, positive-value and two-decimal
            // formatting that CriarCob applies.
            var req = JsonNode.Parse(text).AsObject();
            var status = (string)req["status"];
            if (status != null)
            {
                if (status != "REMOVIDA_PELO_USUARIO_RECEBEDOR")
                    return Error(400, "status só pode ser REMOVIDA_PELO_USUARIO_RECEBEDOR");
                cob["status"] = status;
            }
            if (req["valor"]?["original"] != null)
                cob["valor"]["original"] = (string)req["valor"]["original"];
            cob["revisao"] = (int)cob["revisao"] + 1;
            return (200, cob);
        }

        /// <summary>
        /// Received Pix whose time falls in [inicio, fim], oldest first, one page (from 0) at a time.
        /// Banco do Brasil's gateway names the paging fields without the "paginacao." prefix.
        /// </summary>
        private (int, JsonNode) ListarPix(NameValueCollection query)
        {
            if (!DateTimeOffset.TryParse(query["inicio"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var inicio)
                || !DateTimeOffset.TryParse(query["fim"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var fim))
                return Error(400, "inicio e fim são obrigatórios");
            var pagina = int.TryParse(query["paginacao.paginaAtual"] ?? query["paginaAtual"], out var p) ? p : 0;
            var itens = int.TryParse(query["paginacao.itensPorPagina"] ?? query["itensPorPagina"], out var n) && n > 0 ? n : 100;

            // Only the time window and paging are honoured; the API's other filters (txid,
            // txIdPresente, devolucaoPresente, cpf, cnpj) are ignored here.
            var pix = _pix.Values.Where(x => DateTimeOffset.Parse((string)x["horario"], CultureInfo.InvariantCulture) is var h && h >= inicio && h <= fim)
                .OrderBy(x => (string)x["horario"]).ToList();
            var paginacao = new JsonObject { ["paginaAtual"] = pagina, ["itensPorPagina"] = itens, ["quantidadeDePaginas"] = (pix.Count + itens - 1) / itens, ["quantidadeTotalDeItens"] = pix.Count };
            return (200, new JsonObject
            {
                ["parametros"] = new JsonObject { ["inicio"] = query["inicio"], ["fim"] = query["fim"], ["paginacao"] = paginacao },
                ["pix"] = new JsonArray(pix.Skip(pagina * itens).Take(itens).Select(x => x.DeepClone()).ToArray()),
            });
        }

        /// <summary>
        /// The payer's side: pays an active charge in full. Optional body {"nome", "cpf"}.
        /// </summary>
        private (int, JsonNode) Pagar(string txid, string text)
        {
            if (!_cobs.TryGetValue(txid, out var cob))
                return Error(404, "Cobrança não encontrada");
            if ((string)cob["status"] != "ATIVA")
                return Error(400, $"Cobrança com status {(string)cob["status"]}");

            var payer = string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
            var e2eid = ("E00000000" + DateTime.UtcNow.ToString("yyyyMMddHHmm") + Guid.NewGuid().ToString("N")).Substring(0, 32);
            var pix = new JsonObject
            {
                ["endToEndId"] = e2eid,
                ["txid"] = txid,
                ["valor"] = (string)cob["valor"]["original"],
                ["chave"] = (string)cob["chave"],
                ["horario"] = Now(),
                ["pagador"] = new JsonObject { ["cpf"] = (string)payer["cpf"] ?? "12345678909", ["nome"] = (string)payer["nome"] ?? "PAGADOR" },
                ["infoPagador"] = (string)payer["info"],
                ["devolucoes"] = new JsonArray(),
            };
            _pix[e2eid] = pix;
            cob["status"] = "CONCLUIDA";
            cob["pix"] = new JsonArray(pix.DeepClone());
            return (200, pix);
        }

        /// <summary>
        /// A refund up to what is left of the Pix; it settles at once.
        /// </summary>
        private (int, JsonNode) Devolver(JsonObject pix, string id, string text)
        {
            var devolucoes = pix["devolucoes"].AsArray();
            // The refund id is not checked here against the API's rule of 1 to 35 letters and
            // digits; any id not yet used on this Pix is taken.
            if (devolucoes.Any(d => (string)d["id"] == id))
                return Error(409, "id de devolução já utilizado");

            var req = JsonNode.Parse(text).AsObject();
            if (!decimal.TryParse((string)req["valor"], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var valor) || valor <= 0)
                return Error(400, "valor inválido");
            var devolvido = devolucoes.Sum(d => decimal.Parse((string)d["valor"], CultureInfo.InvariantCulture));
            if (valor > decimal.Parse((string)pix["valor"], CultureInfo.InvariantCulture) - devolvido)
                return Error(400, "valor maior que o disponível para devolução");

            var dev = new JsonObject
            {
                ["id"] = id,
                ["rtrId"] = ("d00000000" + DateTime.UtcNow.ToString("yyyyMMddHHmm") + Guid.NewGuid().ToString("N")).Substring(0, 32),
                ["valor"] = valor.ToString("0.00", CultureInfo.InvariantCulture),
                ["horario"] = new JsonObject { ["solicitacao"] = Now(), ["liquidacao"] = Now() },
                ["status"] = "DEVOLVIDO",
            };
            devolucoes.Add(dev);
            foreach (var cob in _cobs.Values.Where(c => (string)c["txid"] == (string)pix["txid"] && c["pix"] != null))
                cob["pix"] = new JsonArray(pix.DeepClone());
            return (201, dev.DeepClone());
        }

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

        private static (int, JsonNode) Error(int status, string detail)
        {
            return (status, new JsonObject { ["title"] = ((HttpStatusCode)status).ToString(), ["status"] = status, ["detail"] = detail });
        }
    }
}
