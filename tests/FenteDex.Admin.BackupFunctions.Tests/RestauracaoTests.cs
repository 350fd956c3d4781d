using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using FenteDex.Admin.BackupFunctions;
using Ionic.Zip;
using Xunit;

namespace FenteDex.Admin.BackupFunctions.Tests
{
    public class RestauracaoTests : IDisposable
    {
        readonly string _customer = Path.Combine(Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N"), "12345678000195");

        public void Dispose() => Directory.Delete(Path.GetDirectoryName(_customer), true);

        /// <summary>
        /// Splits a zipped backup the way the customer side sends it (numbered chunks and the info txt, here in
        /// the vendor's "mestre" folder), then lets the restore join and unzip it.
        /// </summary>
        [Fact]
        public void Chunks_are_joined_into_the_zip_their_info_file_describes_and_unzipped()
        {
            const string archive = "20240102030405_DBBeltaDex_Full.zip";
            var backup = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("backup-page;", 500)));
            var chunks = Path.Combine(_customer, "chuncks", "mestre");
            Directory.CreateDirectory(chunks);
            var zipPath = Path.Combine(Path.GetDirectoryName(_customer), archive);
            using (var zip = new ZipFile())
            {
                zip.AddEntry("20240102030405_DBBeltaDex.bak", backup);
                zip.Save(zipPath);
            }
            var zipBytes = File.ReadAllBytes(zipPath);
            var hash = new TreatmentsFiles().GetFileHash<SHA256>(zipPath);

            // Three chunks; the restore joins them in the order they were written.
            var size = zipBytes.Length / 3 + 1;
            for (var i = 0; i < 3; i++)
            {
                var file = Path.Combine(chunks, $"{i:000000000}_part_{archive}.chunck");
                File.WriteAllBytes(file, zipBytes.Skip(i * size).Take(size).ToArray());
                File.SetLastWriteTime(file, new DateTime(2024, 1, 2, 3, 10, i));
            }
            File.WriteAllText(Path.Combine(chunks, $"20240102030405_InfoChuncks_12345678000195_3.txt"),
                "CNPJ do Cliente: 12345678000195\r\nFantasia: Posto Teste\r\nCaminho Chuncks: C:\\Backup\\chuncks\r\n" +
                "Tamanho do Chunk para Upload: 64 KB\r\nTamanho do Zip (bytes): 1,0 KB\r\nData Ultimo Mestre: 31/12/2023 22:00:00\r\n" +
                "Data Ultimo Backup: 02/01/2024 03:04:05\r\nData Proximo Backup: 03/01/2024 03:00:00\r\n" +
                "Quantidade Total de Chuncks: 3\r\nTempo de Backup: 00:01:00\r\nTempo de Compactaçãos: 00:00:10\r\n" +
                "Nome do Arquivo: " + archive + "\r\nHash SHA256: " + hash);

            var restore = new Restauracao();
            typeof(Restauracao).GetMethod("UnifyChuncksFiles", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(restore, new object[] { null, "12345678000195", _customer, true, BaseRestauracao.typeBackupSolicitation.Master, 0 });

            var joined = Path.Combine(_customer, archive);
            Assert.Equal(zipBytes, File.ReadAllBytes(joined));
            var info = (BackupInfo)typeof(Restauracao).GetProperty("BckInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restore);
            Assert.Equal(new TreatmentsFiles().GetFileHash<SHA256>(joined), info.Hash);
            Assert.Equal(3, info.QuantidadeChuncks);
            Assert.Equal(new DateTime(2023, 12, 31, 22, 0, 0), info.DataUltimoMestre);
            Assert.Empty(Directory.GetFiles(chunks));

            new TreatmentsZip().DecompressFile(_customer, archive, _customer, new TreatmentsFiles());
            Assert.Equal(backup, File.ReadAllBytes(Path.Combine(_customer, "20240102030405_DBBeltaDex.bak")));
        }
    }
}
