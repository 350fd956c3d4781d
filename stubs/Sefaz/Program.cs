// Stand-in for the SEFAZ web services: starts the server on a loopback port.
// Usage: dotnet Sefaz.dll [port]
var port = args.Length > 0 ? int.Parse(args[0]) : 8090;
using var server = new Sefaz.SefazServer(port);
server.Start();
Console.WriteLine($"listening on 127.0.0.1:{port}");
Console.Out.Flush();
// Runs until the process is stopped.
Thread.Sleep(Timeout.Infinite);
