// Stand-in for the NFS-e gateway (REST on 127.0.0.1 over plain HTTP) that 022's NFSAdmin posts to:
// POST /nfe/gerar/{uf}/{cidade} and /nfe/cancelar/{uf}/{cidade} with JSON {xml, usuario, senha}, the xml being a
// signed GerarNfseEnvio (ABRASF 2.03 RPS) or CancelarNfseEnvio. It checks the gateway account, the signature and
// the RPS (provider, service value, RPS number not used before), issues NFS-e numbered from 1 per provider and
// cancels issued ones; it answers XML in the gateway's namespace with the root GerarNfseResposta (the root the
// callers read for both answers), listing errors in ListaMensagemRetorno. At its root it takes the synchronous
// batch (SOAP action EnviarLoteRpsSincrono, the XML of an EnviarLoteRpsSincronoEnvio in the body): it issues each
// RPS of the lot as a single one and answers EnviarLoteRpsSincronoResposta in a SOAP body. State lives in memory.
// Usage: dotnet NfseGateway.dll [port (8096)]
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text.Json.Nodes;
using System.Xml;
using System.Xml.Linq;

var port = args.Length > 0 ? int.Parse(args[0]) : 8096;
XNamespace ns = "http://www.nfse-gateway.example/files/nfse.xsd";
// Issued NFS-e by provider CNPJ and number; RPS numbers used, by provider.
var issued = new Dictionary<(string, int), (XElement Nfse, bool Cancelled)>();
var rpsUsed = new HashSet<(string, string)>();

HttpStub.Serve(port, (path, body) =>
{
    XElement reply;
    try
    {
        var request = path == "/" ? null : JsonNode.Parse(body)!;
        var service = path.Split('/', StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1);
        lock (issued)
            reply = request == null ? Batch(body)
                : string.IsNullOrEmpty((string?)request["usuario"]) || string.IsNullOrEmpty((string?)request["senha"]) ? Error("E157", "Usuário ou senha do gateway não informados.")
                : service == "gerar" ? Issue((string)request["xml"]!)
                : service == "cancelar" ? Cancel((string)request["xml"]!)
                : Error("E999", $"Serviço {service} inexistente.");
    }
    catch (Exception e) when (e is XmlException or System.Text.Json.JsonException or InvalidOperationException)
    {
        reply = Error("E160", "Arquivo em desacordo com o XML Schema: " + e.Message);
    }
    return ("application/xml; charset=utf-8", 200, reply.ToString(SaveOptions.DisableFormatting));
});

XElement Issue(string xml)
{
    var doc = Signed(xml, out var error);
    if (error != null) return error;
    var inf = doc.Descendants(ns + "InfDeclaracaoPrestacaoServico").Single();
    var cnpj = inf.Element(ns + "Prestador")?.Descendants(ns + "Cnpj").FirstOrDefault()?.Value ?? "";
    var rps = inf.Element(ns + "Rps")?.Descendants(ns + "Numero").FirstOrDefault()?.Value ?? "";
    var valores = inf.Element(ns + "Servico")?.Element(ns + "Valores");
    if (cnpj.Length != 14) return Error("E46", "CNPJ do prestador inválido.");
    if (rps.Length == 0) return Error("E11", "Número do RPS não informado.");
    if (!decimal.TryParse(valores?.Element(ns + "ValorServicos")?.Value, System.Globalization.CultureInfo.InvariantCulture, out var valor) || valor <= 0)
        return Error("E40", "Valor dos serviços não informado.");
    if (!rpsUsed.Add((cnpj, rps))) return Error("E10", $"RPS {rps} já informado.");

    var numero = issued.Keys.Count(k => k.Item1 == cnpj) + 1;
    var declaracao = new XElement(ns + "DeclaracaoPrestacaoServico", new XElement(inf));
    var nfse = new XElement(ns + "Nfse", new XAttribute("versao", "2.03"),
        new XElement(ns + "InfNfse", new XAttribute("Id", $"NFSe{cnpj}{numero:D9}"),
            new XElement(ns + "Numero", numero),
            new XElement(ns + "CodigoVerificacao", Guid.NewGuid().ToString("N")[..8].ToUpperInvariant()),
            new XElement(ns + "DataEmissao", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
            new XElement(ns + "ValoresNfse", valores!.Elements()),
            new XElement(ns + "PrestadorServico", new XElement(ns + "IdentificacaoPrestador", inf.Element(ns + "Prestador")!.Elements())), declaracao));
    issued[(cnpj, numero)] = (nfse, false);
    return Answer(new XElement(ns + "ListaNfse", new XElement(ns + "CompNfse", nfse)));
}

// Each RPS of the lot is issued as a single one; the answer lists their NFS-e, or the errors when any RPS has one.
XElement Batch(string xml)
{
    var answers = XDocument.Parse(xml).Descendants(ns + "ListaRps").Elements(ns + "Rps")
        .Select(rps => Issue(new XElement(ns + "GerarNfseEnvio", rps).ToString(SaveOptions.DisableFormatting))).ToList();
    var errors = answers.Elements(ns + "ListaMensagemRetorno").Elements().ToList();
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    return new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(ns + "EnviarLoteRpsSincronoResposta",
        errors.Count > 0 ? new XElement(ns + "ListaMensagemRetorno", errors) : new XElement(ns + "ListaNfse", answers.Elements(ns + "ListaNfse").Elements()))));
}

XElement Cancel(string xml)
{
    var doc = Signed(xml, out var error);
    if (error != null) return error;
    var pedido = doc.Descendants(ns + "InfPedidoCancelamento").Single();
    var numero = int.TryParse(pedido.Descendants(ns + "Numero").FirstOrDefault()?.Value, out var n) ? n : 0;
    // The request names the provider's document, so the NFS-e is looked up by provider and number.
    var key = (pedido.Descendants(ns + "Cnpj").Concat(pedido.Descendants(ns + "Cpf")).FirstOrDefault()?.Value ?? "", numero);
    if (!issued.ContainsKey(key)) return Error("E79", $"NFS-e {numero} inexistente para o prestador.");
    if (issued[key].Cancelled) return Error("E68", $"NFS-e {numero} já cancelada.");
    issued[key] = (issued[key].Nfse, true);
    return Answer(new XElement(ns + "RetCancelamento", new XElement(ns + "NfseCancelamento", new XAttribute("versao", "2.03"),
        new XElement(ns + "Confirmacao", new XAttribute("Id", $"C{key.Item1}{numero:D9}"), new XElement(ns + "DataHora", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))))));
}

// The document when its XML signature holds (the certificate sent in KeyInfo), else the error to answer.
XDocument Signed(string xml, out XElement? error)
{
    var dom = new XmlDocument { PreserveWhitespace = true };
    dom.LoadXml(xml);
    var signature = dom.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault();
    var signed = new SignedXml(dom);
    if (signature != null) signed.LoadXml(signature);
    var certificate = signed.KeyInfo?.OfType<KeyInfoX509Data>().SelectMany(d => d.Certificates!.OfType<X509Certificate2>()).FirstOrDefault();
    error = signature == null || certificate == null || !signed.CheckSignature(certificate, true) ? Error("E06", "Assinatura digital inválida.") : null;
    return XDocument.Parse(xml);
}

XElement Answer(XElement content) => new(ns + "GerarNfseResposta", content);

XElement Error(string codigo, string mensagem) => Answer(new XElement(ns + "ListaMensagemRetorno",
    new XElement(ns + "MensagemRetorno", new XElement(ns + "Codigo", codigo), new XElement(ns + "Mensagem", mensagem))));
