using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using FenteDex.Admin.BackupFunctions;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons.Cryptography;
using FenteDex.Tests;
using Ionic.Zip;
using Xunit;

namespace FenteDex.Admin.BackupFunctions.Tests
{
    public class RestauracaoTests : IDisposable
    {
        /// <summary>
        /// The last folder is the customer's CNPJ, and it sits in a fresh GUID root. Zips and other
        /// customers' folders go in that root, beside this folder, so one recursive delete removes
        /// everything a test wrote.
        /// </summary>
        readonly string _customer = Path.Combine(Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N"), "12345678000195");

        /// <summary>
        /// Deletes the parent root, not only the customer folder, so the zips written beside it go
        /// too.
        /// </summary>
        public void Dispose() => Directory.Delete(Path.GetDirectoryName(_customer), true);

        /// <summary>
        /// Splits a zipped backup the way the customer side sends it (numbered chunks and the info txt, here in
        /// the vendor's "mestre" folder), then lets the restore join and unzip it.
        /// </summary>
        [Fact]
        public void Chunks_are_joined_into_the_zip_their_info_file_describes_and_unzipped()
        {
            // The first 14 characters are a timestamp, and WriteChunks uses them to name the info
            // txt.
            const string archive = "20240102030405_DBBeltaDex_Full.zip";
            // Twelve characters repeated 500 times give 6000 bytes, so the chunks and the zip stay
            // small.
            var backup = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("backup-page;", 500)));
            var chunks = Path.Combine(_customer, "chuncks", "mestre");
            Directory.CreateDirectory(chunks);
            // The zip is written in the root, outside the customer folder, so the joined file the
            // restore writes there is a separate copy to compare.
            var zipPath = Path.Combine(Path.GetDirectoryName(_customer), archive);
            using (var zip = new ZipFile())
            {
                zip.AddEntry("20240102030405_DBBeltaDex.bak", backup);
                zip.Save(zipPath);
            }
            var zipBytes = File.ReadAllBytes(zipPath);
            // Three chunks and the info txt go into chuncks/mestre, the folder that matches the
            // Master solicitation type passed below.
            WriteChunks(chunks, zipPath, "12345678000195");

