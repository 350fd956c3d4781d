/*
 * This fixture starts the SqlServer stub as a separate dotnet process on a free loopback port. It
 * builds the BeltaDex database from the schema script and seeds one Empresa row at build 1043. The
 * assembly attribute turns off parallel runs for the whole test assembly, because the tests share
 * this server and the static BaseController settings. Dispose kills the process, drops pooled
 * connections and deletes the data folder, in that order.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.Data.SqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteDex.Framework.CommonsBase.Tests
{
    /// <summary>
    /// The station database (BeltaDex, from 009's script) on the SQL Server stand-in, with one
    /// company row, and settings that point BaseController at it.
    /// </summary>
    public sealed class StationDatabase : IDisposable
    {
        private readonly Process _server;
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "fentedex-007-" + Guid.NewGuid().ToString("N"));

        public StationDatabase()
        {
            // The port is only known after the server starts. UseSettings needs it to build the
            // server name.
            _server = StartWithBeltaDex(_dataFolder, out var port);
            Port = port;

            // UseSettings must run first, so that the ConnectionString of a new BaseController
            // points at this server.
            UseSettings();
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.Empresa.Add(new Empresa
                {
                    IDEmpresa = Guid.NewGuid(), Data_Expiração = "31/12/2030", NFeInfo = "0", Contador_EMail = "",
                    RazaoSocial = "Posto Teste Ltda", CNPJ = "11.222.333/0001-81", Endereco = "Av. Brasil", Numero = "100",
                    Complemento = "Loja 1", Bairro = "Centro", CEP = "01001000", Cidade = "Sao Paulo", UF = "SP",
                    NumeroTelefone = "1130000000", LastUpdate_ID = 1043
                });
                context.SaveChanges();
            }
        }

        public int Port { get; }

        /// <summary>
        /// Starts the SQL Server stand-in on a free port with a BeltaDex database made from 009's
        /// script, and gives back its process.
        /// </summary>
        public static Process StartWithBeltaDex(string dataFolder, out int port)
        {
            // Binding port 0 makes the OS pick a free port. The listener is stopped at once so the
            // server can bind to that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer"))) dir = dir.Parent;
            // When there are several builds, the most recently written SqlServer.dll is used.
            var dll = Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            // The server takes the port and the data folder as arguments. Its output is redirected
            // so its ready line can be read.
            var server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {port} \"{dataFolder}\"") { RedirectStandardOutput = true, UseShellExecute = false });
            // ReadLine blocks until the server prints its first line, which must start with
            // "listening on".
            Assert.StartsWith("listening on", server.StandardOutput.ReadLine());

            var serverCs = $"Server=127.0.0.1,{port};User ID=sa;Password=x;Encrypt=False";
            using (var master = new SqlConnection(serverCs + ";Database=master"))
            {
                master.Open();
                new SqlCommand("CREATE DATABASE [BeltaDex]", master).ExecuteNonQuery();
            }
            using (var connection = new SqlConnection(serverCs + ";Database=BeltaDex"))
            {
                connection.Open();
                // The schema script is read from Schema/BeltaDex.sql under the output folder.
                var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", "BeltaDex.sql"));
                // GO is a batch separator for client tools, not T-SQL, so the script is cut at
                // lines that hold only GO. Multiline makes ^ and $ match at each line, \r? accepts
                // CRLF endings, and empty pieces are skipped.
                foreach (var batch in Regex.Split(script, @"^GO\r?$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                    new SqlCommand(batch, connection).ExecuteNonQuery();
            }
            return server;
        }

        /// <summary>Settings of a station whose database is this one.</summary>
        public FileSettings UseSettings()
        {
            // This replaces the static settings of every BaseController with a new object. The
            // same object is returned so callers can set more fields on it.
            BaseController.SettingFileStatic = new FileSettings
            {
                Cred_ServerName = $"127.0.0.1,{Port}", Cred_Database = "BeltaDex", Cred_User = "sa", Cred_Password = "x", Cred_UrlWs = ""
            };
            return BaseController.SettingFileStatic;
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree. WaitForExit waits until it is gone before
            // the files are deleted.
            _server.Kill(true);
            _server.WaitForExit();
            // Pooled connections to the stopped server are discarded, so later connections do not
            // reuse them.
            SqlConnection.ClearAllPools();
            Directory.Delete(_dataFolder, true);
        }
    }

    /// <summary>
    /// Tests join this fixture with [Collection("StationDatabase")], so one server is shared by
    /// every such class.
    /// </summary>
    [CollectionDefinition("StationDatabase")]
    public class StationDatabaseCollection : ICollectionFixture<StationDatabase>
    {
    }
}
