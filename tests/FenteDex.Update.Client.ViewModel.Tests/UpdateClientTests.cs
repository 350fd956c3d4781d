/*
 * Runs the update client end to end against real SQL and HTTP endpoints. StationDatabase builds
 * two station databases on a SqlServerStub, ProgramDomain hosts the client's own classes, and an
 * UpdateServiceListener plays the update web service. Each test first saves settings through
 * Station.Configure so the client points at the database server and the listener. It then runs one
 * client job and checks the requests the listener logged and the rows left in the databases. Both
 * fixtures are shared by the whole class, so database rows carry over between tests; the listener
 * and its request log are new for each test.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using FenteDex.Tests;
using Xunit;

namespace FenteDex.Update.Client.ViewModel.Tests
{
    /// <summary>The stand-in SQL Server with a station database holding the BeltaDex columns the update client uses.</summary>
    public sealed class StationDatabase : IDisposable
    {
        public SqlServerStub Server { get; } = new SqlServerStub();
        /// <summary>
        /// The server is reached on loopback through the port the stub listens on, in SQL Server's
        /// "host,port" form.
        /// </summary>
        public string ServerName => $"127.0.0.1,{Server.Port}";

        public StationDatabase()
        {
            // Two station databases made from 009's schema script, as 005 serves every catalogue of InitialCatalog_TS.
            foreach (var database in new[] { "Station", "Station2" })
            {
                // Each database is created from master, since the catalogue does not exist yet to
                // connect to.
                Execute("master", $"CREATE DATABASE [{database}]");
                // The script is cut into batches at lines holding only GO, optionally followed by
                // the CR of a CRLF ending, because a SqlCommand cannot run the GO separator.
                // Multiline makes ^ and $ match at each line, and whitespace-only pieces between
                // separators are skipped.
                foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeltaDex.sql")), @"^GO\r?$", RegexOptions.Multiline))
                    if (batch.Trim().Length > 0) Execute(database, batch);
                // Every station database gets one Empresa row, and Empresa() reads only the one in
                // "Station".
                Execute(database, "INSERT INTO Empresa (CNPJ, [Data_Expiração], Expirou, LastUpdate_ID, VersaoConveniencia, CRT, NFeInfo, AliquotaPIS, AliquotaCOFINS, Contador_EMail) " +
                                  "VALUES ('11.222.333/0001-81', '31/12/2030', 0, 19, 0, '3', '0', 0, 0, '')");
            }
        }

        public object Scalar(string database, string sql)
        {
            using (var conn = Open(database))
                return new SqlCommand(sql, conn).ExecuteScalar();
        }

        /// <summary>
        /// Reads the listed columns of the first Empresa row in "Station", in the order given, so
        /// Empresa("a", "b")[1] is column b.
        /// </summary>
        public object[] Empresa(params string[] columns)
        {
            using (var conn = Open("Station"))
            using (var reader = new SqlCommand($"SELECT {string.Join(", ", columns)} FROM Empresa", conn).ExecuteReader())
            {
                // The result of Read is not checked: the constructor inserts exactly one row.
                reader.Read();
                // Values are taken by position and copied by ToArray while the reader and
                // connection are still open.
                return columns.Select((c, i) => reader[i]).ToArray();
            }
        }

        void Execute(string database, string sql)
        {
            using (var conn = Open(database))
                new SqlCommand(sql, conn).ExecuteNonQuery();
        }

        SqlConnection Open(string database)
        {
            // Every helper opens its own connection and closes it through the caller's using
            // block, so nothing is held between calls.
            var conn = new SqlConnection($"data source={ServerName};initial catalog={database};user id=sa;password=stub;Encrypt=false");
            conn.Open();
            return conn;
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so _service and its Requests start empty every
    /// time, while the two class fixtures are built once.
    /// </summary>
    public class UpdateClientTests : IClassFixture<StationDatabase>, IClassFixture<ProgramDomain>, IDisposable
    {
        readonly StationDatabase _db;
        readonly ProgramDomain _program;
        readonly UpdateServiceListener _service = new UpdateServiceListener();

        public UpdateClientTests(StationDatabase db, ProgramDomain program)
        {
            _db = db;
            _program = program;
        }

        public void Dispose() => _service.Dispose();

        [Fact]
        public void Saved_settings_are_what_the_next_start_loads_with_the_password_encrypted_once()
        {
            var station = _program.Station;
            // The server name is never contacted here; only the saving and loading of settings is
            // checked.
            station.Configure("127.0.0.1,1", "secret", "Station", _service.Uri);
            var loaded = station.LoadedSettings();

            // Index 2, the stored password, is skipped because it is checked separately: expected
            // are server, decrypted password, InitialCatalog (fixed as TSUS_db), InitialCatalog_TS
            // and ServerUri.
            Assert.Equal(new[] { "127.0.0.1,1", "secret", "TSUS_db", "Station", _service.Uri }, loaded.Where((v, i) => i != 2));
            Assert.NotEqual("secret", loaded[2]);

            // The screen shows the stored (encrypted) value; saving it again keeps the same password.
            station.Configure("127.0.0.1,1", loaded[2], "Station", _service.Uri);
            // Saving the already encrypted text must not encrypt it a second time, so decrypting
            // still yields "secret".
            Assert.Equal("secret", station.LoadedSettings()[1]);
        }

        /// <summary>A release whose attachment fails its MD5 check is dropped; the other releases of the pass are still downloaded and kept.</summary>
        [Fact]
        public void DoWork_downloads_each_release_in_chunks_and_keeps_those_whose_MD5_matches()
        {
            // With 70000 bytes the attachment needs two 64 KiB chunks: one ending at 65536 and one
            // ending at 70000.
            var file = new byte[70000];
            new Random(7).NextBytes(file);
            // bad carries the hash of a single zero byte, which cannot match file, so its download
            // must be dropped.
            var bad = new UpdateServiceListener.Release { AttachId = 12, File = file, Md5 = UpdateServiceListener.Md5Of(new byte[1]) };
            var good = new UpdateServiceListener.Release { AttachId = 11, File = file, Md5 = UpdateServiceListener.Md5Of(file) };
            // Releases are requested in list order, which the chunk assertion below relies on.
            _service.Releases.AddRange(new[] { bad, good });
            var station = _program.Station;
            station.Configure(_db.ServerName, "stub", "Station", _service.Uri);

            station.DoWork();

            var chunks = _service.Requests.Where(r => r.Contains("getupdatechunck")).ToList();
            // Each request is cut to what follows "attachid=", giving the attachment id and the
            // chunk end position. Both attachments are fetched in full before the MD5 check, bad
            // (12) first.
            Assert.Equal(new[] { "12&chunckposition=65536", "12&chunckposition=70000", "11&chunckposition=65536", "11&chunckposition=70000" },
                chunks.Select(r => r.Substring(r.IndexOf("attachid=") + 9)));
            Assert.Null(station.StoredAttachment(bad.Id));
            Assert.Equal(file, station.StoredAttachment(good.Id));
            // The run also stores a connection string to the client's own store in
            // Empresa.tsus_connection, ending with the TSUS_db catalogue on the configured server.
            Assert.EndsWith($"Initial Catalog=TSUS_db;Data Source={_db.ServerName}", (string)_db.Empresa("tsus_connection")[0]);
        }

        /// <summary>A pass that reads no update list ends; the next pass is the timer's.</summary>
        [Fact]
        public void DoWork_ends_when_the_update_service_gives_no_list()
        {
            _service.HasNewUpdateFails = true;
            var station = _program.Station;
            station.Configure(_db.ServerName, "stub", "Station", _service.Uri);

            // DoWork runs on its own thread so that a pass that never ends fails the Join after 60
            // seconds instead of hanging the run. It is a background thread so a stuck one does
            // not keep the process alive.
            var run = new Thread(station.DoWork) { IsBackground = true };
            run.Start();

            Assert.True(run.Join(TimeSpan.FromSeconds(60)));
            // Exactly one hasnewupdate request means the pass gave up after the failed call rather
            // than retrying.
            Assert.Single(_service.Requests, r => r.Contains("hasnewupdate"));
        }

        /// <summary>The self-update runs the installer of a newer release of the program once, and not that of the
        /// release of the program's own version (005's AssemblyInfo).</summary>
        [Theory]
        [InlineData("1.0.0.0", 0)]
        [InlineData("1.0.0.1", 1)]
        public void The_self_update_runs_the_installer_only_of_a_newer_release(string version, int runs)
        {
            // Main appends one line to this file each time the program runs as an installer, so
            // the line count is the number of installer runs.
            var mark = Path.Combine(_db.Server.DataFolder, "installed-" + version);
            var installerDir = Path.Combine(Path.GetTempPath(), version);
            // A directory left by an earlier run is removed so it cannot satisfy the assertion
            // below.
            if (Directory.Exists(installerDir)) Directory.Delete(installerDir, true);
            var station = _program.Station;
            station.Configure(_db.ServerName, "stub", "Station", _service.Uri);

            station.SelfUpdate(version, mark);

            Assert.Equal(runs > 0, Directory.Exists(installerDir));
            // When a run is expected, polls for the mark file every 100 ms, up to 300 times (30
            // seconds).
            for (var wait = 0; runs > 0 && !File.Exists(mark) && wait < 300; wait++) Thread.Sleep(100);
            Assert.Equal(runs, File.Exists(mark) ? File.ReadAllLines(mark).Length : 0);
            if (runs > 0) Directory.Delete(installerDir, true);
        }

        [Fact]
        public void The_service_registers_itself_and_its_assemblies_in_every_station_database()
        {
            var station = _program.Station;
            // The two catalogue names are separated by ';', so the registration job is expected to
            // serve both databases.
            station.Configure(_db.ServerName, "stub", "Station;Station2", _service.Uri);

            station.UpdateInfoServices();

            foreach (var database in new[] { "Station", "Station2" })
            {
                Assert.Equal(Environment.MachineName, _db.Scalar(database, "SELECT S043_Estacao FROM S043_Servicos"));
                // Only checks that at least one assembly row is linked to the station's service
                // row.
                Assert.NotEqual(0, Convert.ToInt32(_db.Scalar(database, "SELECT COUNT(*) FROM S044_Servicos_Assemblies a JOIN S043_Servicos s ON s.S043_Id = a.S043_Id")));
            }
            // One updateclientmodulesinfo POST is expected per station database.
            Assert.Equal(2, _service.Requests.Count(r => r.Contains("updateclientmodulesinfo")));
        }

        [Fact]
        public void A_client_the_update_service_refuses_is_marked_expired_and_gets_no_update()
        {
            // 0 from validateclient is the answer the client must treat as a refusal.
            _service.ValidateClient = 0;
            var station = _program.Station;
            station.Configure(_db.ServerName, "stub", "Station", _service.Uri);

            station.DoWork();

            // A refused client has its expiry date cleared to an empty string and Expirou set.
            Assert.Equal(new object[] { "", true }, _db.Empresa("[Data_Expiração]", "Expirou"));
            // This exact path carries no CNPJ after the slash; the listener answers it with an
            // empty list.
            Assert.Contains("GET /svc/hasnewupdate/", _service.Requests);
            // Contains("getupdate") also matches getupdatechunck, so neither an update nor a chunk
            // may have been requested.
            Assert.DoesNotContain(_service.Requests, r => r.Contains("getupdate"));
        }
    }
}
