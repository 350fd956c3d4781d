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
    /// Starts stubs/SqlServer (the stand-in SQL Server, built with the tests) on a free loopback port with
    /// an empty data folder, and points a connection string of the config file at it.
    /// </summary>
    public sealed class SqlServerStub : IDisposable
    {
        readonly Process _process;
        public int Port { get; }
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "sqlstub-" + Guid.NewGuid().ToString("N"));

        public SqlServerStub()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Directory.CreateDirectory(DataFolder);

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                $"\"{FindServer()}\" {Port} \"{DataFolder}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _process = Process.Start(start);
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on")) { }
            if (line == null) throw new InvalidOperationException("stubs/SqlServer did not start");
            _process.StandardOutput.ReadToEndAsync();
        }

        /// <summary>stubs/SqlServer/bin/(same configuration as the tests)/net10.0/SqlServer.dll.</summary>
        static string FindServer()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var configuration = dir.FullName.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
            for (; dir != null; dir = dir.Parent)
            {
                var dll = Path.Combine(dir.FullName, "stubs", "SqlServer", "bin", configuration, "net10.0", "SqlServer.dll");
                if (File.Exists(dll)) return dll;
            }
            throw new FileNotFoundException("stubs/SqlServer is not built");
        }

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

        public void Dispose()
        {
            try { _process.Kill(); _process.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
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
