// Stands in for the fuel pump concentrator (CBC/Fusion ASCII protocol over TCP) that the
// SuperManager reaches at C027_HostAddress:C027_Porta. Start: dotnet run -- [port] [control port]
// (defaults 2001 and the port + 1); it listens on 127.0.0.1 with nozzles 04 and 05 and runs until
// stopped. The control port takes the steps of the people at the pumps, one line each, and answers
// each with a line: "lift 04 [card]" (the card, 16 characters, read at the nozzle's sensor),
// "pour 04 1700" (centilitres), "hang 04", and "cards" (the cards stored in the memory).
using System.Net;
using System.Net.Sockets;

namespace FenteDex.Stubs.Concentrator;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 2001;
        using var fake = new FakeConcentrator(port);
        fake.AddNozzle("04", 5899, 123456);
        fake.AddNozzle("05", 6159, 987654);
        var control = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : fake.Port + 1);
        control.Start();
        Console.WriteLine($"Concentrator listening on 127.0.0.1:{fake.Port}, control on 127.0.0.1:{((IPEndPoint)control.LocalEndpoint).Port}");
        while (true)
        {
            using var client = control.AcceptTcpClient();
            using var reader = new StreamReader(client.GetStream());
            using var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string answer = Control(fake, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                    Console.WriteLine($"{line} -> {answer}");
                    writer.WriteLine(answer);
                }
            }
            catch (IOException) { }
        }
    }

    private static string Control(FakeConcentrator fake, string[] step)
    {
        try
        {
            switch (step.FirstOrDefault())
            {
                case "lift" when step.Length == 2 || step.Length == 3 && step[2].Length == 16:
                    return fake.StartFueling(step[1], step.Length > 2 ? step[2] : null) ? "ok" : "refused: nozzle blocked or stopped";
                case "pour" when step.Length > 2:
                    fake.Pump(step[1], int.Parse(step[2]));
                    return "ok";
                case "hang" when step.Length > 1:
                    fake.FinishFueling(step[1]);
                    return "ok";
                case "cards":
                    return string.Join(" ", fake.Cards());
                default:
                    return "steps: lift NN [card of 16 characters] | pour NN centilitres | hang NN | cards";
            }
        }
        catch (Exception ex) when (ex is KeyNotFoundException or FormatException or InvalidOperationException)
        {
            return "error: " + ex.Message;
        }
    }
}
