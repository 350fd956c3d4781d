/*
 * Sets up one shared test fixture for the backup engine. It creates a unique temp work folder,
 * makes it both the current directory and the CommonProgramFiles value, starts a SQL server
 * process on a free loopback port, and seeds DBBeltaDex with one Empresa row. NewSettings points
 * the static backup settings at that server and at a folder under the root. Run calls non-public
 * engine methods. Tests run one at a time in a single collection because the current directory,
 * the environment variable and the static settings are process-wide.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using Microsoft.Data.SqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteDex.Services.Backup.Communication.Tests
{
    /// <summary>
    /// A station for the backup engine: a work folder (current directory, so the temp folder
    /// X:\TSBMTemp lands in it), the settings of the backup manager, and the SQL Server stand-in
    /// with a small BeltaDex database, started in the same folder.
    /// </summary>
    public sealed class BackupStation : IDisposable
    {
        private readonly Process _server;

        public BackupStation()
        {
            Root = Path.Combine(Path.GetTempPath(), "fentedex-010-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Directory.SetCurrentDirectory(Root);
            Environment.SetEnvironmentVariable("CommonProgramFiles", Root);

            // Binding to port 0 makes the OS pick a free loopback port; the listener is stopped so
            // the server process can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Walks up from the test output folder until a directory holding stubs/SqlServer is
            // found.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer"))) dir = dir.Parent;
            // When several build outputs contain SqlServer.dll, the most recently written one is
            // used.
            var dll = Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {Port} \"{Path.Combine(Root, "sqldata")}\"")
            { RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = Root });
            // Reading the first output line blocks until the server reports it is listening, so
            // the connections below don't race its startup.
            Assert.StartsWith("listening on", _server.StandardOutput.ReadLine());
            using (var master = new SqlConnection($"Server=127.0.0.1,{Port};User ID=sa;Password=x;Encrypt=False;Database=master"))
            {
                master.Open();
                // The database is created through master first, because the next connection names
                // DBBeltaDex as its database.
                new SqlCommand("CREATE DATABASE [DBBeltaDex]", master).ExecuteNonQuery();
            }
            using (var db = new SqlConnection($"Server=127.0.0.1,{Port};User ID=sa;Password=x;Encrypt=False;Database=DBBeltaDex"))
            {
                db.Open();
                new SqlCommand("CREATE TABLE Empresa (Id INT PRIMARY KEY, Fantasia NVARCHAR(60)); INSERT INTO Empresa VALUES (1, N'Posto Teste')", db).ExecuteNonQuery();
            }
        }

        public string Root { get; }
        public int Port { get; }

        /// <summary>Fresh backup settings with the first backup folder under the work folder.</summary>
        public FileSettings NewSettings(string name)
        {
            var pathBackup = Path.Combine(Root, name);
            Directory.CreateDirectory(pathBackup);
            // Engine code reads the static settings, so each call replaces the settings of the
            // previous one.
            BaseController.SettingFileStatic = new FileSettings
            {
                Cred_ServerName = $"127.0.0.1,{Port}", Cred_Database = "DBBeltaDex", Cred_User = "sa", Cred_Password = "x", Cred_UrlWs = "",
                Config_Bkp_PathBackup = pathBackup, Config_Bkp_LetterUnit = "X", Config_Bkp_FileDatabase = "DBBeltaDex",
                Config_Bkp_CompanyCnpj = "11.222.333/0001-81", Config_Bkp_CompanyName = "Posto Teste",
                Config_Bkp_CompressNtfs = true
            };
            return BaseController.SettingFileStatic;
        }

        /// <summary>Runs a private step of the engine, the way its own schedule runs it.</summary>
        public static object Run(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwrapping makes the test see the engine's own exception instead of the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public void Dispose()
        {
            // Killing the whole process tree and waiting for exit releases the server's files
            // under Root before they are deleted.
            _server.Kill(true);
            _server.WaitForExit();
            // Clearing the pools drops pooled connections to the killed server.
            SqlConnection.ClearAllPools();
            // Root stops being the current directory, since Windows can't delete a directory that
            // is in use that way.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("BackupStation")]
    public class BackupStationCollection : ICollectionFixture<BackupStation>
    {
    }
}
