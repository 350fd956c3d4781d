using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace FenteDex.Tests
{
    /// <summary>
    /// Starts a stand-in server of stubs/ (built with the tests) on a free loopback port, with a folder of its
    /// own as second argument (where the SMTP stand-in stores the messages it accepts as .eml files).
    /// </summary>
    public sealed class StubProcess : IDisposable
    {
        readonly Process _process;
        public int Port { get; }
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "stub-" + Guid.NewGuid().ToString("N"));

        public StubProcess(string name)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var configuration = dir.FullName.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
            string stub = null;
            for (; dir != null && stub == null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", name, "bin"))) stub = Path.Combine(dir.FullName, "stubs", name);
            var dll = Path.Combine(stub ?? "", "bin", configuration, "net10.0", name + ".dll");
            if (!File.Exists(dll)) throw new FileNotFoundException($"stubs/{name} is not built");

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                $"\"{dll}\" {Port} \"{Folder}\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            // OpenSSL settings that let the SMTP stand-in serve Mono's TLS 1.0 client.
            if (File.Exists(Path.Combine(stub, "openssl.cnf")))
                start.EnvironmentVariables["OPENSSL_CONF"] = Path.Combine(stub, "openssl.cnf");
            _process = Process.Start(start);
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on")) { }
            if (line == null) throw new InvalidOperationException($"stubs/{name} did not start");
        }

        public void Dispose()
        {
            try { _process.Kill(); _process.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(Folder, true); File.Delete(Folder + ".crt"); } catch (IOException) { }
        }
    }
}
