using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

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
            _process.StandardOutput.ReadToEndAsync();
        }

        public void Dispose()
        {
            try { _process.Kill(); _process.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(Folder, true); File.Delete(Folder + ".crt"); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Starts stubs/SqlServer (the stand-in SQL Server, built with the tests) on a free loopback port with
    /// an empty data folder, and points a connection string of the config file at it.
    /// </summary>
    public sealed class SqlServerStub : IDisposable
    {
        readonly StubProcess _server = new StubProcess("SqlServer");
        public int Port => _server.Port;
        public string DataFolder => _server.Folder;

        /// <summary>Points the data source of the named connection string of the config file at the stand-in.
        /// Under Mono ConfigurationManager.RefreshSection does not reload a saved file, so the loaded entry is
        /// set in place (Mono does not lock it).</summary>
        public void PointConnectionString(string name)
        {
            var entry = ConfigurationManager.ConnectionStrings[name];
            entry.ConnectionString = string.Join(";", entry.ConnectionString.Split(';')
                .Select(part => part.Trim().StartsWith("data source", StringComparison.OrdinalIgnoreCase) ? $"data source=127.0.0.1,{Port}" : part));
        }

        /// <summary>Creates the database and runs a schema script in it (T-SQL, batches ending at GO lines).</summary>
        public void CreateDatabase(string name, string scriptFile)
        {
            using (var connection = new SqlConnection($"data source=127.0.0.1,{Port};user id=sa;password=stub;Encrypt=false"))
            {
                connection.Open();
                new SqlCommand($"CREATE DATABASE [{name}]", connection).ExecuteNonQuery();
                connection.ChangeDatabase(name);
                foreach (var batch in Regex.Split(File.ReadAllText(scriptFile), @"^GO\r?$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                    new SqlCommand(batch, connection).ExecuteNonQuery();
            }
        }

        public void Dispose() => _server.Dispose();
    }

    /// <summary>
    /// Creates a missing database with the tables of the model (ObjectContext.CreateDatabase), for the tests of
    /// a model whose own initializer (DropCreateDatabaseIfModelChanges in 046) would apply its migrations.
    /// </summary>
    public sealed class CreateFromModel<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        public void InitializeDatabase(TContext context)
        {
            if (!context.Database.Exists()) ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
        }
    }
}
