// Stand-in for the SEFAZ web services of the NF-e/NFC-e layout 4.00 (SOAP 1.2 over HTTP):
// NFeStatusServico4 (consStatServ), NFeAutorizacao4 (enviNFe), NFeRetAutorizacao4 (consReciNFe),
// NFeConsultaProtocolo4 (consSitNFe) and NFeRecepcaoEvento4 (envEvento, cancellation). It checks the XML signature and the access
// key of every document, keeps what it authorized in memory and answers from that state.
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
        private readonly Dictionary<string, XElement> _eventos = new();
        private readonly Dictionary<string, List<XElement>> _recibos = new();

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
                var dadosMsg = body.Elements().First();
                var message = dadosMsg.Name.LocalName.EndsWith("Zip")
                    ? XElement.Parse(Unzip(dadosMsg.Value))
                    : dadosMsg.Elements().First();
                XElement result;
                lock (_lock) result = Answer(message);
                reply = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(dadosMsg.Name.Namespace + "nfeResultMsg", result))).ToString(SaveOptions.DisableFormatting);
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

        private XElement Answer(XElement message) => message.Name.LocalName switch
        {
            "consStatServ" => StatusServico(message),
            "enviNFe" => Autorizacao(message),
            "consReciNFe" => RetAutorizacao(message),
            "envEvento" => RecepcaoEvento(message),
            "consSitNFe" => ConsultaProtocolo(message),
            _ => throw new InvalidOperationException($"Serviço não atendido: {message.Name.LocalName}")
        };

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "-03:00";
        private static string V(XElement e, string name) => e.Descendants(Nfe + name).FirstOrDefault()?.Value;

        private XElement StatusServico(XElement cons)
        {
            var tpAmb = V(cons, "tpAmb");
            var ok = (tpAmb == "1" || tpAmb == "2") && V(cons, "xServ") == "STATUS" && (V(cons, "cUF")?.Length == 2);
            return new XElement(Nfe + "retConsStatServ", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "tpAmb", tpAmb), new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", ok ? "107" : "215"),
                new XElement(Nfe + "xMotivo", ok ? "Servico em Operacao" : "Rejeicao: Falha no schema XML"),
                new XElement(Nfe + "cUF", V(cons, "cUF")), new XElement(Nfe + "dhRecbto", Now()), new XElement(Nfe + "tMed", "1"));
        }

        private XElement Autorizacao(XElement envi)
        {
            var protocolos = envi.Elements(Nfe + "NFe").Select(AutorizaNFe).ToList();
            var tpAmb = V(envi, "tpAmb");
            var cUF = V(envi, "cUF");
            var ret = new XElement(Nfe + "retEnviNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "tpAmb", tpAmb), new XElement(Nfe + "verAplic", VerAplic));
            if (envi.Element(Nfe + "indSinc")?.Value == "1")
            {
                ret.Add(new XElement(Nfe + "cStat", "104"), new XElement(Nfe + "xMotivo", "Lote processado"),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Now()), protocolos);
            }
            else
            {
                var nRec = cUF + (++_seq).ToString("0000000000000");
                _recibos[nRec] = protocolos;
                ret.Add(new XElement(Nfe + "cStat", "103"), new XElement(Nfe + "xMotivo", "Lote recebido com sucesso"),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Now()),
                    new XElement(Nfe + "infRec", new XElement(Nfe + "nRec", nRec), new XElement(Nfe + "tMed", "1")));
            }
            return ret;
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

        /// <summary>Checks one NF-e and gives its protNFe (cStat 100 with a protocol, or the rejection).</summary>
        private XElement AutorizaNFe(XElement nfe)
        {
            var inf = nfe.Element(Nfe + "infNFe");
            var chave = inf?.Attribute("Id")?.Value?.Replace("NFe", "") ?? string.Empty;
            string cStat, xMotivo, nProt = null;
            if (!SignatureValid(nfe, inf?.Attribute("Id")?.Value, out var digest)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (!ChaveValida(chave)) { cStat = "502"; xMotivo = "Rejeicao: Erro na Chave de Acesso - Campo Id nao corresponde a concatenacao dos campos correspondentes"; }
            else if (V(inf, "cDV") != chave.Substring(43)) { cStat = "253"; xMotivo = "Rejeicao: Digito Verificador da chave de acesso composta invalido"; }
            else if (Autorizadas.ContainsKey(chave)) { cStat = "204"; xMotivo = "Rejeicao: Duplicidade de NF-e"; }
            else
            {
                nProt = chave.Substring(0, 2) + "1" + DateTime.Now.ToString("yy") + (++_seq).ToString("0000000000");
                Autorizadas[chave] = (nProt, nfe.ToString(SaveOptions.DisableFormatting));
                cStat = "100"; xMotivo = "Autorizado o uso da NF-e";
            }
            var prot = new XElement(Nfe + "protNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "infProt",
                    new XElement(Nfe + "tpAmb", V(inf, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "chNFe", chave), new XElement(Nfe + "dhRecbto", Now()),
                    nProt == null ? null : new XElement(Nfe + "nProt", nProt),
                    digest == null ? null : new XElement(Nfe + "digVal", digest),
                    new XElement(Nfe + "cStat", cStat), new XElement(Nfe + "xMotivo", xMotivo)));
            if (nProt != null) _protocolos[chave] = prot;
            return prot;
        }

        /// <summary>Situation of a document: authorized (100) or cancelled (101) with its protocols, or unknown (217).</summary>
        private XElement ConsultaProtocolo(XElement cons)
        {
            var chave = V(cons, "chNFe") ?? string.Empty;
            var autorizada = _protocolos.TryGetValue(chave, out var prot);
            var cancelada = Canceladas.ContainsKey(chave);
            return new XElement(Nfe + "retConsSitNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "tpAmb", V(cons, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", !autorizada ? "217" : cancelada ? "101" : "100"),
                new XElement(Nfe + "xMotivo", !autorizada ? "Rejeicao: NF-e nao consta na base de dados da SEFAZ" : cancelada ? "Cancelamento de NF-e homologado" : "Autorizado o uso da NF-e"),
                new XElement(Nfe + "cUF", chave.Length >= 2 ? chave.Substring(0, 2) : null), new XElement(Nfe + "dhRecbto", Now()),
                new XElement(Nfe + "chNFe", chave), autorizada ? prot : null, cancelada ? _eventos[chave] : null);
        }

        private XElement RecepcaoEvento(XElement env)
        {
            var retornos = env.Elements(Nfe + "evento").Select(RegistraEvento).ToList();
            return new XElement(Nfe + "retEnvEvento", new XAttribute("versao", "1.00"),
                new XElement(Nfe + "idLote", V(env, "idLote")), new XElement(Nfe + "tpAmb", V(env, "tpAmb")),
                new XElement(Nfe + "verAplic", VerAplic), new XElement(Nfe + "cOrgao", V(env, "cOrgao")),
                new XElement(Nfe + "cStat", "128"), new XElement(Nfe + "xMotivo", "Lote de Evento Processado"), retornos);
        }

        /// <summary>Registers a cancellation (110111) of an authorized NF-e whose protocol matches.</summary>
        private XElement RegistraEvento(XElement evento)
        {
            var inf = evento.Element(Nfe + "infEvento");
            var chave = V(inf, "chNFe");
            var tpEvento = V(inf, "tpEvento");
            string cStat, xMotivo, nProt = null;
            if (!SignatureValid(evento, inf?.Attribute("Id")?.Value, out _)) { cStat = "297"; xMotivo = "Rejeicao: Assinatura difere do calculado"; }
            else if (tpEvento != "110111") { cStat = "490"; xMotivo = "Rejeicao: Tipo do evento nao atendido"; }
            else if (chave == null || !Autorizadas.TryGetValue(chave, out var aut)) { cStat = "217"; xMotivo = "Rejeicao: NF-e nao consta na base de dados da SEFAZ"; }
            else if (Canceladas.ContainsKey(chave)) { cStat = "218"; xMotivo = "Rejeicao: NF-e ja esta cancelada na base de dados da SEFAZ"; }
            else if (V(inf, "nProt") != aut.nProt) { cStat = "222"; xMotivo = "Rejeicao: Protocolo de Autorizacao de Uso difere do cadastrado"; }
            else
            {
                nProt = chave.Substring(0, 2) + "1" + DateTime.Now.ToString("yy") + (++_seq).ToString("0000000000");
                Canceladas[chave] = nProt;
                cStat = "135"; xMotivo = "Evento registrado e vinculado a NF-e";
            }
            var ret = new XElement(Nfe + "retEvento", new XAttribute("versao", "1.00"),
                new XElement(Nfe + "infEvento",
                    new XElement(Nfe + "tpAmb", V(inf, "tpAmb")), new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "cOrgao", V(inf, "cOrgao")), new XElement(Nfe + "cStat", cStat),
                    new XElement(Nfe + "xMotivo", xMotivo), new XElement(Nfe + "chNFe", chave),
                    new XElement(Nfe + "tpEvento", tpEvento), new XElement(Nfe + "xEvento", "Cancelamento"),
                    new XElement(Nfe + "nSeqEvento", V(inf, "nSeqEvento")), new XElement(Nfe + "dhRegEvento", Now()),
                    nProt == null ? null : new XElement(Nfe + "nProt", nProt)));
            if (nProt != null) _eventos[chave] = new XElement(Nfe + "procEventoNFe", new XAttribute("versao", "1.00"), evento, ret);
            return ret;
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

        public void Dispose() => _listener.Close();
    }
}
