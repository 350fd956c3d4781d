/*
 * Checks the update web service over HTTP as clients reach it, with one self-hosted instance
 * shared by every test of the class. SelfHostedService points the ModelDb connection at a
 * SqlServerStub and builds the database from the shipped schema script. It then starts Program's
 * host on a free loopback port and offers JSON Get and Post helpers. Each test seeds rows through
 * ModelDb, calls an operation, and reads the database again to check what was stored. Because the
 * database is shared, every test works on its own CNPJs, and the module test switches its release
 * off afterwards.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Web;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Tests;
using FenteDex.UpdateService.Model;
using FenteDex.UpdateService.Model.Migrations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenteDex.WS.UpdateService.Tests
{
    /// <summary>
    /// The service self-hosted by Program on a free loopback port, over its database made from the shipped script
    /// (047's Schema/UpdateService.sql) on the stand-in SQL Server, as the README starts it.
    /// </summary>
    public sealed class SelfHostedService : IDisposable
    {
        readonly SqlServerStub _server = new SqlServerStub();
        readonly WebServiceHost _host;
        readonly Uri _baseAddress;
        public Uri BaseAddress => _baseAddress;

        public SelfHostedService()
        {
            // The connection string and the database are set up before Program.Start, so the host
            // only starts once its data is in place.
            _server.PointConnectionString("ModelDb");
            _server.CreateDatabase("UpdateService", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "UpdateService.sql"));

            // Binding port 0 yields a free port, which is released again before the host binds it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _baseAddress = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/");
            probe.Stop();
            _host = Program.Start(_baseAddress);
        }

        public JToken Get(string path)
        {
            using (var web = new WebClient())
            {
                try
                {
                    return JToken.Parse(web.DownloadString(new Uri(_baseAddress, path)));
                }
                catch (WebException e) when (e.Response != null)
                {
                    // Only failures that carry a response are rewrapped: the service's error body
                    // becomes the message, and the original exception stays as inner exception so
                    // its status code can still be read. Failures without a response propagate
                    // unchanged.
                    throw new WebException(new StreamReader(e.Response.GetResponseStream()).ReadToEnd(), e);
                }
            }
        }

        public JToken Post(string path, object body)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The body is serialized by Json.NET and the answer parsed as a JToken, e.g. a
                // JSON true.
                return JToken.Parse(web.UploadString(new Uri(_baseAddress, path), JsonConvert.SerializeObject(body)));
            }
        }

        public void Dispose()
        {
            // The host is closed before the server it depends on is disposed.
            _host.Close();
            _server.Dispose();
        }
    }

    /// <summary>
    /// The fixture is built once for the class, so rows written by one test stay visible to the
    /// others.
    /// </summary>
    public class UpdateServiceTests : IClassFixture<SelfHostedService>
    {
        static readonly Guid BeltaDex = Guid.Parse("F71400C8-6A16-407A-9ACA-163668A40FE1");
        static readonly Guid Nfe = Guid.Parse("4c666829-4ccd-47d7-9caa-37d8cc3c1416");
        readonly SelfHostedService _service;

        public UpdateServiceTests(SelfHostedService service) => _service = service;

        /// <summary>
        /// Adds a client entity and, when a build is given, a link row for product 1 holding that
        /// build; nothing is saved here.
        /// </summary>
        static C003_Entity Client(ModelDb db, string cnpj, string build = null)
        {
            var client = db.C003Entities.Add(new C003_Entity { C003_CNPJ_CPF = cnpj, C003_Nome = "Posto", C003_DataCadastro = DateTime.Now, C003_IsCliente = true });
            if (build != null)
                db.R004_C003XC006.Add(new R004_C003XC006 { C003_Entity = client, C006_ID = 1, R004_Build = build });
            return client;
        }

        /// <summary>
        /// Adds a release of product 1 and, when data is given, one executable attachment stored as
        /// a single chunk. That chunk's position equals the data length, so position 3 fetches all
        /// of a 3-byte file.
        /// </summary>
        static S004_Releases Release(ModelDb db, Guid product, string version, int build, byte[] data = null)
        {
            var release = db.S004Releases.Add(new S004_Releases
            {
                S004_Id = Guid.NewGuid(), C006_Id = 1, S004_Name = "Release", S004_Version = version, S004_Build = build,
                S004_DateRelease = new DateTime(2021, 10, 5), S004_ProductId = product
            });
            if (data != null)
            {
                var attach = new S005_ReleasesAttachs { S005_Type = "EXE", S005_Name = "setup.exe", S005_Size = data.Length, S005_Hash = "md5" };
                attach.S010_ReleasesChuncks.Add(new S010_ReleasesChuncks { S010_Position = data.Length, S010_Data = data });
                release.S005_Releases_Anexos.Add(attach);
            }
            return release;
        }

        [Theory]
        [InlineData("99999999000199", false, false, -1)]
        [InlineData("10000000000110", true, false, -2)]
        [InlineData("10000000000210", false, true, 0)]
        [InlineData("10000000000310", false, false, 1)]
        public void Validateclient_answers_by_the_state_of_the_client(string cnpj, bool disabled, bool defaulter, int expected)
        {
            using (var db = new ModelDb())
            {
                // The -1 row stores no client, so the CNPJ is unknown to the service.
                if (expected != -1)
                {
                    // The route takes bare digits while the stored CNPJ is the formatted one from
                    // ToCpfCnpj, so the service must match the two forms.
                    var client = Client(db, cnpj.ToCpfCnpj());
                    client.C003_IsDesativado = disabled;
                    client.C003_IsInadimplente = defaulter;
                }
                db.SaveChanges();
            }

            Assert.Equal(expected, (int)_service.Get("validateclient/" + cnpj));
        }

        [Fact]
        public void A_station_below_the_release_build_finds_the_release_downloads_its_chunk_and_is_queued()
        {
            Guid releaseId;
            int clientId, attachId;
            using (var db = new ModelDb())
            {
                // The station reports build 18, so only the build-19 release should be offered and
                // the build-18 one not.
                var client = Client(db, "20.000.000/0001-20", "18");
                var release = Release(db, BeltaDex, "6.1.19", 19, new byte[] { 7, 8, 9 });
                Release(db, BeltaDex, "6.1.18", 18, new byte[] { 1 });
                db.SaveChanges();
                releaseId = release.S004_Id;
                clientId = client.C003_ID;
                attachId = release.S005_Releases_Anexos.Single().S005_Id;
            }

            var updates = _service.Get("hasnewupdate/20000000000120");
            // Single also proves that the release at the station's own build was left out.
            Assert.Equal(releaseId, (Guid)updates.Single()["UpdateId"]);

            var update = _service.Get($"getupdate?clientid=20000000000120&updateid={releaseId}");
            Assert.Equal(19, (int)update["Build"]);
            var attachment = update["UpdateAttachments"].Single();
            Assert.Equal(attachId, (int)attachment["Id"]);
            Assert.True((bool)attachment["IsExecutable"]);

            // Position 3 is the end of the only chunk, so the whole 3-byte file comes back in
            // Data.
            var chunk = _service.Get($"getupdatechunck?clientid=20000000000120&attachid={attachId}&chunckposition=3");
            Assert.Equal(new byte[] { 7, 8, 9 }, chunk["Data"].Select(b => (byte)b).ToArray());

            using (var db = new ModelDb())
            {
                // Fetching the chunk is expected to queue the download for the client with the
                // release and the position reached, and to record a telemetry row with an end
                // time.
                var queue = db.L004DownloadQueue.Single(q => q.C003Id == clientId);
                Assert.Equal(releaseId, queue.S004Id);
                Assert.Equal(3, queue.S010Position);
                Assert.NotNull(db.L005ReleasesTelemetry.Single(t => t.C003Id == clientId).End);
            }
        }

        /// <summary>A module release is offered when it is newer than the module the station reported and
        /// its exceptions (builds the station reached, listed CNPJs) let the station in.</summary>
        [Theory]
        [InlineData("30000000000130", "2.0.1", 0, null, true)]
        [InlineData("30000000000230", "2.0.0", 0, null, false)]
        [InlineData("30000000000330", "2.0.1", 2, "30.000.000/0003-30", true)]
        [InlineData("30000000000430", "2.0.1", 2, "30.000.000/0099-30", false)]
        [InlineData("30000000000530", "2.0.1", 1, "20", true)]
        [InlineData("30000000000630", "2.0.1", 1, "21", false)]
        [InlineData("30000000000730", "2.0.1", 1, "20;21", true)]
        public void Hasnewupdate_offers_a_module_release_by_version_and_exceptions(string cnpj, string version, int exceptionType, string exception, bool offered)
        {
            Guid releaseId;
            using (var db = new ModelDb())
            {
                // Each row uses its own CNPJ and a client at build 20 that reports the module at
                // version 2.0.0.
                var client = Client(db, cnpj.ToCpfCnpj(), "20");
                client.R008_ER_SC_Modules.Add(new R008_ER_SC_Modules { C006_ID = 1, R008_Module = "FenteDex.Nfe", R008_Version = "2.0.0", R008_MachineName = "CAIXA1" });
                var release = Release(db, Nfe, version, 1);
                // Type 2 exceptions in these rows list CNPJs and type 1 list builds separated by
                // ';'. A row is offered only when its list holds this client's CNPJ or build 20.
                if (exceptionType != 0)
                    release.S006_Releases_Excecoes.Add(new S006_ReleasesExceptions { S006_Type = (S006_ReleasesExceptions.ExceptionsType)exceptionType, S006_Exception = exception });
                db.SaveChanges();
                releaseId = release.S004_Id;
            }

            try
            {
                var updates = _service.Get("hasnewupdate/" + cnpj);
                Assert.Equal(offered, updates.Any(u => (Guid)u["UpdateId"] == releaseId));
            }
            finally
            {
                // The release is switched off even when an assertion fails, so it is no longer
                // offered in later rows or tests on the shared database.
                using (var db = new ModelDb())
                {
                    db.S004Releases.Find(releaseId).S004_IsDesativado = true;
                    db.SaveChanges();
                }
            }
        }

        /// <summary>The script holds the history of every migration: the service's own initializer finds the database
        /// up to date and applies nothing.</summary>
        [Fact]
        public void The_service_initializer_finds_the_database_of_the_script_up_to_date()
        {
            // Runs the same initializer the service uses, on a fresh context, before asking the
            // migrator.
            new MigrateDatabaseToLatestVersion<ModelDb, Configuration>().InitializeDatabase(new ModelDb());

            var migrator = new DbMigrator(new Configuration());
            // The script must have recorded 64 applied migrations and leave none pending, so the
            // initializer had nothing to apply.
            Assert.Equal(64, migrator.GetDatabaseMigrations().Count());
            Assert.Empty(migrator.GetPendingMigrations());
        }

        [Fact]
        public void A_failed_operation_answers_500_with_its_reason_and_the_host_keeps_serving()
        {
            // A random update id matches no release, so getupdate fails.
            var error = Assert.Throws<WebException>(() => _service.Get($"getupdate?clientid=1&updateid={Guid.NewGuid()}"));
            Assert.StartsWith("Release não encontrado!", (string)JToken.Parse(error.Message)["Reason"]);
            // The inner exception is the original WebException, which still holds the HTTP
            // response and its status code.
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)((WebException)error.InnerException).Response).StatusCode);

            // A further call still gets a normal answer, so the failed call left the host serving.
            Assert.Equal(-1, (int)_service.Get("validateclient/99999999000199"));
        }

        [Fact]
        public void Updateclientmodulesinfo_stores_the_build_and_the_modules_of_the_station()
        {
            int clientId;
            using (var db = new ModelDb())
            {
                var client = Client(db, "40.000.000/0001-40", "18");
                db.SaveChanges();
                clientId = client.C003_ID;
            }

            // Clientid is given as bare digits while the client was stored with the formatted
            // CNPJ.
            var answer = _service.Post("updateclientmodulesinfo", new
            {
                Clientid = "40000000000140", Build = 19, ClientCrt = 3,
                Modules = new[] { new { Name = "FenteDex.Nfe", Version = "2.1.0", MachineName = "CAIXA1", Products = "NFe" } }
            });

            Assert.True((bool)answer);
            using (var db = new ModelDb())
            {
                var client = db.C003Entities.Include(c => c.R004_C003XC006).Include(c => c.R008_ER_SC_Modules).Single(c => c.C003_ID == clientId);
                Assert.Equal(3, client.C003_CRT);
                // Single shows the build link was updated from 18 to 19 rather than a second link
                // being added.
                Assert.Equal("19", client.R004_C003XC006.Single().R004_Build);
                Assert.Equal("2.1.0", client.R008_ER_SC_Modules.Single(m => m.R008_Module == "FenteDex.Nfe").R008_Version);
            }
        }
    

        [Fact]
        public void Updateclientconcentrator_replaces_the_equipment_of_the_station_with_the_reported_one()
        {
            int clientId;
            using (var db = new ModelDb())
            {
                var client = Client(db, "50.000.000/0001-50");
                db.SaveChanges();
                clientId = client.C003_ID;
            }

            // The same station reports twice, with firmware 1.0 and then 2.0.
            foreach (var firmware in new[] { "1.0", "2.0" })
                Assert.True((bool)_service.Post("updateclientconcentrator", new[]
                {
                    new { ClientCnpj = "50.000.000/0001-50", AutomationType = 0, AutomationModel = 0, AutomationCommunicationType = 1, AutomationFirmwareVersion = firmware }
                }));

            using (var db = new ModelDb())
            {
                // Single shows the second report replaced the first equipment instead of adding to
                // it.
                var equipment = db.C003Entities.Include(c => c.S023_Equipamentos).Single(c => c.C003_ID == clientId).S023_Equipamentos.Single();
                // The numeric type, model and communication codes sent are expected back as these
                // stored names.
                Assert.Equal(new[] { "Super Gerente", "COMPANY - CBC", "Ethernet", "2.0" },
                    new[] { equipment.S023_EquipmentType, equipment.S023_AutomationModel, equipment.S023_ComunicationType, equipment.S023_AutomationFirmwareVersion });
            }
        }

        /// <summary>A report batch that repeats a stored entry stores the batch's new entries.</summary>
        [Fact]
        public void Updategts_stores_the_new_entries_of_a_batch_that_repeats_a_stored_one()
        {
            using (var db = new ModelDb())
            {
                Client(db, "60.000.000/0001-60");
                db.SaveChanges();
            }

            // The second batch repeats the first batch's period and adds one new period.
            foreach (var periods in new[] { new[] { "2021-09" }, new[] { "2021-09", "2021-10" } })
                using (var web = new WebClient())
                {
                    web.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // The answer is not read, so only the stored rows decide the test.
                    web.UploadString(new Uri(_service.BaseAddress, "updategts"), JsonConvert.SerializeObject(
                        periods.Select(p => new { Cnpj = "60000000000160", Combustivel = "Gasolina", Qtde = 100f, Periodo = p, IsAutomacao = true })));
                }

            // Exactly two periods, each stored once, mean the repeated entry was not stored again
            // and did not stop the new one from being stored.
            using (var db = new ModelDb())
                Assert.Equal(new[] { "2021-09", "2021-10" }, db.S022_RelatorioGalonamento
                    .Where(r => r.C003Entity.C003_CNPJ_CPF == "60.000.000/0001-60").Select(r => r.S022_Periodo).OrderBy(p => p).ToArray());
        }

        [Fact]
        public void Pendenciesdfe_stores_the_pending_count_and_answers_the_dfe_block_of_the_client()
        {
            using (var db = new ModelDb())
            {
                // The client is stored with its DFe block set, which the call below must report.
                Client(db, "11.222.333/0001-81").C003_DfeIsBloqueio = true;
                db.SaveChanges();
            }

            // The answer true is the client's block flag, and the pending count of 3 is stored on
            // the client.
            Assert.True((bool)_service.Get("pendenciesdfe?cnpj=11222333000181&numberpendencies=3"));
            using (var db = new ModelDb())
                Assert.Equal(3, db.C003Entities.Single(c => c.C003_CNPJ_CPF == "11.222.333/0001-81").C003_DfeQtdePendente);
        }
    }
}
