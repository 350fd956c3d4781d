/*
 * Exercises BackupBase from the backup service against a shared BackupStation fixture. Each test
 * takes fresh settings from NewSettings, runs one step, then checks the files on disk and the
 * settings. The steps covered are a one-off backup to a chosen zip and splitting an archive into
 * 64 KB chunks with an info file. Also covered are uploading chunks with retries to a loopback
 * CloudServer, computing the next schedule, rotating old archives into arquivomorto, and the
 * weekly index step. Private steps are reached by name through BackupStation.Run.
 */
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using FenteDex.Framework.InfraStandard.DataContract;
using Newtonsoft.Json;
using Xunit;

namespace FenteDex.Services.Backup.Communication.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which matters here because they also
    /// change the static BaseController settings.
    /// </summary>
    [Collection("BackupStation")]
    public class BackupJobsTests
    {
        /// <summary>
        /// The archive name; its leading 20260310101500 reappears in the name of the info file
        /// checked below.
        /// </summary>
        private const string Archive = "20260310101500_DBBeltaDex_BeltaDex.zip";
        private readonly BackupStation _station;

        public BackupJobsTests(BackupStation station)
        {
            _station = station;
        }

        [Fact]
        public void BackupByCmd_WritesAVerifiedCompressedCopyOfTheDatabaseWhereTheUserChose()
        {
            var settings = _station.NewSettings("bycmd");
            var target = Path.Combine(_station.Root, "avulso", "20260310101500_DBBeltaDex_avulso.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(target));

            // The zip must hold exactly one entry, named like the target but with .bak in place of
            // .zip.
            new BackupBase().BackupByCmd(target);

            using var zip = ZipFile.OpenRead(target);
            Assert.Equal("20260310101500_DBBeltaDex_avulso.bak", zip.Entries.Single().Name);
            // A one-off backup leaves the scheduled backup marked as not initialized.
            Assert.False(settings.Config_Bkp_Initialized);
        }

        [Fact]
        public void BackupByCmd_WithPartsOfTwoGigabytes_StillWritesTheArchive()
        {
            var settings = _station.NewSettings("parts");
            // Partitioning is on with a part size of 2048, and the small test database still
            // yields one archive holding one .bak entry.
            settings.Config_Bkp_PartitionZip = true;
            settings.Config_Bkp_SizeZipPartition = 2048;
            var target = Path.Combine(_station.Root, "parts", "20260310101500_DBBeltaDex_parts.zip");

            new BackupBase().BackupByCmd(target);

            using var zip = ZipFile.OpenRead(target);
            Assert.Equal("20260310101500_DBBeltaDex_parts.bak", zip.Entries.Single().Name);
        }

        [Fact]
        public void SendFilesToCloud_SplitsTheArchiveIntoChunksWithTheirInfoFile()
        {
            var (backup, chunks, data) = ArchiveWaitingForUpload("split");

            // Splitting 150,000 bytes into 64 KB (65,536-byte) chunks gives 65,536 + 65,536 +
            // 18,928 bytes: three files numbered 000000000 to 000000002, each carrying the archive
            // name.
            var files = Directory.GetFiles(chunks, "*.chunck").Select(Path.GetFileName).OrderBy(a => a).ToList();
            Assert.Equal(new[] { "000000000_part_" + Archive + ".chunck", "000000001_part_" + Archive + ".chunck", "000000002_part_" + Archive + ".chunck" }, files);
            // Joining the chunks in name order must give back the original bytes.
            Assert.Equal(data, files.SelectMany(f => File.ReadAllBytes(Path.Combine(chunks, f))).ToArray());
            // The info file name holds the leading timestamp, the CnpjCliente value and the chunk
            // count 3; its SHA256 line is the lower-case hex hash of the whole archive.
            var info = File.ReadAllLines(Path.Combine(chunks, "20260310101500_InfoChuncks_11222333000181_3.txt"));
            Assert.Contains("Quantidade Total de Chuncks: 3", info);
            Assert.Contains("Tamanho do Chunk para Upload: 64 KB", info);
            Assert.Contains("Hash SHA256: " + Convert.ToHexString(SHA256.HashData(data)).ToLower(), info);
        }

        [Fact]
        public void ChunkUpload_RetriesARefusedChunk_AndDeletesEachChunkTheServerTook()
        {
            var (backup, chunks, data) = ArchiveWaitingForUpload("upload");
            var received = new List<FileChunck>();
            var refused = 0;
            // The callback sees each chunk POSTed to transferchunck, and the status it returns
            // decides whether the uploader retries.
            using var server = new CloudServer(chunk =>
            {
                // refused++ < 2 compares before incrementing, so chunk 1 is refused twice and
                // accepted on the third try.
                if (chunk.Position == 1 && refused++ < 2) return HttpStatusCode.InternalServerError;
                received.Add(chunk);
                return HttpStatusCode.OK;
            });

            Assert.True((bool)UploadChunks(backup, server, chunks));

            // Every accepted chunk file is deleted, and the received positions stay in order 0, 1,
            // 2 despite the retries of chunk 1.
            Assert.Empty(Directory.GetFiles(chunks, "*.chunck"));
            Assert.Equal(new long[] { 0, 1, 2 }, received.Select(a => a.Position));
            Assert.All(received, a => Assert.Equal("11222333000181", a.ClientId));
            // Each chunk carries its bytes as Base64, and decoding and joining them gives back the
            // archive.
            Assert.Equal(data, received.SelectMany(a => Convert.FromBase64String(a.Data)).ToArray());
        }

        [Fact]
        public void ChunkUpload_GivesUpAfterTwentyRefusals_AndLeavesTheArchiveMarkedNotSent()
        {
            var (backup, chunks, _) = ArchiveWaitingForUpload("refused");
            var attempts = 0;
            using var server = new CloudServer(_ => { attempts++; return HttpStatusCode.ServiceUnavailable; });

            // Every answer is 503, so the uploader throws once it reaches its attempt limit.
            var e = Assert.Throws<Exception>(() => UploadChunks(backup, server, chunks));

            Assert.Contains("Estouro de número de tentativas", e.Message);
            // Exactly twenty requests reach the server, and all three chunk files stay on disk.
            Assert.Equal(20, attempts);
            Assert.Equal(3, Directory.GetFiles(chunks, "*.chunck").Length);
            Assert.False(Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_FileSent);
        }

        [Theory]
        [InlineData(true, 1, "00:00", null, "tomorrow 00:00")]
        [InlineData(false, 1, "22:30", null, "11/03/2026 22:30")]
        [InlineData(false, 2, null, "06:30", "10/03/2026 08:45")]
        public void NextSchedule_FollowsCloudHour_FixedHourNextDay_OrInterval(bool cloud, int type, string hour, string interval, string expected)
        {
            // pt-BR makes DateTime.Parse read the expected values as day/month/year.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            var settings = _station.NewSettings("schedule");
            var backup = new BackupBase();
            settings.Config_Bkp_ActiveCloud = cloud;
            settings.Config_Bkp_TypeSchedule = type;
            settings.Config_Bkp_HourFixSchedule = hour;
            settings.Config_Bkp_IntervalSchedule = interval;
            // Starting from 10/03/2026 02:15, there are three cases. With cloud on, the next run
            // is tomorrow at 00:00. Type 1 with 22:30 gives the next day, 11/03/2026 22:30. Type 2
            // with a 06:30 interval gives 02:15 + 6:30 = 08:45 on the same day.
            settings.Config_Bkp_BackupStartDateTime = new DateTime(2026, 3, 10, 2, 15, 0);

            backup.SetNextBackupScheduleFixedOrInterval();

            Assert.Equal(expected == "tomorrow 00:00" ? DateTime.Today.AddDays(1) : DateTime.Parse(expected), settings.Config_Bkp_NextBackupSchedule);
        }

        [Fact]
        public void OldArchives_MoveToTheDeadFolder_AndOnlyQuantityBackupMastersAndDifferentialsStay()
        {
            var settings = _station.NewSettings("rotation");
            var backup = new BackupBase();
            var path = settings.Config_Bkp_PathBackup;
            var dead = Path.Combine(path, "arquivomorto");
            // Two backups are kept; the last master is 10/03/2026 02:00, matching the dead folder
            // named 2026-03-10 0200.
            settings.Config_Bkp_QuantityBackup = 2;
            settings.Config_Bkp_LastBackupMaster = new DateTime(2026, 3, 10, 2, 0, 0);
            // Three older master folders, dated by their write times of 1, 5 and 8 March.
            foreach (var (folder, day) in new[] { ("2026-03-01 0200", 1), ("2026-03-05 0200", 5), ("2026-03-08 0200", 8) })
                Directory.SetLastWriteTime(Directory.CreateDirectory(Path.Combine(dead, folder)).FullName, new DateTime(2026, 3, day));
            // The folder for the current master already holds differentials from 8 and 9 March.
            var differentials = Directory.CreateDirectory(Path.Combine(dead, "2026-03-10 0200", "Diferenciais")).FullName;
            foreach (var day in new[] { 8, 9 })
            {
                var old = Path.Combine(differentials, $"202603{day:00}020000_DBBeltaDex_BeltaDex_Diferencial.zip");
                File.WriteAllText(old, "x");
                File.SetLastWriteTime(old, new DateTime(2026, 3, day));
            }
            File.WriteAllText(Path.Combine(path, "20260310020000_DBBeltaDex_BeltaDex.zip"), "master");
            File.WriteAllText(Path.Combine(path, "20260311020000_DBBeltaDex_BeltaDex_Diferencial.zip"), "diff");

            // MoveToDeadFile moves the master zip into its dated folder and the newer differential
            // into Diferenciais, which empties the backup folder. The clean step then keeps only
            // the newest two folders and the newest two differentials, those of 9 and 11 March.
            new TreatmentsFiles().MoveToDeadFile(path, settings.Config_Bkp_LastBackupMaster, new TreatmentsZip());
            BackupStation.Run(backup, "ScheduledBackupStart_CleanOldBackups");

            Assert.Empty(Directory.GetFiles(path));
            Assert.Equal(new[] { "2026-03-08 0200", "2026-03-10 0200" }, Directory.GetDirectories(dead).Select(Path.GetFileName).OrderBy(a => a));
            Assert.True(File.Exists(Path.Combine(dead, "2026-03-10 0200", "20260310020000_DBBeltaDex_BeltaDex.zip")));
            Assert.Equal(new[] { "20260309020000_DBBeltaDex_BeltaDex_Diferencial.zip", "20260311020000_DBBeltaDex_BeltaDex_Diferencial.zip" },
                Directory.GetFiles(differentials).Select(Path.GetFileName).OrderBy(a => a));
        }

        [Theory]
        [InlineData("00:00", false, true)]
        [InlineData("23:59:59", true, false)]
        public void ScheduledBackup_RearrangesTheIndexesOnceTheirDayAndHourCome(string hour, bool nextKnown, bool runs)
        {
            // With the next backup a day ahead, only the index settings are checked after
            // ScheduledBackup.
            var settings = _station.NewSettings("index");
            var backup = new BackupBase();
            settings.Config_Bkp_NextBackupSchedule = DateTime.Now.AddDays(1);
            settings.Config_Bkp_SendInformationTS = true;
            settings.Config_Bkp_DoRearrangingIndex = true;
            settings.Config_Bkp_HourIndex = hour;
            // MinValue means no index date is known yet; Today means the index is due today.
            var next = settings.Config_Bkp_NextRearrangingIndex = nextKnown ? DateTime.Today : DateTime.MinValue;

            backup.ScheduledBackup();

            Assert.True(settings.Config_Bkp_DoRearrangingIndex);
            // At 00:00 with no known date, the step runs and sets the next index seven days ahead.
            // At 23:59:59 the hour has not come, so the date stays unchanged.
            if (runs)
                Assert.Equal(DateTime.Today.AddDays(7), settings.Config_Bkp_NextRearrangingIndex.Date);
            else
                Assert.Equal(next, settings.Config_Bkp_NextRearrangingIndex);
        }

        /// <summary>
        /// A compressed backup of 150,000 bytes in the backup folder with cloud on and 64 KB chunks:
        /// SendFilesToCloud splits it; the upload itself stops at the internet check, which asks
        /// Windows (wininet) and is false here, so the chunks stay for the upload steps.
        /// </summary>
        private (BackupBase, string, byte[]) ArchiveWaitingForUpload(string name)
        {
            var settings = _station.NewSettings(name);
            settings.Config_Bkp_ActiveCloud = true;
            // No test server listens on this cloud address; UploadChunks later points the settings
            // at a CloudServer.
            settings.Config_Bkp_ServerWsCloud = "http://127.0.0.1:9/";
            settings.Config_Bkp_SizeFileCloud = 0;
            var backup = new BackupBase();
            var data = RandomNumberGenerator.GetBytes(150_000);
            File.WriteAllBytes(Path.Combine(settings.Config_Bkp_PathBackup, Archive), data);

            backup.SendFilesToCloud();

            Assert.False(settings.Config_Bkp_FileSent);
            return (backup, Path.Combine(settings.Config_Bkp_PathBackup, "chuncks"), data);
        }

        /// <summary>The chunk upload step of SendFilesToCloud, with the cached client IP fresh.</summary>
        private static object UploadChunks(BackupBase backup, CloudServer server, string chunks)
        {
            // Points the cloud address in BaseController's static settings at the loopback server,
            // in place of the address set in ArchiveWaitingForUpload.
            Framework.CommonsBase.BaseController.SettingFileStatic.Config_Bkp_ServerWsCloud = server.Url;
            typeof(BackupBase).GetField("dtUltimaConsultaIp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(backup, DateTime.Now);
            // The BackupInfo supplies the chunk folder, the count of three chunks, and the client
            // number that each chunk carries as ClientId.
            return BackupStation.Run(backup, "SendFilesToCloud_TransferFiles_Chuncks",
                new BackupInfo { CaminhoChuncks = chunks, QuantidadeChuncks = 3, CnpjCliente = "11222333000181" });
        }

        /// <summary>The vendor's cloud backup service on loopback: POST transferchunck.</summary>
        private sealed class CloudServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Func<FileChunck, HttpStatusCode> _answer;

            public CloudServer(Func<FileChunck, HttpStatusCode> answer)
            {
                // The port is chosen by binding port 0 and is released before HttpListener takes
                // it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _answer = answer;
                _listener.Prefixes.Add(Url);
                _listener.Start();
                Task.Run(Serve);
            }

            public string Url { get; }

            /// <summary>
            /// Handles one request at a time on a pool thread; the callback runs on this thread, so
            /// the test's counters and list are updated from here.
            /// </summary>
            private void Serve()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    // Both exceptions come from Dispose closing the listener, and each ends the
                    // loop.
                    try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    using var reader = new StreamReader(context.Request.InputStream);
                    var chunk = JsonConvert.DeserializeObject<FileChunck>(reader.ReadToEnd());
                    // Only /transferchunck reaches the callback, and any other path gets a 404.
                    var status = context.Request.Url.AbsolutePath == "/transferchunck" ? _answer(chunk) : HttpStatusCode.NotFound;
                    context.Response.StatusCode = (int)status;
                    // The body is true for a 200 answer and false otherwise; disposing the writer
                    // closes the output stream, which ends the response.
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write(status == HttpStatusCode.OK ? "true" : "false");
                }
            }

            public void Dispose() => _listener.Close();
        }
    }
}
