/*
 * Runs ContextModel over a real SQL Server connection. A server process from stubs/SqlServer is
 * started on a free port with its own temporary data folder, and the database is created from the
 * shipped Schema/BeltaDex.sql. Separate contexts then insert rows, read them back, update one and
 * filter with IN. Each context is new, so values are read from the database rather than from
 * tracked entities. The finally block stops the process, clears the connection pools and deletes
 * the data folder whatever the outcome.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.Data.SqlClient;
using Xunit;

namespace FenteDex.Framework.ModelConfiguration.Tests
{
    /// <summary>
    /// Creates the station database from the script shipped with 009 on the SQL Server stand-in
    /// (stubs/SqlServer) and uses it through ContextModel.
    /// </summary>
    public class StationDatabaseTests
    {
        [Fact]
        public void ShippedScript_CreatesTheDatabase_ContextModelWritesAndReadsEmpresaAndT008()
        {
            // A unique folder per run keeps this server's data files apart from those of other
            // runs.
            var dataFolder = Path.Combine(Path.GetTempPath(), "fentedex-009-" + Guid.NewGuid().ToString("N"));
            var port = FreePort();
            using var server = StartSqlServerStandIn(port, dataFolder);
            try
            {
                // Encrypt=False lets the client connect without TLS; the database name is added
                // only once CreateDatabase has created it.
                var serverCs = $"Server=127.0.0.1,{port};User ID=sa;Password=x;TrustServerCertificate=True;Encrypt=False";
                var cs = serverCs + ";Database=BeltaDex";
                CreateDatabase(serverCs, cs);
                var idEmpresa = Guid.NewGuid();

                using (var context = new ContextModel(cs))
                {
                    context.Empresa.Add(new Empresa { IDEmpresa = idEmpresa, Data_Expiração = "31/12/2030", NFeInfo = "0", RazaoSocial = "Posto Teste", CNPJ = "11.222.333/0001-81", Contador_EMail = "" });
                    context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                    {
                        NotasFiscais_Movimentos = new NotasFiscais_Movimentos { Numero_Nota_Fiscal = 123 },
                        T008_Tipo = 1, T008_Estacao = "CAIXA01", T008_DataHora = new DateTime(2024, 5, 10, 8, 0, 0), T008_Modelo = "55"
                    });
                    // Three rows are saved: the Empresa, the T008 request, and the
                    // NotasFiscais_Movimentos row added through the request's navigation property.
                    Assert.Equal(3, context.SaveChanges());
                }

                using (var context = new ContextModel(cs))
                {
                    Assert.Equal(idEmpresa, context.Empresa.Single(e => e.CNPJ == "11.222.333/0001-81").IDEmpresa);
                    var solicitacao = context.T008_Nfe_Solicitacoes.Single(t => t.T008_Estacao == "CAIXA01");
                    // No Include is used, so reading 123 works only if the context fills this
                    // navigation by itself.
                    Assert.Equal(123, solicitacao.NotasFiscais_Movimentos.Numero_Nota_Fiscal);
                    // The update is saved here and checked from a third context.
                    solicitacao.T008_NumeroTentativas = 2;
                    context.SaveChanges();
                }

                using (var context = new ContextModel(cs))
                {
                    Assert.Equal(2, context.T008_Nfe_Solicitacoes.Single().T008_NumeroTentativas);
                    // Contains over a local array, as 007 and 011 filter by type: EF Core must translate it to IN.
                    var tipos = new[] { 1, 3 };
                    // With types {1, 3} and a single request of type 1, exactly one row matches.
                    Assert.Single(context.T008_Nfe_Solicitacoes.Where(t => tipos.Contains(t.T008_Tipo)).ToList());
                }
            }
            finally
            {
                // Kill(true) stops the whole process tree; after it exits, pooled connections to
                // the stopped server are dropped before the data folder is deleted.
                server.Kill(true);
                server.WaitForExit();
                SqlConnection.ClearAllPools();
                Directory.Delete(dataFolder, true);
            }
        }

        /// <summary>
        /// Creates the empty database through master, then runs the shipped script in batches split
        /// at lines holding only GO, because GO is a tool separator and not T-SQL. The pattern
        /// allows a trailing carriage return, and empty batches are skipped.
        /// </summary>
        private static void CreateDatabase(string serverCs, string cs)
        {
            using (var master = new SqlConnection(serverCs + ";Database=master"))
            {
                master.Open();
                using var create = new SqlCommand("CREATE DATABASE [BeltaDex]", master);
                create.ExecuteNonQuery();
            }

            var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", "BeltaDex.sql"));
            using var connection = new SqlConnection(cs);
            connection.Open();
            foreach (var batch in Regex.Split(script, @"^GO\r?$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
            {
                using var command = new SqlCommand(batch, connection);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binding port 0 lets the operating system choose a free port, which is read and then
        /// released.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Walks up from the test output folder until stubs/SqlServer exists, takes the most
        /// recently written SqlServer.dll under its bin folder, and starts it with dotnet, passing
        /// the port and the data folder. Reading the first output line blocks until the server
        /// reports it is listening, so no connection is tried before it is ready.
        /// </summary>
        private static Process StartSqlServerStandIn(int port, string dataFolder)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer"))) dir = dir.Parent;
            var dll = Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {port} \"{dataFolder}\"") { RedirectStandardOutput = true, UseShellExecute = false });
            var line = process.StandardOutput.ReadLine();
            Assert.StartsWith("listening on", line);
            return process;
        }
    }
}
