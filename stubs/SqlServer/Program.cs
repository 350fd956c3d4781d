// Stand-in for Microsoft SQL Server: the program. Listens on 127.0.0.1 only, speaks TDS 7.4 (Tds/) and
// keeps each database as a SQLite file in the data folder (Engine/). Not SQL Server code.
// Usage: dotnet SqlServer.dll [port (1433)] [data folder (./sqldata)]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenteDex.Stubs.SqlServer.Tds;

namespace FenteDex.Stubs.SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            var dataFolder = Path.GetFullPath(args.Length > 1 ? args[1] : "sqldata");
            Directory.CreateDirectory(dataFolder);
            ISqlEngine engine = new SqliteEngine(dataFolder);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new TdsConnection(client, engine).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
