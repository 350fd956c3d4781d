// Stand-in for the SEFAZ web services (SOAP 1.2 over HTTP) of NF-e/NFC-e 4.00, CT-e and MDF-e:
// status (consStatServ*), authorization (enviNFe, and the zipped CTe/MDFe of the synchronous
// services), receipt (consReciNFe) and protocol (consSit*) queries, events (cancel, CC-e, recipient
// manifest, MDF-e closing), number voiding (inutNFe), the registry query (ConsCad) and the national
// distribution (distDFeInt). It checks the XML signature and the access key of every document and
// event, keeps what it authorized in memory and answers from that state.
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Sefaz
{
    public sealed class SefazServer : IDisposable
    {
        public static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
        private static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
        private static readonly XNamespace Mdfe = "http://www.portalfiscal.inf.br/mdfe";
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        private const string VerAplic = "STANDIN-4.00";

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private long _seq;

        /// <summary>Authorized documents by access key: protocol number and signed XML.</summary>
        public Dictionary<string, (string nProt, string xml)> Autorizadas { get; } = new();
        /// <summary>Cancelled access keys and the protocol of the cancel event.</summary>
        public Dictionary<string, string> Canceladas { get; } = new();
        private readonly Dictionary<string, XElement> _protocolos = new();
        /// <summary>Closed MDF-e access keys and the protocol of the closing event.</summary>
        public Dictionary<string, string> Encerradas { get; } = new();
        /// <summary>Voided numbers (CNPJ-model-series-number) and the voiding protocol.</summary>
        public Dictionary<string, string> Inutilizadas { get; } = new();
        private readonly Dictionary<string, List<XElement>> _eventos = new();
        private readonly HashSet<string> _sequencias = new();
        private readonly List<XElement> _cadastro = new();
        /// <summary>Registry queries (infCons) as received.</summary>
        public List<XElement> ConsultasCadastro { get; } = new();
        private readonly List<(string emit, string dest, string schema, XElement xml)> _distribuicao = new();
        private readonly Dictionary<string, List<XElement>> _recibos = new();

        /// <summary>
        /// Plain HTTP on loopback only, without the client-certificate TLS that the SEFAZ endpoints
        /// require.
        /// </summary>
        public SefazServer(int port) => _listener.Prefixes.Add($"http://127.0.0.1:{port}/");

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await _listener.GetContextAsync(); } catch { break; }
                    _ = Task.Run(() => Handle(ctx));
                }
            });
        }

        private void Handle(HttpListenerContext ctx)
        {
            string reply;
            try
            {
                using var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8);
                var envelope = XElement.Parse(reader.ReadToEnd());
                var body = envelope.Elements().First(e => e.Name.LocalName == "Body");
                // The message sits in nfeDadosMsg/cteDadosMsg/mdfeDadosMsg(Zip), maybe inside an operation
                // element: as child elements, as escaped XML text, or gzipped in base64.
                var dadosMsg = body.Descendants().First(e => e.Name.LocalName.EndsWith("DadosMsg") || e.Name.LocalName.EndsWith("DadosMsgZip"));
                var message = dadosMsg.HasElements ? dadosMsg.Elements().First()
                    : XElement.Parse(dadosMsg.Value.TrimStart().StartsWith("<") ? dadosMsg.Value : Unzip(dadosMsg.Value));
                XElement result;
                lock (_lock) result = Answer(message);
                var resultMsg = dadosMsg.Name.LocalName.Replace("DadosMsgZip", "ResultMsg").Replace("DadosMsg", "ResultMsg");
                reply = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(dadosMsg.Name.Namespace + resultMsg, result))).ToString(SaveOptions.DisableFormatting);
                ctx.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                reply = new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                    new XElement(Soap + "Reason", new XElement(Soap + "Text", ex.Message))))).ToString();
                ctx.Response.StatusCode = 500;
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// Every service is answered at any URL path, chosen only by the root element of the
        /// message, whereas the SEFAZ serves each service at its own endpoint per state.
        /// </summary>
        private XElement Answer(XElement message) => message.Name.LocalName switch
        {
            "consStatServ" or "consStatServCte" or "consStatServCTe" or "consStatServMDFe" => StatusServico(message),
            "enviNFe" => Autorizacao(message),
            "CTe" or "MDFe" => AutorizacaoSincrona(message),
            "consReciNFe" => RetAutorizacao(message),
            "envEvento" => RecepcaoEvento(message),
            "eventoCTe" or "eventoMDFe" => RegistraEvento(message),
            "consSitNFe" or "consSitCTe" or "consSitMDFe" => ConsultaProtocolo(message),
            "inutNFe" => Inutilizacao(message),
            "ConsCad" => ConsultaCadastro(message),
            "distDFeInt" => Distribuicao(message),
            _ => throw new InvalidOperationException($"Serviço não atendido: {message.Name.LocalName}")
        };

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "-03:00";
        private static string V(XElement e, string name) => e?.Descendants().FirstOrDefault(d => d.Name.LocalName == name)?.Value;
        /// <summary>The answer to a message: ret + its name (retConsSitCTe, retEventoMDFe ...), in its namespace and version.</summary>
        private static XElement Ret(XElement message, params object[] content) =>
            new XElement(message.Name.Namespace + ("ret" + char.ToUpper(message.Name.LocalName[0]) + message.Name.LocalName.Substring(1)),
                new XAttribute("versao", message.Attribute("versao")?.Value ?? V(message, "versao") ?? "4.00"), content);
        /// <summary>Document kind of a namespace (NFe, CTe, MDFe): names the Id prefix and the ch/prot/proc elements.</summary>
        private static string Tipo(XNamespace ns) => ns == Cte ? "CTe" : ns == Mdfe ? "MDFe" : "NFe";
        private static string Sigla(string tipo) => tipo.Substring(0, tipo.Length - 1) + "-e";
        private string NovoProtocolo(string cUF) => cUF + "1" + DateTime.Now.ToString("yy") + (++_seq).ToString("0000000000");

        private XElement StatusServico(XElement cons)
        {
            var ns = cons.Name.Namespace;
            var tpAmb = V(cons, "tpAmb");
            var cUF = V(cons, "cUF") ?? V(cons, "cUFAutor");
            var ok = (tpAmb == "1" || tpAmb == "2") && V(cons, "xServ") == "STATUS" && (ns != Nfe || cUF?.Length == 2);
            return Ret(cons,
                new XElement(ns + "tpAmb", tpAmb), new XElement(ns + "verAplic", VerAplic),
                new XElement(ns + "cStat", ok ? "107" : "215"),
                new XElement(ns + "xMotivo", ok ? "Servico em Operacao" : "Rejeicao: Falha no schema XML"),
                new XElement(ns + "cUF", cUF ?? "91"), new XElement(ns + "dhRecbto", Now()), new XElement(ns + "tMed", "1"));
        }

        private XElement Autorizacao(XElement envi)
        {
            var protocolos = envi.Elements(Nfe + "NFe").Select(Autoriza).ToList();
            var tpAmb = V(envi, "tpAmb");
            var cUF = V(envi, "cUF");
            var ret = new XElement(Nfe + "retEnviNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "tpAmb", tpAmb), new XElement(Nfe + "verAplic", VerAplic));
            // A synchronous lot is answered here for any number of NF-e, while the SEFAZ rejects a
            // synchronous lot holding more than one.
            if (envi.Element(Nfe + "indSinc")?.Value == "1")
            {
                ret.Add(new XElement(Nfe + "cStat", "104"), new XElement(Nfe + "xMotivo", "Lote processado"),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Now()), protocolos);
            }
            else
            {
                // An asynchronous lot is processed at once, so a later receipt query never sees it
                // in processing (105).
                var nRec = cUF + (++_seq).ToString("0000000000000");
                _recibos[nRec] = protocolos;
                ret.Add(new XElement(Nfe + "cStat", "103"), new XElement(Nfe + "xMotivo", "Lote recebido com sucesso"),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Now()),
                    new XElement(Nfe + "infRec", new XElement(Nfe + "nRec", nRec), new XElement(Nfe + "tMed", "1")));
            }
            return ret;
        }

        /// <summary>Synchronous CT-e/MDF-e reception: one document, answered with its protocol (retCTe/retMDFe).</summary>
        private XElement AutorizacaoSincrona(XElement doc)
        {
            var ns = doc.Name.Namespace;
            var prot = Autoriza(doc);
            return Ret(doc, new XElement(ns + "tpAmb", V(doc, "tpAmb")), new XElement(ns + "cUF", V(doc, "cUF")),
                new XElement(ns + "verAplic", VerAplic), new XElement(ns + "cStat", "104"), new XElement(ns + "xMotivo", "Lote processado"), prot);
        }

        private XElement RetAutorizacao(XElement cons)
        {
            var nRec = V(cons, "nRec");
            var found = nRec != null && _recibos.TryGetValue(nRec, out var prots);
            return new XElement(Nfe + "retConsReciNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "tpAmb", V(cons, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "nRec", nRec),
                new XElement(Nfe + "cStat", found ? "104" : "106"),
                new XElement(Nfe + "xMotivo", found ? "Lote processado" : "Lote nao localizado"),
                new XElement(Nfe + "cUF", nRec?.Substring(0, 2)), new XElement(Nfe + "dhRecbto", Now()),
                found ? _recibos[nRec] : null);
        }

        /// <summary>Checks one NF-e, CT-e or MDF-e and gives its protocol (cStat 100 with a number, or the rejection).</summary>
        private XElement Autoriza(XElement doc)
        {
            var ns = doc.Name.Namespace;
            var tipo = Tipo(ns);
            var inf = doc.Elements().FirstOrDefault(e => e.Name.LocalName.StartsWith("inf") && e.Attribute("Id") != null);
            var id = inf?.Attribute("Id")?.Value;
            var chave = id?.Substring(Math.Min(tipo.Length, id.Length)) ?? string.Empty;
            string cStat, xMotivo, nProt = null;
            // Only the signature, the key's own check digit, cDV and duplicates are checked. The
            // key is not compared with the document's fields, despite the wording of the 502
            // message. There is no schema validation or any other business rule of the SEFAZ.
            if (!SignatureValid(doc, id, out var digest)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (!ChaveValida(chave)) { cStat = "502"; xMotivo = "Rejeicao: Erro na Chave de Acesso - Campo Id nao corresponde a concatenacao dos campos correspondentes"; }
            else if (V(inf, "cDV") != chave.Substring(43)) { cStat = "253"; xMotivo = "Rejeicao: Digito Verificador da chave de acesso composta invalido"; }
            else if (Autorizadas.ContainsKey(chave)) { cStat = "204"; xMotivo = "Rejeicao: Duplicidade de " + Sigla(tipo); }
            else
            {
                nProt = NovoProtocolo(chave.Substring(0, 2));
                Autorizadas[chave] = (nProt, doc.ToString(SaveOptions.DisableFormatting));
                cStat = "100"; xMotivo = "Autorizado o uso d" + (tipo == "NFe" ? "a " : "o ") + Sigla(tipo);
            }
            var prot = new XElement(ns + ("prot" + tipo), new XAttribute("versao", inf?.Attribute("versao")?.Value ?? "4.00"),
                new XElement(ns + "infProt",
                    new XElement(ns + "tpAmb", V(inf, "tpAmb")), new XElement(ns + "verAplic", VerAplic),
                    new XElement(ns + ("ch" + tipo), chave), new XElement(ns + "dhRecbto", Now()),
                    nProt == null ? null : new XElement(ns + "nProt", nProt),
                    digest == null ? null : new XElement(ns + "digVal", digest),
                    new XElement(ns + "cStat", cStat), new XElement(ns + "xMotivo", xMotivo)));
            if (nProt != null)
            {
                _protocolos[chave] = prot;
                foreach (var parte in new[] { inf.Element(ns + "emit"), inf.Element(ns + "dest") }.Where(p => p != null))
                    _cadastro.Add(new XElement(Nfe + "infCad", new XElement(Nfe + "IE", V(parte, "IE")),
                        new XElement(Nfe + (V(parte, "CNPJ") != null ? "CNPJ" : "CPF"), V(parte, "CNPJ") ?? V(parte, "CPF")),
                        new XElement(Nfe + "UF", V(parte, "UF")), new XElement(Nfe + "cSit", "1"), new XElement(Nfe + "indCredNFe", "1"),
                        new XElement(Nfe + "indCredCTe", "4"), new XElement(Nfe + "xNome", V(parte, "xNome"))));
                if (tipo == "NFe")
                    Distribui(chave, "procNFe_v4.00.xsd", new XElement(Nfe + "nfeProc", new XAttribute("versao", "4.00"), doc, prot));
            }
            return prot;
        }

        /// <summary>Situation of a document: authorized (100), cancelled (101) or closed (132) with its protocol and events, or unknown (217).</summary>
        private XElement ConsultaProtocolo(XElement cons)
        {
            var ns = cons.Name.Namespace;
            var tipo = Tipo(ns);
            var chave = V(cons, "ch" + tipo) ?? string.Empty;
            var autorizada = _protocolos.TryGetValue(chave, out var prot);
            var (cStat, xMotivo) = !autorizada ? ("217", $"Rejeicao: {Sigla(tipo)} nao consta na base de dados da SEFAZ")
                : Canceladas.ContainsKey(chave) ? ("101", $"Cancelamento de {Sigla(tipo)} homologado")
                : Encerradas.ContainsKey(chave) ? ("132", "Encerramento de MDF-e homologado")
                : ("100", "Autorizado o uso d" + (tipo == "NFe" ? "a " : "o ") + Sigla(tipo));
            return Ret(cons,
                new XElement(ns + "tpAmb", V(cons, "tpAmb")), new XElement(ns + "verAplic", VerAplic),
                new XElement(ns + "cStat", cStat), new XElement(ns + "xMotivo", xMotivo),
                new XElement(ns + "cUF", chave.Length >= 2 ? chave.Substring(0, 2) : null), new XElement(ns + "dhRecbto", Now()),
                new XElement(ns + ("ch" + tipo), chave), autorizada ? prot : null,
                _eventos.TryGetValue(chave, out var eventos) ? eventos : null);
        }

        private XElement RecepcaoEvento(XElement env)
        {
            var retornos = env.Elements(Nfe + "evento").Select(RegistraEvento).ToList();
            return new XElement(Nfe + "retEnvEvento", new XAttribute("versao", "1.00"),
                new XElement(Nfe + "idLote", V(env, "idLote")), new XElement(Nfe + "tpAmb", V(env, "tpAmb")),
                new XElement(Nfe + "verAplic", VerAplic), new XElement(Nfe + "cOrgao", V(env, "cOrgao")),
                new XElement(Nfe + "cStat", "128"), new XElement(Nfe + "xMotivo", "Lote de Evento Processado"), retornos);
        }

        private static readonly Dictionary<string, string> TiposEvento = new()
        {
            ["110111"] = "Cancelamento", ["110110"] = "Carta de Correcao", ["110112"] = "Encerramento",
            ["210200"] = "Confirmacao da Operacao", ["210210"] = "Ciencia da Operacao",
            ["210220"] = "Desconhecimento da Operacao", ["210240"] = "Operacao nao Realizada",
        };

        /// <summary>
        /// Registers an event of an authorized document: cancel (110111) and MDF-e closing (110112) with the
        /// matching authorization protocol, CC-e (110110) by the issuer, recipient manifest (2102x0) by the
        /// recipient; each sequence number once.
        /// </summary>
        private XElement RegistraEvento(XElement evento)
        {
            var ns = evento.Name.Namespace;
            var tipo = Tipo(ns);
            var inf = evento.Element(ns + "infEvento");
            var chave = V(inf, "ch" + tipo);
            var tpEvento = V(inf, "tpEvento");
            var autor = V(inf, "CNPJ") ?? V(inf, "CPF");
            var aut = default((string nProt, string xml));
            var chaveAutorizada = chave != null && Autorizadas.TryGetValue(chave, out aut);
            var dest = chaveAutorizada ? V(XElement.Parse(aut.xml).Elements().First().Element(ns + "dest"), "CNPJ") : null;
            var sequencia = $"{chave}-{tpEvento}-{V(inf, "nSeqEvento")}";
            string cStat, xMotivo, nProt = null;
            // Events get no deadline check here: a cancel is accepted at any time after
            // authorization, which the SEFAZ rejects past the legal term.
            if (!SignatureValid(evento, inf?.Attribute("Id")?.Value, out _)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (!TiposEvento.ContainsKey(tpEvento ?? "") || (tpEvento == "110112") != (tipo == "MDFe" && tpEvento == "110112")
                || (tpEvento.StartsWith("2102") && tipo != "NFe")) { cStat = "490"; xMotivo = "Rejeicao: Tipo do evento nao atendido"; }
            else if (!chaveAutorizada) { cStat = "217"; xMotivo = $"Rejeicao: {Sigla(tipo)} nao consta na base de dados da SEFAZ"; }
            else if (Canceladas.ContainsKey(chave)) { cStat = "218"; xMotivo = $"Rejeicao: {Sigla(tipo)} ja esta cancelada na base de dados da SEFAZ"; }
            else if (_sequencias.Contains(sequencia)) { cStat = "573"; xMotivo = "Rejeicao: Duplicidade de evento"; }
            else if (tpEvento.StartsWith("2102") ? autor != dest : autor != chave.Substring(6, 14)) { cStat = "574"; xMotivo = "Rejeicao: O autor do evento diverge do " + (tpEvento.StartsWith("2102") ? "destinatario" : "emissor"); }
            else if ((tpEvento == "110111" || tpEvento == "110112") && V(inf, "nProt") != aut.nProt) { cStat = "222"; xMotivo = "Rejeicao: Protocolo de Autorizacao de Uso difere do cadastrado"; }
            else if (tpEvento == "110112" && Encerradas.ContainsKey(chave)) { cStat = "609"; xMotivo = "Rejeicao: MDF-e ja encerrado"; }
            else
            {
                nProt = NovoProtocolo(chave.Substring(0, 2));
                _sequencias.Add(sequencia);
                if (tpEvento == "110111") Canceladas[chave] = nProt;
                if (tpEvento == "110112") Encerradas[chave] = nProt;
                cStat = "135"; xMotivo = $"Evento registrado e vinculado a {Sigla(tipo)}";
            }
            var ret = new XElement(ns + ("retEvento" + (tipo == "NFe" ? "" : tipo)), new XAttribute("versao", evento.Attribute("versao")?.Value ?? "1.00"),
                new XElement(ns + "infEvento",
                    new XElement(ns + "tpAmb", V(inf, "tpAmb")), new XElement(ns + "verAplic", VerAplic),
                    new XElement(ns + "cOrgao", V(inf, "cOrgao")), new XElement(ns + "cStat", cStat),
                    new XElement(ns + "xMotivo", xMotivo), new XElement(ns + ("ch" + tipo), chave),
                    new XElement(ns + "tpEvento", tpEvento), new XElement(ns + "xEvento", TiposEvento.GetValueOrDefault(tpEvento ?? "")),
                    new XElement(ns + "nSeqEvento", V(inf, "nSeqEvento")), new XElement(ns + "dhRegEvento", Now()),
                    nProt == null ? null : new XElement(ns + "nProt", nProt)));
            if (nProt != null)
            {
                var proc = new XElement(ns + ("procEvento" + tipo), new XAttribute("versao", evento.Attribute("versao")?.Value ?? "1.00"), evento, ret);
                if (!_eventos.TryGetValue(chave, out var lista)) _eventos[chave] = lista = new List<XElement>();
                lista.Add(proc);
                if (tipo == "NFe" && !tpEvento.StartsWith("2102")) Distribui(chave, "procEventoNFe_v1.00.xsd", proc);
            }
            return ret;
        }

        /// <summary>Voids a range of NF-e numbers none of which was authorized or voided before (102).</summary>
        private XElement Inutilizacao(XElement inut)
        {
            var inf = inut.Element(Nfe + "infInut");
            string cUF = V(inf, "cUF"), ano = V(inf, "ano"), cnpj = V(inf, "CNPJ"), mod = V(inf, "mod"), serie = V(inf, "serie");
            long.TryParse(V(inf, "nNFIni"), out var ini);
            long.TryParse(V(inf, "nNFFin"), out var fin);
            var id = $"ID{cUF}{ano}{cnpj}{mod}{serie?.PadLeft(3, '0')}{ini:000000000}{fin:000000000}";
            // Only the first 1000 numbers of a range are checked against authorized keys and
            // recorded as voided, while the answer still gives nNFIni and nNFFin as sent.
            var numeros = Enumerable.Range(0, (int)Math.Max(0, Math.Min(fin - ini + 1, 1000))).Select(i => ini + i).ToList();
            string cStat, xMotivo, nProt = null;
            if (!SignatureValid(inut, inf?.Attribute("Id")?.Value, out _)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (inf.Attribute("Id").Value != id) { cStat = "227"; xMotivo = "Rejeicao: Erro na Chave de Acesso - Campo Id - falta a literal ID"; }
            else if (fin < ini) { cStat = "243"; xMotivo = "Rejeicao: Faixa de numeracao invalida"; }
            else if (Autorizadas.Keys.Any(k => k.Substring(6, 14) == cnpj && k.Substring(20, 2) == mod && int.Parse(k.Substring(22, 3)) == int.Parse(serie) && numeros.Contains(long.Parse(k.Substring(25, 9)))))
            { cStat = "241"; xMotivo = "Rejeicao: Um numero da faixa ja foi utilizado"; }
            else if (numeros.Any(n => Inutilizadas.ContainsKey($"{cnpj}-{mod}-{int.Parse(serie)}-{n}"))) { cStat = "256"; xMotivo = "Rejeicao: Uma NF-e da faixa ja esta inutilizada na Base de dados da SEFAZ"; }
            else
            {
                nProt = NovoProtocolo(cUF);
                numeros.ForEach(n => Inutilizadas[$"{cnpj}-{mod}-{int.Parse(serie)}-{n}"] = nProt);
                cStat = "102"; xMotivo = "Inutilizacao de numero homologado";
            }
            return Ret(inut, new XElement(Nfe + "infInut", new XAttribute("Id", "ID" + (nProt ?? cUF + ano + cnpj)),
                new XElement(Nfe + "tpAmb", V(inf, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", cStat), new XElement(Nfe + "xMotivo", xMotivo), new XElement(Nfe + "cUF", cUF),
                new XElement(Nfe + "ano", ano), new XElement(Nfe + "CNPJ", cnpj), new XElement(Nfe + "mod", mod), new XElement(Nfe + "serie", serie),
                new XElement(Nfe + "nNFIni", ini), new XElement(Nfe + "nNFFin", fin), new XElement(Nfe + "dhRecbto", Now()),
                nProt == null ? null : new XElement(Nfe + "nProt", nProt)));
        }

        /// <summary>
        /// Registry of the taxpayers of a state (111), from the issuers and recipients of what it authorized; unknown: 259;
        /// a query with none of CNPJ, CPF or IE fails the schema (215).
        /// </summary>
        private XElement ConsultaCadastro(XElement cons)
        {
            var inf = cons.Element(Nfe + "infCons");
            ConsultasCadastro.Add(inf);
            var uf = V(inf, "UF");
            var (campo, valor) = V(inf, "IE") != null ? ("IE", V(inf, "IE")) : V(inf, "CNPJ") != null ? ("CNPJ", V(inf, "CNPJ")) : ("CPF", V(inf, "CPF"));
            if (valor == null)
                return Ret(cons, new XElement(Nfe + "infCons", new XElement(Nfe + "verAplic", VerAplic), new XElement(Nfe + "cStat", "215"),
                    new XElement(Nfe + "xMotivo", "Rejeicao: Falha no schema XML"), new XElement(Nfe + "UF", uf), new XElement(Nfe + "dhCons", Now()), new XElement(Nfe + "cUF", V(cons, "cUF"))));
            // The registry holds only issuers and recipients of documents authorized here, with
            // fixed situation and credit flags, not the state's full register of taxpayers.
            var achados = _cadastro.Where(c => V(c, "UF") == uf && V(c, campo) == valor)
                .GroupBy(c => V(c, "IE") + V(c, "CNPJ") + V(c, "CPF")).Select(g => g.First()).ToList();
            return Ret(cons, new XElement(Nfe + "infCons", new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", achados.Any() ? "111" : "259"),
                new XElement(Nfe + "xMotivo", achados.Any() ? "Consulta cadastro com uma ocorrencia" : "Rejeicao: CNPJ da consulta nao cadastrado como contribuinte na UF"),
                new XElement(Nfe + "UF", uf), new XElement(Nfe + campo, valor), new XElement(Nfe + "dhCons", Now()),
                new XElement(Nfe + "cUF", V(cons, "cUF")), achados));
        }

        /// <summary>Adds a document to the national distribution of the NF-e's issuer and recipient (next NSU).</summary>
        private void Distribui(string chave, string schema, XElement xml)
        {
            var nfe = XElement.Parse(Autorizadas[chave].xml).Element(Nfe + "infNFe");
            _distribuicao.Add((chave.Substring(6, 14), V(nfe.Element(Nfe + "dest"), "CNPJ") ?? V(nfe.Element(Nfe + "dest"), "CPF"), schema, xml));
        }

        /// <summary>Documents of interest of a CNPJ/CPF (the recipient's NF-e and their events) after an NSU, at an NSU, or by access key.</summary>
        private XElement Distribuicao(XElement dist)
        {
            var interessado = V(dist, "CNPJ") ?? V(dist, "CPF");
            // Recipients get the full nfeProc at once, with no resNFe summary and no recipient
            // manifest needed first, unlike the national distribution. NSUs here are positions in
            // one list shared by all parties.
            var docs = _distribuicao.Select((d, i) => (nsu: i + 1L, d)).Where(x => x.d.dest == interessado).ToList();
            var chave = V(dist, "chNFe");
            long.TryParse(V(dist, "ultNSU") ?? V(dist, "NSU"), out var nsu);
            string cStat = null;
            if (chave != null)
            {
                docs = _distribuicao.Select((d, i) => (nsu: i + 1L, d)).Where(x => x.d.schema.StartsWith("procNFe") && x.d.xml.Descendants(Nfe + "chNFe").Any(c => c.Value == chave)).ToList();
                if (!docs.Any()) cStat = "217";
                else if (docs.All(x => x.d.dest != interessado && x.d.emit != interessado)) { cStat = "640"; docs.Clear(); }
            }
            else docs = docs.Where(x => dist.Descendants(Nfe + "NSU").Any() ? x.nsu == nsu : x.nsu > nsu).Take(50).ToList();
            cStat ??= docs.Any() ? "138" : "137";
            var maxNsu = _distribuicao.Select((d, i) => (nsu: i + 1L, d)).Where(x => x.d.dest == interessado).Select(x => x.nsu).DefaultIfEmpty(nsu).Max();
            return Ret(dist, new XElement(Nfe + "tpAmb", V(dist, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", cStat),
                new XElement(Nfe + "xMotivo", cStat switch { "138" => "Documento(s) localizado(s)", "137" => "Nenhum documento localizado", "217" => "Rejeicao: NF-e nao consta na base de dados da SEFAZ", _ => "Rejeicao: CNPJ/CPF do interessado nao possui permissao para consultar esta NF-e" }),
                new XElement(Nfe + "dhResp", Now()),
                new XElement(Nfe + "ultNSU", (docs.Any() ? docs.Max(x => x.nsu) : nsu).ToString("000000000000000")),
                new XElement(Nfe + "maxNSU", maxNsu.ToString("000000000000000")),
                docs.Any() ? new XElement(Nfe + "loteDistDFeInt", docs.Select(x => new XElement(Nfe + "docZip",
                    new XAttribute("NSU", x.nsu.ToString("000000000000000")), new XAttribute("schema", x.d.schema), Zip(x.d.xml.ToString(SaveOptions.DisableFormatting))))) : null);
        }

        /// <summary>Access key of 44 digits whose last digit is the modulo-11 check digit of the first 43.</summary>
        public static bool ChaveValida(string chave)
        {
            if (chave.Length != 44 || !chave.All(char.IsDigit)) return false;
            int soma = 0, peso = 2;
            for (int i = 42; i >= 0; i--)
            {
                soma += (chave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            var resto = soma % 11;
            var dv = resto < 2 ? 0 : 11 - resto;
            return chave[43] - '0' == dv;
        }

        /// <summary>The enveloped signature of the element references Id and verifies with the certificate it carries.</summary>
        private static bool SignatureValid(XElement element, string id, out string digest)
        {
            digest = null;
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(element.ToString(SaveOptions.DisableFormatting));
            var signature = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
            if (signature == null || id == null) return false;
            var signed = new SignedXml(doc);
            signed.LoadXml(signature);
            var reference = signed.SignedInfo.References.OfType<Reference>().FirstOrDefault();
            if (reference?.Uri != "#" + id) return false;
            var certData = signature.GetElementsByTagName("X509Certificate", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
            if (certData == null) return false;
            var cert = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(certData.InnerText));
            // With verifySignatureOnly true, only the signature is checked against the certificate
            // carried in the XML. Its chain, validity and holder are not checked, while the SEFAZ
            // requires an ICP-Brasil certificate of the author.
            if (!signed.CheckSignature(cert, true)) return false;
            digest = Convert.ToBase64String(reference.DigestValue);
            return true;
        }

        private static string Unzip(string base64)
        {
            using var input = new GZipStream(new MemoryStream(Convert.FromBase64String(base64)), CompressionMode.Decompress);
            using var reader = new StreamReader(input, Encoding.UTF8);
            return reader.ReadToEnd();
        }

        private static string Zip(string xml)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
                gzip.Write(Encoding.UTF8.GetBytes(xml));
            return Convert.ToBase64String(output.ToArray());
        }

        public void Dispose() => _listener.Close();
    }
}
