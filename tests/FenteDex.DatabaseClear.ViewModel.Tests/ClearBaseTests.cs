/*
 * Runs ClearBase.ApagaBase against databases created on the SqlServerStub fixture, reached over
 * loopback on the fixture's port with the same sa login the job is given. The constructor points
 * the settings folder and every settings property's provider at test values and initialises the
 * dispatcher before any job is built; xUnit runs it once per test, while one fixture serves the
 * whole class. Scalar opens a fresh connection for each batch, both to seed tables and to count
 * rows afterwards. Each test fills the job's FileCommon connection fields and table list, calls
 * ApagaBase, then checks Info_Linha1 and the data left behind.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using FenteDex.DatabaseClear.ViewModel.Properties;
using FenteDex.Framework.Infra;
using FenteDex.Tests;
using GalaSoft.MvvmLight.Threading;
using Xunit;

namespace FenteDex.DatabaseClear.ViewModel.Tests
{
    /// <summary>
    /// The clear job (ClearBase.ApagaBase) on a store database of the stand-in SQL Server.
    /// </summary>
    public class ClearBaseTests : IClassFixture<SqlServerStub>
    {
        /// <summary>
        /// The suite's settings provider names its file after the entry assembly, which a test
        /// domain lacks.
        /// </summary>
        class TestSettingsManager : SettingsManager
        {
            /// <summary>
            /// The setter discards any assignment, so the name stays fixed whatever the settings
            /// base tries to set.
            /// </summary>
            public override string ApplicationName { get => "FenteDex.Tests"; set { } }
        }

        /// <summary>
        /// Shared by every test of the class, so each test that creates a database uses its own
        /// name, since CREATE DATABASE fails on a name already taken.
        /// </summary>
        readonly SqlServerStub server;

        public ClearBaseTests(SqlServerStub server)
        {
            this.server = server;
            // The settings provider keeps its file under %CommonProgramFiles%\FenteDex.
            Environment.SetEnvironmentVariable("CommonProgramFiles", server.DataFolder);
            foreach (SettingsProperty property in Settings.Default.Properties)
                property.Provider = new TestSettingsManager();
            // The progress list is filled through the dispatcher: the test thread is the UI thread.
            DispatcherHelper.Initialize();
        }

        object Scalar(string database, string sql)
        {
            // ExecuteScalar gives the first column of the first row, or null for a batch such as
            // CREATE DATABASE that returns no rows; callers convert COUNT(*) with Convert.ToInt32.
            using (var conn = new SqlConnection($"data source=127.0.0.1,{server.Port};initial catalog={database};user id=sa;password=stub"))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                    return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void Unticked_tables_are_emptied_and_ticked_ones_kept()
        {
            Scalar("master", "CREATE DATABASE Posto");
            // Seed counts are Clientes 1, Abastecimentos 2, Vendas 1 and Itens 1; the item's Venda
            // is 1, the first identity value of Vendas, so the foreign key holds.
            Scalar("Posto", @"CREATE TABLE [Clientes] ([Código] nvarchar(6) PRIMARY KEY, Nome nvarchar(60));
                INSERT INTO [Clientes] VALUES ('000001', 'CLIENTE');
                CREATE TABLE [Abastecimentos] (ID int IDENTITY(1,1) PRIMARY KEY, Litros float);
                INSERT INTO [Abastecimentos] (Litros) VALUES (10), (20);
                CREATE TABLE [Vendas] (ID int IDENTITY(1,1) PRIMARY KEY, Total money);
                INSERT INTO [Vendas] (Total) VALUES (5);
                CREATE TABLE [Itens] (ID int IDENTITY(1,1) PRIMARY KEY, Venda int REFERENCES [Vendas](ID));
                INSERT INTO [Itens] (Venda) VALUES (1);");

            var job = new ClearBase();
            job.FileCommon.Servidor = $"127.0.0.1,{server.Port}";
            job.FileCommon.Usuario = "sa";
            job.FileCommon.Senha = "stub";
            job.FileCommon.BancoDados = "Posto";
            // A table is ticked only when Tabelas_Cadastros lists it; the assertions below expect
            // [Clientes] alone to be ticked and kept, the other three to be emptied.
            job.Tabelas = new[] { "[Abastecimentos]", "[Clientes]", "[Vendas]", "[Itens]" }
                .Select(t => new objTables { Table = t, IsSelected = job.Tabelas_Cadastros.Contains(t) }).ToList();

            job.ApagaBase();

            Assert.Equal("Processo concluído com sucesso...", job.Info_Linha1);
            Assert.Equal(1, Convert.ToInt32(Scalar("Posto", "SELECT COUNT(*) FROM [Clientes]")));
            // Deleting [Vendas] conflicts with [Itens], which refers to it: [Itens] is emptied first.
            foreach (var table in new[] { "[Abastecimentos]", "[Itens]", "[Vendas]" })
                Assert.Equal(0, Convert.ToInt32(Scalar("Posto", $"SELECT COUNT(*) FROM {table}")));
            Assert.Equal(new[] { "[Abastecimentos]", "[Itens]", "[Vendas]" }, job.TabelasClear.Select(t => t.Table));
            // Qtde is the number of rows deleted from each table and matches the seeds: 2, 1 and
            // 1.
            Assert.Equal(new[] { 2, 1, 1 }, job.TabelasClear.Select(t => t.Qtde));
        }

        [Fact]
        public void A_table_whose_name_holds_GO_is_emptied()
        {
            Scalar("master", "CREATE DATABASE PostoGoias");
            Scalar("PostoGoias", "CREATE TABLE [ICMS_GO] (ID int PRIMARY KEY); INSERT INTO [ICMS_GO] VALUES (1);");

            var job = new ClearBase();
            job.FileCommon.Servidor = $"127.0.0.1,{server.Port}";
            job.FileCommon.Usuario = "sa";
            job.FileCommon.Senha = "stub";
            job.FileCommon.BancoDados = "PostoGoias";
            // IsSelected keeps its default of false, so the table is not ticked and must be
            // emptied.
            job.Tabelas = new List<objTables> { new objTables { Table = "[ICMS_GO]" } };

            job.ApagaBase();

            Assert.Equal("Processo concluído com sucesso...", job.Info_Linha1);
            Assert.Equal(0, Convert.ToInt32(Scalar("PostoGoias", "SELECT COUNT(*) FROM [ICMS_GO]")));
        }

        [Fact]
        public void A_server_that_cannot_be_reached_is_reported()
        {
            // A port with nothing listening on it.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Binding port 0 lets the OS pick a free port; stopping at once leaves nothing
            // listening, so the job's connection is refused.
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var job = new ClearBase();
            job.FileCommon.Servidor = $"127.0.0.1,{port}";
            job.FileCommon.Usuario = "sa";
            job.FileCommon.Senha = "stub";
            job.FileCommon.BancoDados = "Posto";

            job.ApagaBase();

            // The error must be reported and bEmExecucao left false, so the job does not stay
            // marked as running.
            Assert.Equal(("Ocorreram erros no processo de limpeza...", false), (job.Info_Linha1, job.bEmExecucao));
        }
    }
}
