/*
 * Tests the update service's EF model, ModelDb, and its migrations against stub SQL Server
 * processes. UpdateServiceDatabase is the class fixture. Before any test opens a context, it
 * starts one server and points the ModelDb connection string at it. It then builds the
 * UpdateService database from the shipped script and sets the migrate-to-latest initializer. Every
 * ModelDb test shares that database, so each one stores its client under its own CNPJ. Each
 * migration test starts a server of its own and runs a DbMigrator on a "Migrated" database, up or
 * down to a named migration.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using FenteDex.Tests;
using FenteDex.UpdateService.Model.Migrations;
using Xunit;

namespace FenteDex.UpdateService.Model.Tests
{
    /// <summary>
    /// The update service's database (ModelDb) on the stand-in SQL Server, made from the shipped script, with the
    /// initializer the service sets (MigrateDatabaseToLatestVersion).
    /// </summary>
    public sealed class UpdateServiceDatabase : IDisposable
    {
        /// <summary>
        /// The script is read from the test output folder by the fixture, by the script test and by
        /// the migration tests that start from the shipped database.
        /// </summary>
        public static readonly string Script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "UpdateService.sql");
        /// <summary>
        /// The field initializer starts the server process before the constructor body runs, so
        /// Port is known when the connection string is pointed.
        /// </summary>
        readonly SqlServerStub _server = new SqlServerStub();

        public UpdateServiceDatabase()
        {
            // This must come before the first ModelDb is created, because the loaded config entry
            // is changed in place.
            _server.PointConnectionString("ModelDb");
            _server.CreateDatabase("UpdateService", Script);
            // The initializer is set for the ModelDb type, so every ModelDb created later in the
            // process runs it on first use against the database the script just made.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<ModelDb, Configuration>());
        }

        /// <summary>
        /// Disposing stops the server process and deletes its data folder.
        /// </summary>
        public void Dispose() => _server.Dispose();
    }

    public class ModelDbTests : IClassFixture<UpdateServiceDatabase>
    {

        /// <summary>
        /// C003_IsInadimplente is true while C003_IsDesativado is left unset, which lets the
        /// read-back check that an unset flag comes back false.
        /// </summary>
        static C003_Entity Client(string cnpj) => new C003_Entity
        {
            C003_CNPJ_CPF = cnpj, C003_Nome = "Posto Teste", C003_DataCadastro = new DateTime(2021, 10, 1), C003_IsCliente = true,
            C003_IsInadimplente = true, C004_ID = 1
        };

        /// <summary>When an entity changes, the script is made again from the model (CreateDatabaseScript); this fails until then.</summary>
        [Fact]
        public void The_shipped_script_holds_the_create_script_of_the_model()
        {
            // Contains rather than Equal is used because the shipped script may hold more than the
            // model's create script, and removing the carriage returns makes the comparison ignore
            // line endings.
            using (var db = new ModelDb())
                Assert.Contains(((IObjectContextAdapter)db).ObjectContext.CreateDatabaseScript().Replace("\r", ""), File.ReadAllText(UpdateServiceDatabase.Script).Replace("\r", ""));
        }

        [Fact]
        public void A_client_and_a_release_with_its_chunks_are_stored_and_found_as_the_service_reads_them()
        {
            var releaseId = Guid.NewGuid();
            int attachId;
            using (var db = new ModelDb())
            {
                db.C003Entities.Add(Client("11.111.111/0001-11"));
                var release = new S004_Releases
                {
                    S004_Id = releaseId, C006_Id = 1, S004_Name = "BeltaDex", S004_Version = "6.1.19", S004_Build = 19,
                    S004_DateRelease = new DateTime(2021, 10, 5, 13, 30, 0), S004_ProductId = Guid.NewGuid()
                };
                // S005_Size is 3 to match the chunk's position 3, and the read-back compares the
                // two.
                var attach = new S005_ReleasesAttachs { S005_Type = "EXE", S005_Name = "setup.exe", S005_Size = 3, S005_Hash = "5289df737df57326fcdd22597afb1fac" };
                attach.S010_ReleasesChuncks.Add(new S010_ReleasesChuncks { S010_Position = 3, S010_Data = new byte[] { 1, 2, 3 } });
                release.S005_Releases_Anexos.Add(attach);
                db.S004Releases.Add(release);
                db.SaveChanges();
                // S005_Id is read after SaveChanges, since the store assigns it on insert.
                attachId = attach.S005_Id;
            }

            using (var db = new ModelDb())
            {
                // A fresh context with AsNoTracking makes the values come from the database, not
                // from entities cached by the first context.
                var client = db.C003Entities.AsNoTracking().FirstOrDefault(c => c.C003_CNPJ_CPF == "11.111.111/0001-11");
                Assert.True(client.C003_IsInadimplente);
                Assert.False(client.C003_IsDesativado);

                // The chunk's navigations are read inside the using block, while the context is
                // still open.
                var chunk = db.S010ReleasesChuncks.FirstOrDefault(c => c.S005_Id == attachId && c.S010_Position == 3);
                Assert.Equal(new byte[] { 1, 2, 3 }, chunk.S010_Data);
                Assert.Equal(chunk.S010_Position, chunk.S005_Releases_Anexos.S005_Size);
                // The time of day 13:30 is part of the check, so the column must keep more than
                // the date.
                Assert.Equal(new DateTime(2021, 10, 5, 13, 30, 0), chunk.S005_Releases_Anexos.S004_Releases.S004_DateRelease);
            }
        }

        /// <summary>The migrations of 047 run by a DbMigrator on a database of a stand-in of their own.</summary>
        static DbMigrator Migrator(SqlServerStub server) => new DbMigrator(new Configuration
        {
            TargetDatabase = new DbConnectionInfo($"data source=127.0.0.1,{server.Port};initial catalog=Migrated;user id=sa;password=stub;Encrypt=false", "System.Data.SqlClient")
        });

        [Fact]
        public void The_first_migration_stores_an_attachment_under_its_file_name()
        {
            using (var server = new SqlServerStub())
            {
                // The database is not created beforehand, so the migrator builds Migrated itself
                // and applies the migrations up to the first one only.
                Migrator(server).Update("201501051310588_Initial");

                using (var connection = new SqlConnection($"data source=127.0.0.1,{server.Port};initial catalog=Migrated;user id=sa;password=stub;Encrypt=false"))
                {
                    connection.Open();
                    // The rows use the first migration's layout: six positional values for the
                    // release, and S005_NomeAnexo and S005_Anexo for the attachment.
                    new SqlCommand(@"INSERT INTO upd.S004_Releases VALUES ('6f9619ff-8b86-d011-b42d-00c04fc964ff', 6, 'BeltaDex', '6.1.19', 19, '2021-10-05');
                        INSERT INTO upd.S005_Releases_Anexos (S004_Id, S005_Tipo, S005_NomeAnexo, S005_Anexo) VALUES ('6f9619ff-8b86-d011-b42d-00c04fc964ff', 'EXE', 'setup.exe', 0x010203)", connection).ExecuteNonQuery();
                    // In this layout the file name lives in S005_NomeAnexo, not in the model's
                    // S005_Name.
                    Assert.Equal("setup.exe", new SqlCommand("SELECT S005_NomeAnexo FROM upd.S005_Releases_Anexos", connection).ExecuteScalar());
                }
            }
        }

        [Fact]
        public void The_sefaz_services_table_remade_by_its_migrations_stores_a_long_endpoint_address()
        {
            using (var server = new SqlServerStub())
            {
                server.CreateDatabase("Migrated", UpdateServiceDatabase.Script);
                var migrator = Migrator(server);
                // Going down to this migration and then up to the latest replays the migrations
                // that remake S020_ServicosSefaz on the shipped schema.
                migrator.Update("201710241203366_AddColumnC026_Inspected");
                migrator.Update();

                using (var connection = new SqlConnection($"data source=127.0.0.1,{server.Port};initial catalog=Migrated;user id=sa;password=stub;Encrypt=false"))
                {
                    connection.Open();
                    new SqlCommand(@"INSERT INTO dbo.S020_ServicosSefaz (S020_UF, S020_Modelo, S020_Ambiente, S020_Servico, S020_Url, S020_VersaoLayout, S020_Desativado, S020_HasHeader)
                        VALUES ('SP', '55', 2, 'NFeAutorizacao', 'https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx', '4.00', 0, 0)", connection).ExecuteNonQuery();
                    // ExecuteScalar returns the length boxed as an int, which Assert.Equal
                    // compares with 400.
                    Assert.Equal(400, new SqlCommand("SELECT CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'S020_ServicosSefaz' AND COLUMN_NAME = 'S020_Url'", connection).ExecuteScalar());
                }
            }
        }

        [Fact]
        public void The_shipped_database_is_rolled_back_past_the_removal_of_the_old_telemetry_table()
        {
            using (var server = new SqlServerStub())
            {
                server.CreateDatabase("Migrated", UpdateServiceDatabase.Script);
                var migrator = Migrator(server);

                // Targeting a named migration on the shipped database reverts every migration
                // applied after it.
                migrator.Update("201811281319154_SoapData");

                // GetDatabaseMigrations lists the newest applied migration first, so after the
                // rollback the first entry must be the target.
                Assert.Equal("201811281319154_SoapData", migrator.GetDatabaseMigrations().First());
            }
        }

        [Fact]
        public void A_client_that_is_still_referenced_cannot_be_deleted()
        {
            int clientId;
            using (var db = new ModelDb())
            {
                var client = Client("22.222.222/0001-22");
                // The status row also brings a new software row, so one SaveChanges inserts the
                // client, the software and the status, with the client first.
                client.S016_Sistema_Status.Add(new S016_Sistema_Status
                {
                    S016_Versao = "6.1.19", S016_Mensagem = "ok",
                    C006_SoftwaresComercializados = new C006_SoftwaresComercializados { C006_Descricao = "BeltaDex", C006_Versao = "6.1.19" }
                });
                db.C003Entities.Add(client);
                db.SaveChanges();
                clientId = client.C003_ID;
            }

            using (var db = new ModelDb())
            {
                // Only the client is removed, and its status row still points at it, so the delete
                // is refused when saved.
                db.C003Entities.Remove(db.C003Entities.Single(c => c.C003_ID == clientId));
                var error = Assert.Throws<DbUpdateException>(() => db.SaveChanges());
                // GetBaseException walks past the EF wrappers to the SqlException, whose Number
                // must be 547.
                Assert.Equal(547, Assert.IsType<SqlException>(error.GetBaseException()).Number);
            }
        }
    }
}