            var restore = new Restauracao();
            // Reflection is used because the method is private. The arguments pass the CNPJ, the
            // customer folder and the Master type in the positions the method takes.
            typeof(Restauracao).GetMethod("UnifyChuncksFiles", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(restore, new object[] { null, "12345678000195", _customer, true, BaseRestauracao.typeBackupSolicitation.Master, 0 });

            var joined = Path.Combine(_customer, archive);
            // A byte-for-byte match means the chunks were joined in the right order, with nothing
            // added or lost.
            Assert.Equal(zipBytes, File.ReadAllBytes(joined));
            var info = (BackupInfo)typeof(Restauracao).GetProperty("BckInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restore);
            // The hash stored in BckInfo, read from the "Hash SHA256" line, must equal the hash of
            // the joined file.
            Assert.Equal(new TreatmentsFiles().GetFileHash<SHA256>(joined), info.Hash);
            // The count comes from "Quantidade Total de Chuncks: 3", and the date from "Data
            // Ultimo Mestre" written as day/month/year.
            Assert.Equal(3, info.QuantidadeChuncks);
            Assert.Equal(new DateTime(2023, 12, 31, 22, 0, 0), info.DataUltimoMestre);
            // After the join the chunks and the info txt are gone from the mestre folder.
            Assert.Empty(Directory.GetFiles(chunks));

            // Unzips in place, so the .bak inside must reappear in the customer folder.
            new TreatmentsZip().DecompressFile(_customer, archive, _customer, new TreatmentsFiles());
            Assert.Equal(backup, File.ReadAllBytes(Path.Combine(_customer, "20240102030405_DBBeltaDex.bak")));
        }

        [Fact]
        public void Chunks_written_out_of_order_are_joined_by_their_index()
        {
            const string archive = "20240102030405_DBBeltaDex_Full.zip";
            var chunks = Path.Combine(_customer, "chuncks", "mestre");
            var zipPath = Path.Combine(Directory.CreateDirectory(Path.GetDirectoryName(_customer)).FullName, archive);
            // These bytes are not a real zip, because only the join is checked. "0;" through
            // "299;" make 1090 bytes, so WriteChunks cuts chunks of 364, 364 and 362 bytes.
            File.WriteAllBytes(zipPath, Encoding.ASCII.GetBytes(string.Concat(Enumerable.Range(0, 300).Select(i => i + ";"))));
            WriteChunks(chunks, zipPath, "12345678000195");
            // The write times are reversed. The index in the first nine characters of the name
            // sets the seconds to 59 minus the index, so chunk 0 becomes the newest and chunk 2
            // the oldest.
            foreach (var file in Directory.GetFiles(chunks, "*.chunck"))
                File.SetLastWriteTime(file, new DateTime(2024, 1, 2, 3, 10, 59 - int.Parse(Path.GetFileName(file).Substring(0, 9))));

            typeof(Restauracao).GetMethod("UnifyChuncksFiles", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new Restauracao(), new object[] { null, "12345678000195", _customer, true, BaseRestauracao.typeBackupSolicitation.Master, 0 });

            // The result matches the original only if the join follows the index in the names and
            // not the write times.
            Assert.Equal(File.ReadAllBytes(zipPath), File.ReadAllBytes(Path.Combine(_customer, archive)));
        }

        /// <summary>
        /// A customer's upload as 010 splits it: the zip in numbered chunks (joined in the order they were
        /// written) and the info txt (CRLF, as the station writes it) naming the zip, its hash and the chunk count.
        /// </summary>
        static string WriteChunks(string chunks, string zipPath, string cnpj)
        {
            // Three chunks of size length/3+1 always cover the whole zip, and the last one takes
            // what is left. For 1090 bytes that is 364, 364 and 362.
            Directory.CreateDirectory(chunks);
            var archive = Path.GetFileName(zipPath);
            var zipBytes = File.ReadAllBytes(zipPath);
            var hash = new TreatmentsFiles().GetFileHash<SHA256>(zipPath);
            var size = zipBytes.Length / 3 + 1;
            for (var i = 0; i < 3; i++)
            {
                // A nine-digit zero-padded index, such as 000000002_part_<zip>.chunck, which the
                // out-of-order test parses back.
                var file = Path.Combine(chunks, $"{i:000000000}_part_{archive}.chunck");
                File.WriteAllBytes(file, zipBytes.Skip(i * size).Take(size).ToArray());
                // Write times rise one second per chunk, so write order and index order agree
                // unless a test changes them.
                File.SetLastWriteTime(file, new DateTime(2024, 1, 2, 3, 10, i));
            }
            // The file name holds the timestamp prefix, the CNPJ and the count. Only some lines,
            // such as the count, the last master date, the file name and the hash, are checked by
            // the tests above, while the sizes and times are fixed text.
            File.WriteAllText(Path.Combine(chunks, $"{archive.Substring(0, 14)}_InfoChuncks_{cnpj}_3.txt"),
                $"CNPJ do Cliente: {cnpj}\r\nFantasia: Posto Teste\r\nCaminho Chuncks: C:\\Backup\\chuncks\r\n" +
                "Tamanho do Chunk para Upload: 64 KB\r\nTamanho do Zip (bytes): 1,0 KB\r\nData Ultimo Mestre: 31/12/2023 22:00:00\r\n" +
                "Data Ultimo Backup: 02/01/2024 03:04:05\r\nData Proximo Backup: 03/01/2024 03:00:00\r\n" +
                "Quantidade Total de Chuncks: 3\r\nTempo de Backup: 00:01:00\r\nTempo de Compactaçãos: 00:00:10\r\n" +
                "Nome do Arquivo: " + archive + "\r\nHash SHA256: " + hash);
            // The hash is returned so a test can compare it with what the restore stores.
            return hash;
        }

        /// <summary>
        /// One run of a restore task (as the service starts it) over the restore folder: the authorized customer's
        /// upload is joined, unzipped and restored into DBBeltaDex_VB_&lt;cnpj&gt; on the stand-in and its log row says OK;
        /// the customer that is not authorized is skipped with the code's message.
        /// </summary>
        [Fact]
        public void A_task_restores_the_upload_of_an_authorized_customer_and_skips_one_not_authorized()
        {
            // The root is created first, because the .bak, the zip and the second customer's
            // folder go straight into it.
            var root = Directory.CreateDirectory(Path.GetDirectoryName(_customer)).FullName;
            using (var server = new SqlServerStub())
            {
                server.PointConnectionString("DBModel_Backup");
                const string archive = "20240102030405_DBBeltaDex_DBBeltaDex.zip";
                var bak = Path.Combine(root, "20240102030405_DBBeltaDex_DBBeltaDex.bak");
                // This connection has no catalog, so the CREATE DATABASE and BACKUP DATABASE run
                // outside any customer database.
                using (var connection = new SqlConnection($"data source=127.0.0.1,{server.Port};user id=sa;password=stub;Encrypt=false"))
                {
                    connection.Open();
                    new SqlCommand("CREATE DATABASE [DBBeltaDex]", connection).ExecuteNonQuery();
                    new SqlCommand($"BACKUP DATABASE [DBBeltaDex] TO DISK = N'{bak}'", connection).ExecuteNonQuery();
                }
                using (var zip = new ZipFile())
                {
                    // An empty directory name puts the .bak at the root of the zip.
                    zip.AddFile(bak, "");
                    zip.Save(Path.Combine(root, archive));
                }
                // Here the chunks go straight into chuncks, with no mestre subfolder. The returned
                // hash is checked against the log row later.
                var hash = WriteChunks(Path.Combine(_customer, "chuncks"), Path.Combine(root, archive), "12345678000195");
                // The same zip is also set up for a second customer, who will not be authorized.
                WriteChunks(Path.Combine(root, "11222333000181", "chuncks"), Path.Combine(root, archive), "11222333000181");

                int taskId;
                using (var db = new DBModel_Backup())
                {
                    ((IObjectContextAdapter)db).ObjectContext.CreateDatabase();
                    // The password is stored encrypted with Cripto. The restore folder is the root
                    // that holds both customer folders.
                    var s001 = new S001_Parametros
                    {
                        S001_Servidor_Banco = $"127.0.0.1,{server.Port}", S001_Banco_Dados = "TS_BackupRestore2", S001_Usuario_Banco = "sa",
                        S001_Senha_Banco = Cripto.DoEncryption("stub"), S001_Substituir_Banco = true, S001_Caminho_Restauracao = root, S001_Intervalo_Restauracao = "01:00:00"
                    };
                    db.S001_Parametros.Add(s001);
                    // Each customer gets one log row marked "NOVO" and a client row that carries
                    // the authorization flag.
                    foreach (var (cnpj, authorized) in new[] { ("12345678000195", true), ("11222333000181", false) })
                        db.L001_Log_Restauracao.Add(new L001_Log_Restauracao { C001_Clientes = new C001_Clientes { C001_Cnpj = cnpj, C001_Autorizado = authorized }, L001_Data_Hora = DateTime.Now, L001_Mensagem = "NOVO" });
                    db.SaveChanges();
                    // The task id is the parameters row's key, which is known only after
                    // SaveChanges.
                    taskId = s001.S001_ID;
                }

                // The run must complete synchronously, because the assertions follow at once.
                new Restauracao().RestoreDB_SrvCloud(taskId);

                using (var db = new DBModel_Backup())
                {
                    var restored = db.L001_Log_Restauracao.Single(l => l.C001_Clientes.C001_Cnpj == "12345678000195");
                    Assert.Equal("OK", restored.L001_Mensagem);
                    // The stored value is the SHA256 hash from the info file, even though the
                    // column is named for MD5.
                    Assert.Equal(hash, restored.L001_MD5_Ultima_Compressao);
                    Assert.Equal("NÃO AUTORIZADO", db.L001_Log_Restauracao.Single(l => l.C001_Clientes.C001_Cnpj == "11222333000181").L001_Mensagem);
                    // The run schedules its next execution.
                    Assert.NotNull(db.S001_Parametros.Single().S001_Proxima_Execucao);
                }
                // The processed zip is moved into ArquivoMorto/BkpMestre under the customer
                // folder.
                Assert.True(File.Exists(Path.Combine(_customer, "ArquivoMorto", "BkpMestre", archive)));
                // Four files are the three chunks and the info txt, left untouched for the
                // customer who is not authorized.
                Assert.Equal(4, Directory.GetFiles(Path.Combine(root, "11222333000181", "chuncks")).Length);
            }
        }
    }
}
