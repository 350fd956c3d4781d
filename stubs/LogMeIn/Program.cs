// Stand-in for the LogMeIn Rescue web service (API.asmx, SOAP 1.2 on 127.0.0.1 over plain HTTP): the calls that
// 018's LogMein.ImportConvert makes (setReportArea, setTimezone, setDateFormat, setReportDate_v2, setDelimiter,
// getReport, getChat). It answers from the support sessions it holds, which a caller adds by posting a JSON
// array to /stub/sessions (one object per session: the SESSION report's columns by name, times as ISO 8601,
// plus "Chat" and optional "CustomerSurvey" / "TechnicianSurvey" objects with those reports' columns).
// Usage: dotnet LogMeIn.dll [port (8095)]
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

// Answers the listed Rescue SOAP calls from sessions posted as JSON and held in memory, and keeps,
// for each auth code, the report area, time zone, date format, range and delimiter that getReport
// then applies. Unlike the real service, it accepts any non-empty auth code, where the real
// service takes only codes it has issued itself. Any other operation gets a SOAP fault with status
// 500.
var port = args.Length > 0 ? int.Parse(args[0]) : 8095;
XNamespace soap = "http://www.w3.org/2003/05/soap-envelope", api = "https://secure.logmeinrescue.com/API/API.asmx";
var reports = new Dictionary<string, string[]>
{
    ["SESSION"] = ["StartTime", "EndTime", "LastActionTime", "TechnicianName", "TechnicianId", "SessionId", "SessionType", "Status",
        "Nome", "Posto", "Cnpj", "Computador", "Ip", "Cidade", "Tracking", "CustomerIp", "ComputerId", "IncidentToolsUsedId", "Resolved",
        "ChannelId", "ChannelName", "CallingCard", "ConnectingTime", "WaitingTime", "TotalTime", "ActiveTime", "WorkTime", "HoldTime",
        "TransferTime", "RebootingTime", "ReconnectingTime", "Platform", "TechnicianEmail", "TechnicianGroup", "BrowserType"],
    ["CUSTOMER_SURVEY"] = ["TechnicianId", "SessionId", "SubmittedAt", "Nome", "BeltaDex", "Consultor", "Concluido", "Indicacao",
        "Comentario", "TechnicianName", "ChannelId", "ChannelName"],
    ["TECHNICIAN_SURVEY"] = ["TechnicianId", "SessionId", "SubmittedAt", "TechnicianName", "Situacao", "MotivoPendencia", "MotivoChamado",
        "OutrosAssuntos", "HorarioAtendimento", "MotivoNaoRelacionado"],
};
string[] dates = ["StartTime", "EndTime", "LastActionTime", "SubmittedAt"];
var sessions = new List<JsonObject>();
// What each auth code set for its next report: area, time zone (minutes from UTC), date format, range, delimiter.
var state = new Dictionary<string, Dictionary<string, string>>();

HttpStub.Serve(port, (path, request) =>
{
    string reply;
    lock (sessions)
        reply = path == "/stub/sessions" ? AddSessions(request) : Soap(request);
    return reply.StartsWith('<') ? ("application/soap+xml; charset=utf-8", reply.Contains("<soap:Fault>") ? 500 : 200, reply) : ("text/plain", 200, reply);
});

string AddSessions(string json)
{
    var added = JsonNode.Parse(json)!.AsArray().Select(n => n!.AsObject()).ToList();
    sessions.AddRange(added);
    return $"{added.Count} sessions added";
}

string Soap(string envelope)
{
    var call = XElement.Parse(envelope).Element(soap + "Body")!.Elements().First();
    string Arg(string name) => call.Element(api + name)?.Value ?? "";
    var auth = Arg("sAuthCode");
    if (auth.Length == 0) return Fault("No authorization code");
    if (!state.TryGetValue(auth, out var set)) state[auth] = set = new() { ["area"] = "SESSION", ["tz"] = "0", ["format"] = "MMDDYY", ["delimiter"] = "," };
    var op = call.Name.LocalName;
    switch (op)
    {
        case "setReportArea": set["area"] = Arg("eReportArea"); break;
        case "setTimezone": set["tz"] = Arg("sTimezone"); break;
        case "setDateFormat": set["format"] = Arg("eDateFormat"); break;
        case "setDelimiter": set["delimiter"] = Arg("sDelimiter"); break;
        case "setReportDate_v2": set["begin"] = Arg("dBeginDate"); set["end"] = Arg("dEndDate"); break;
        case "getReport": return Reply("getReport", ("sReport", Report(set)));
        case "getChat":
            var session = sessions.FirstOrDefault(s => (string?)s["SessionId"]?.ToString() == Arg("iSessionID"));
            return Reply("getChat", ("sChatLog", (string?)session?["Chat"] ?? ""));
        default: return Fault($"{op} is not served by the stand-in");
    }
    // The real service names each answer after its call: setReportDate_v2 answers setReportDate_OK.
    return Reply(op, default);
}

string Report(Dictionary<string, string> set)
{
    if (!reports.TryGetValue(set["area"], out var columns)) return "";
    var offset = TimeSpan.FromMinutes(int.Parse(set["tz"]));
    var format = set["format"] == "DDMMYY" ? "dd/MM/yyyy HH:mm:ss" : "MM/dd/yyyy HH:mm:ss";
    DateTimeOffset At(JsonNode? value) => DateTimeOffset.Parse(value!.ToString(), CultureInfo.InvariantCulture).ToOffset(offset);
    var begin = set.TryGetValue("begin", out var b) ? DateTimeOffset.Parse(b, CultureInfo.InvariantCulture) : DateTimeOffset.MinValue;
    var end = set.TryGetValue("end", out var e) ? DateTimeOffset.Parse(e, CultureInfo.InvariantCulture) : DateTimeOffset.MaxValue;
    var d = set["delimiter"];
    var report = new StringBuilder(string.Join(d, columns) + d + "\n");
    foreach (var session in sessions.Where(s => At(s["StartTime"]) >= begin && At(s["StartTime"]) <= end))
    {
        var row = set["area"] == "SESSION" ? session : session[set["area"] == "CUSTOMER_SURVEY" ? "CustomerSurvey" : "TechnicianSurvey"] as JsonObject;
        if (row == null) continue;
        report.Append(string.Join(d, columns.Select(c => (row[c] ?? session[c]) is not JsonNode v ? ""
            : dates.Contains(c) ? At(v).ToString(format, CultureInfo.InvariantCulture) : v.ToString()))).Append(d + "\n");
    }
    return report.ToString();
}

string Reply(string op, (string Name, string Value) output)
{
    var result = new XElement(api + (op + "Response"), new XElement(api + (op + "Result"), (op == "setReportDate_v2" ? "setReportDate" : op) + "_OK"));
    if (output.Name != null) result.Add(new XElement(api + output.Name, output.Value));
    return Envelope(result);
}

string Fault(string reason) => Envelope(new XElement(soap + "Fault", new XElement(soap + "Code", new XElement(soap + "Value", "soap:Receiver")),
    new XElement(soap + "Reason", new XElement(soap + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), reason))));

string Envelope(XElement body) => new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", body))
    .ToString(SaveOptions.DisableFormatting);
