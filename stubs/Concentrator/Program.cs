// Stands in for the fuel pump concentrator (CBC/Fusion ASCII protocol over TCP) that the
// SuperManager reaches at C027_HostAddress:C027_Porta. Start: dotnet run -- [port] (default 2001);
// it listens on 127.0.0.1 with nozzles 04 and 05 and runs until stopped.
namespace FenteDex.Stubs.Concentrator;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 2001;
        using var fake = new FakeConcentrator(port);
        fake.AddNozzle("04", 5899, 123456);
        fake.AddNozzle("05", 6159, 987654);
        Console.WriteLine($"Concentrator listening on 127.0.0.1:{fake.Port}");
        Thread.Sleep(Timeout.Infinite);
    }
}
