// Stands in for the fuel pump concentrator (CBC/Fusion ASCII protocol over TCP): keeps its nozzles
// (price, totalizer, mode, fueling in progress) and the queue of finished fuelings, and answers the
// commands "(&V)", "(&A)", "(&I)", "(&TnnLKK)", "(&TnnUKK)", "(&Unn00ppppKK)", "(&Unnl0ppppKK)",
// "(&MnnxKK)" and "(&Hhhmmss)" from that state. With identification cards (automation model 1) it
// also keeps the cards stored in its memory by position and the cards read at the nozzles, and
// answers "(&AKK)" (fueling with the attendant's card), "(?AKK)" (next card read), "(?F27G…KK)"
// (store a card), "(?FFFA…KK)" (remove it), "(?F00L…KK)" (wipe the memory), "(?LFnnnnnnKK)" (check
// a position) and "(?I88)". Replies are "(" + data [+ checksum] + ")", the checksum being the sum of
// the data characters mod 256 in 2 hex digits; errors are "(?x)".
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace FenteDex.Stubs.Concentrator;

public sealed class FakeConcentrator : IDisposable
{
    private sealed class Nozzle
    {
        public int[] Prices = new int[10];   // by price level, 4 digits, 3 decimals (5899 = 5,899)
        public long Totalizer;               // litres x 100
        public char Mode = 'A';              // A authorized, B blocked, L free, S stopped
        public int? FuelingCentilitres;       // fueling in progress
        public string Card = new('0', 16);  // card read when the nozzle was lifted (zeros: none)
    }

    private readonly object _lock = new();
    private readonly Dictionary<string, Nozzle> _nozzles = new();
    private readonly Queue<(string Data, string Card)> _sales = new();
    private readonly Queue<string> _reads = new();
    private readonly SortedDictionary<int, string> _cards = new();
    private readonly TcpListener _listener;
    private readonly List<TcpClient> _clients = new();
    private int _register;

    public int Port { get; }
    public string Clock { get; private set; } = string.Empty;

