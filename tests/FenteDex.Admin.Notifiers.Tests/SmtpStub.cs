using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace FenteDex.Tests
{
    /// <summary>
    /// Starts stubs/Smtp (the stand-in SMTP server, built with the tests) on a free loopback port; the
    /// messages it accepts are stored as .eml files in MailFolder.
    /// </summary>
    public sealed class SmtpStub : IDisposable
    {
        readonly Process _process;
        public int Port { get; }
        public string MailFolder { get; } = Path.Combine(Path.GetTempPath(), "smtpstub-" + Guid.NewGuid().ToString("N"));

        public SmtpStub()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var configuration = dir.FullName.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
            string stub = null;
            for (; dir != null && stub == null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "Smtp", "bin"))) stub = Path.Combine(dir.FullName, "stubs", "Smtp");
            var dll = Path.Combine(stub ?? "", "bin", configuration, "net10.0", "Smtp.dll");
            if (!File.Exists(dll)) throw new FileNotFoundException("stubs/Smtp is not built");

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                $"\"{dll}\" {Port} \"{MailFolder}\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            // OpenSSL settings that let the stand-in serve Mono's TLS 1.0 client.
            start.EnvironmentVariables["OPENSSL_CONF"] = Path.Combine(stub, "openssl.cnf");
            _process = Process.Start(start);
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on")) { }
            if (line == null) throw new InvalidOperationException("stubs/Smtp did not start");
        }

        public void Dispose()
        {
            try { _process.Kill(); _process.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(MailFolder, true); } catch (IOException) { }
        }
    }
}
