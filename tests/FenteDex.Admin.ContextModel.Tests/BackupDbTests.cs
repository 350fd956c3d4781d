using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Admin.ContextModel.Tests
{
    /// <summary>
    /// The backup service's database (DBModel_Backup, server named by the caller) on the stand-in SQL
    /// Server: its initial data as the migrations' Seed writes it.
    /// </summary>
    public class BackupDbTests : IClassFixture<SqlServerStub>
    {
        readonly SqlServerStub _server;
        /// <summary>
        /// xUnit builds one SqlServerStub for the whole class and hands the same instance to each
        /// test, so both database tests create their databases on one server.
        /// </summary>
        public BackupDbTests(SqlServerStub server) => _server = server;

        [Fact]
        public void The_seed_writes_the_profiles_and_the_administrator_once()
        {
            using (var db = new DBModel_Backup($"127.0.0.1,{_server.Port}", password: "stub"))
            {
                ((IObjectContextAdapter)db).ObjectContext.CreateDatabase();
                // Running every seed twice checks that a second run adds no rows: the reopened
                // context must still find exactly four profiles and one user.
                for (int run = 0; run < 2; run++)
                {
                    InitialData.InsertU002Data(db);
                    InitialData.InsertU001Data(db);
                    InitialData.InsertS004Data(db);
                }
            }

            // A fresh context reads the rows back from the server instead of returning entities
            // the first context still tracks.
            using (var db = new DBModel_Backup($"127.0.0.1,{_server.Port}", password: "stub"))
            {
                Assert.Equal(new[] { "Administrador", "Gerente", "Supervisor", "Suporte" }, db.U002_Perfil_Usuario.OrderBy(p => p.U002_ID).Select(p => p.U002_Nome));
                var admin = db.U001_Usuarios.Single();
                Assert.Equal((int)U002_Perfil_Usuario_ENUM.Administrador, admin.U002_Perfil_ID);
                Assert.Equal("Administrador", admin.U002_Perfil_Usuario.U002_Nome);
                Assert.NotEmpty(db.S004_Tipo_Notificacao);
            }
        }

        [Fact]
        public void A_new_seed_after_the_administrator_changed_his_email_adds_no_second_administrator()
        {
            using (var db = new DBModel_Backup($"127.0.0.1,{_server.Port}", "SeedEmail", password: "stub"))
            {
                ((IObjectContextAdapter)db).ObjectContext.CreateDatabase();
                InitialData.InsertU002Data(db);
                InitialData.InsertU001Data(db);
                // The stored email no longer matches what the seed writes, so the count after
                // reseeding shows whether the administrator is recognised some other way.
                db.U001_Usuarios.Single().U001_Email = "chefe@posto.example";
                db.SaveChanges();
                InitialData.InsertU001Data(db);
                Assert.Equal(1, db.U001_Usuarios.Count());
            }
        }

        [Fact]
        public void A_download_request_keeps_its_fields_through_a_data_contract_serializer()
        {
            var serializer = new DataContractSerializer(typeof(L004_Solicitacoes_Download));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new L004_Solicitacoes_Download { C001_Cliente_ID = 7, L004_Informacao = "Pendente", L004_PosicaoChunck = 3 });
            // Rewinding is needed because WriteObject leaves the position at the end, and
            // ReadObject reads from the current position.
            stream.Position = 0;
            var request = (L004_Solicitacoes_Download)serializer.ReadObject(stream);
            Assert.Equal(new object[] { 7, "Pendente", 3 }, new object[] { request.C001_Cliente_ID, request.L004_Informacao, request.L004_PosicaoChunck });
        }
    }
}