    public FakeConcentrator(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public void AddNozzle(string code, int price, long totalizer)
    {
        lock (_lock) _nozzles[code] = new Nozzle { Prices = Enumerable.Repeat(price, 10).ToArray(), Totalizer = totalizer };
    }

    public char Mode(string code) { lock (_lock) return _nozzles[code].Mode; }

    public int Price(string code, int level = 0) { lock (_lock) return _nozzles[code].Prices[level]; }

    /// <summary>The cards stored in the memory, by position.</summary>
    public string[] Cards() { lock (_lock) return _cards.Values.ToArray(); }

    /// <summary>Lifts the nozzle, with the card (16 characters) read at its sensor if any: refused
    /// (false) unless its mode lets it pump.</summary>
    public bool StartFueling(string code, string card = null)
    {
        lock (_lock)
        {
            var n = _nozzles[code];
            if (n.Mode is 'B' or 'S') return false;
            n.FuelingCentilitres = 0;
            n.Card = card ?? new string('0', 16);
            var now = DateTime.Now;
            if (card != null)
                _reads.Enqueue($"A{card}{code}{now:dd}{now:HH}{now:mm}{now:MM}{++_register % 10000:0000}00");
            return true;
        }
    }

    public void Pump(string code, int centilitres) { lock (_lock) _nozzles[code].FuelingCentilitres += centilitres; }

    /// <summary>Hangs the nozzle up: the fueling goes to the queue with the level-0 price.</summary>
    public void FinishFueling(string code)
    {
        lock (_lock)
        {
            var n = _nozzles[code];
            int litres = n.FuelingCentilitres ?? 0;
            n.FuelingCentilitres = null;
            n.Totalizer += litres;
            long money = (long)Math.Round(litres * (decimal)n.Prices[0] / 1000m);
            var now = DateTime.Now;
            _sales.Enqueue(($"{money:000000}{litres:000000}{n.Prices[0]:0000}3A0130{code}{now:dd}{now:HH}{now:mm}{now:MM}{++_register % 10000:0000}{n.Totalizer:0000000000}00", n.Card));
        }
    }

    public static string CheckSum(string text) => (text.Sum(c => c) % 256).ToString("X2");

    private static string Reply(string data) => "(" + data + CheckSum(data) + ")";

    private void Accept()
    {
        try
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                lock (_clients) _clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            var buffer = new byte[1024];
            var pending = new StringBuilder();
            try
            {
                var stream = client.GetStream();
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, read));
                    string text = pending.ToString();
                    int start, end;
                    while ((start = text.IndexOf('(')) >= 0 && (end = text.IndexOf(')', start)) > 0)
                    {
                        string reply = Answer(text.Substring(start + 1, end - start - 1));
                        text = text.Substring(end + 1);
                        if (reply.Length > 0)
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    pending.Clear().Append(text);
                }
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException) { }
        }
    }

    /// <summary>Answers one command (without its parentheses) from the state.</summary>
    public string Answer(string cmd)
    {
        lock (_lock)
        {
            if (cmd == "&V")
                return "(" + string.Concat(_nozzles.Where(n => n.Value.FuelingCentilitres.HasValue)
                                                   .Select(n => $"{n.Key}{n.Value.FuelingCentilitres:000000}")) + ")";
            if (cmd == "&A")
                return _sales.Count == 0 ? "(0)" : Reply(_sales.Peek().Data);
            if (cmd == "&I")
            {
                if (_sales.Count > 0) _sales.Dequeue();
                return string.Empty;
            }
            if (Regex.IsMatch(cmd, @"^&H\d{6}$"))
            {
                Clock = cmd.Substring(2);
                return "(&H)";
            }

            // The commands below end with the checksum of the text before it.
            if (cmd.Length < 4 || CheckSum(cmd[..^2]) != cmd[^2..])
                return "(?r)";
            string body = cmd[..^2];

            if (body == "&A")
                return _sales.Count == 0 ? "(0)" : Reply($"A{_sales.Peek().Data}{_sales.Peek().Card}000000");
            if (body == "?A")
                return _reads.Count == 0 ? "(0)" : Reply(_reads.Dequeue());
            if (body == "?I")
                return "()";
            if (body.StartsWith("?F00L"))
            {
                _cards.Clear();
                return "(FL)";
            }
            var m = Regex.Match(body, @"^\?F27G(.{16})0{16}$");
            if (m.Success)
            {
                int position = _cards.FirstOrDefault(c => c.Value == m.Groups[1].Value).Key;
                if (position == 0)
                    _cards[position = Enumerable.Range(1, _cards.Count + 1).First(p => !_cards.ContainsKey(p))] = m.Groups[1].Value;
                return Reply($"FG{position:000000}{_cards.Count:000000}{m.Groups[1].Value}{new string('0', 18)}");
            }
            m = Regex.Match(body, @"^\?FFFA(.{16})00(\d+)00000000$");
            if (m.Success)
            {
                int position = int.Parse(m.Groups[2].Value);
                if (!_cards.TryGetValue(position, out var card) || card != m.Groups[1].Value) return "(0)";
                _cards.Remove(position);
                return Reply($"FA{position:000000}{_cards.Count:000000}{card}{new string('0', 18)}");
            }
            m = Regex.Match(body, @"^\?LF(\d+)$");
            if (m.Success)
                return _cards.TryGetValue(int.Parse(m.Groups[1].Value), out var held) ? Reply($"LF{m.Groups[1].Value}{held}") : "(0)";

            m = Regex.Match(body, @"^&T(..)([LU])$");
            if (m.Success)
            {
                if (!_nozzles.TryGetValue(m.Groups[1].Value, out var n)) return "(?b)";
                string data = "T" + n.Mode + m.Groups[1].Value
                              + (m.Groups[2].Value == "L" ? $"{n.Totalizer % 100000000:00000000}" : $"{n.Prices[1]:0000}{n.Prices[0]:0000}");
                return "(" + data + CheckSum(data) + ")";
            }
            m = Regex.Match(body, @"^&U(..)(\d)0(\d{4})$");
            if (m.Success)
            {
                if (!_nozzles.TryGetValue(m.Groups[1].Value, out var n)) return "(?b)";
                if (n.FuelingCentilitres.HasValue) return "(?t)";
                n.Prices[int.Parse(m.Groups[2].Value)] = int.Parse(m.Groups[3].Value);
                return "(U" + m.Groups[1].Value + ")";
            }
            m = Regex.Match(body, @"^&M(..)(.)$");
            if (m.Success)
            {
                if (!_nozzles.TryGetValue(m.Groups[1].Value, out var n)) return "(?b)";
                if ("ABLS".IndexOf(m.Groups[2].Value[0]) < 0) return "(?m)";
                n.Mode = m.Groups[2].Value[0];
                return "(M" + m.Groups[1].Value + ")";
            }
            return "(?m)";
        }
    }

    /// <summary>Switches the concentrator off: it stops listening and closes the links it holds.</summary>
    public void Dispose()
    {
        _listener.Stop();
        lock (_clients) _clients.ForEach(c => c.Close());
    }
}
