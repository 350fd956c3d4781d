// Stand-in for a bank's Pix API: the program. Listens on 127.0.0.1 only (see PixBankServer.cs).
// Usage: dotnet PixBank.dll [port (5080)]; point the account's UrlPix / UrlPixToken at it.
using System;
using System.Threading;

namespace FenteDex.Stubs.PixBank
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (var server = new PixBankServer(port))
            {
                server.Start();
                Console.WriteLine($"Pix bank stand-in on {server.Url}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
