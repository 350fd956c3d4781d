// Stand-in for the SMTP servers the suite sends mail through: starts the server on a loopback port and
// stores every accepted message as a .eml file in the mail folder.
// Usage: OPENSSL_CONF=stubs/Smtp/openssl.cnf dotnet Smtp.dll [port] [mail folder]
var port = args.Length > 0 ? int.Parse(args[0]) : 2587;
var folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "smtp-stub");
using var server = new Smtp.SmtpServer(port, folder);
server.Start();
Console.WriteLine($"listening on 127.0.0.1:{port}");
Console.Out.Flush();
// Runs until stdin closes or the process is stopped.
while (Console.In.ReadLine() != null) { }
