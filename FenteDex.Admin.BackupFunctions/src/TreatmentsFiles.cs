using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.BackupFunctions
{
    public class TreatmentsFiles
    {
        private string[] _chunckExtensions = new[] { ".chunck" };
        public string[] ChunckExtensions => _chunckExtensions;

        public TreatmentsFiles() { }

        /// <summary>
        /// Pega o arquivo mais antigo dentro de uma pasta
        /// </summary>
        /// <param name="extensions"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetOldestFile(string[] extensions, string path)
        {
            // Returns an empty string when the folder is missing or no file has one of the given
            // extensions; extensions are matched exactly, including the leading dot and letter
            // case.
            string oldFileName = "";
            if (Directory.Exists(path))
            {
                //Get all files info
                DirectoryInfo dir = new DirectoryInfo(path);

                //Get dates
                foreach (var file in dir.GetFiles("*.*").Where(a => extensions.Contains(a.Extension)).OrderBy(f => f.CreationTime))
                {
                    oldFileName = file.Name;
                    break;
                }
            }

            return oldFileName;
        }

        /// <summary>
        /// Pega a data do arquivo de bkp mais atual do path de bkp passado
        /// </summary>
        /// <param name="path">Diretório do bkp</param>
        /// <param name="extensions">Extensões de arquivos válidos</param>
        /// <returns></returns>
        public DateTime GetWriteDateTimeOfNewestFile(string path, string[] extensions)
        {
            // DateTime.MinValue is returned when the folder is missing or holds no matching file,
            // so callers can treat it as "no backup yet".
            DateTime newestWriteTime = DateTime.MinValue;
            if (Directory.Exists(path))
            {
                //Get all files info
                DirectoryInfo dir = new DirectoryInfo(path);

                //Get dates
                var file = dir.GetFiles("*.*").Where(a => extensions.Contains(a.Extension)).OrderByDescending(a => a.LastWriteTime).FirstOrDefault();
                if (file != null)
                    newestWriteTime = file.LastWriteTime;
            }

            return newestWriteTime;
        }

        /// <summary>
        /// Apaga todos os arquivos
        /// </summary>
        /// <param name="path"></param>
        public void DeleteAllFiles(string path)
        {
            if (Directory.Exists(path))
            {
                //Get all files info
                DirectoryInfo dir = new DirectoryInfo(path);

                //Delete all files
                foreach (var file in dir.GetFiles("*.*"))
                {
                    File.Delete(file.FullName);
                }
            }
        }

        /// <summary>
        /// Apaga os arquivos mais velhos (*.bak)
        /// </summary>
        /// <param name="path">Onde será realizada a procura</param>
        /// <param name="taskId">Número da tarefa para log</param>
        public void DeleteOldFiles(string path, int taskId, bool isError = false)
        {
            try
            {                
                // The main folder loses only .bak files unless isError is set; the chuncks
                // subfolder always loses every file.
                DeleteOldFiles_Do(path, isError);
                DeleteOldFiles_Do(Path.Combine(path, @"chuncks"), true);

                // Archived copies are trimmed to the three most recent, first among differential
                // files, then among master backups.
                DeleteOldFiles_ApplyQuantityLimitations(Path.Combine(path, @"ArquivoMorto"));
                DeleteOldFiles_ApplyQuantityLimitations(Path.Combine(path, @"ArquivoMorto", @"BkpMestre"));
            }
            catch (Exception e)
            {
                // Any failure is logged to the task's event log and swallowed, so later cleanup
                // steps in this call are skipped but the caller keeps running.
                Events.EventLogTaskId(taskId).WriteEntry("DeleteOldFiles:\n\nErro: " + e.FullMessage(false) + "\n\nStackTrace: " + e.StackTrace, EventLogEntryType.Error);
            }
        }

        private void DeleteOldFiles_ApplyQuantityLimitations(string path)
        {
            var di = new DirectoryInfo(path);
            if (!di.Exists)
                return;

            // Oldest first by last write time, so the newest files are the ones left standing.
            var files = di.GetFiles().OrderBy(f => f.LastWriteTime);

            foreach (var file in files)
            {
                //Lista de arquivos será maior que 3? apaga
                if (di.GetFiles().Length <= 3)
                    break;

                File.Delete(file.FullName);
            }
        }

        private void DeleteOldFiles_Do(string path, bool isError)
        {
            if (Directory.Exists(path))
            {
                //Get all files info
                DirectoryInfo dir = new DirectoryInfo(path);

                //Delete all files
                foreach (var file in dir.GetFiles("*." + (isError ? "*" : "bak")))
                {
                    // Rechecked because the file may have gone since the listing was taken.
                    if (File.Exists(file.FullName))
                        File.Delete(file.FullName);
                }
            }
        }

        /// <summary>
        /// Get file hash.
        /// </summary>
        /// <typeparam name="T">Generic algorithm.</typeparam>
        /// <param name="fileFullName">Full file path.</param>
        /// <returns>File hash.</returns>
        public string GetFileHash<T>(string fileFullName) where T : HashAlgorithm
        {
            // The full type name, such as System.Security.Cryptography.SHA256, is used as the
            // algorithm name for HashAlgorithm.Create.
            using (var alg = HashAlgorithm.Create(typeof(T).ToString()))
            {
                using (var stream = File.OpenRead(fileFullName))
                {
                    var hash = alg.ComputeHash(stream);
                    // Gives lowercase hex with no separators, e.g. bytes 0A FF become "0aff".
                    return BitConverter.ToString(hash).Replace("-", "").ToLower();
                }
            }
        }

        /// <summary>
        /// Check if file exists and is not locked by system. If the size is zero it means that the file is not ready.
        /// </summary>
        /// <param name="fileFullname">Path of file for checking.</param>
        /// <returns>True if is ready.</returns>
        public bool IsFileReady(string fileFullname)
        {
            try
            {
                // If file was found, open Read it and if it succeeds, we know the file is available
                using (FileStream inputStream = File.Open(fileFullname, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // Check the file has any content in it, if 0, it's still downloading
                    return (inputStream.Length > 0);
                }
            }
            catch (Exception)
            {
                // FileAccess failed as File is in use, or is being downloaded still
                return false;
            }
        }

        /// <summary>
        /// Move arquivo do diretório principal para arquivo morto
        /// </summary>
        /// <param name="pathMain">Caminho do diretório principal</param>
        /// <param name="taskId"></param>
        /// <param name="extensions"></param>
        public void MoveToDeadFile(string pathMain, int taskId, string[] extensions)
        {
            try
            {
                DirectoryInfo dirMain = new DirectoryInfo(pathMain);
                var deadPath = Path.Combine(pathMain, @"ArquivoMorto");
                var mestreDeadPath = Path.Combine(deadPath, @"BkpMestre");

                // Creating BkpMestre also creates ArquivoMorto above it.
                if (!Directory.Exists(mestreDeadPath))
                    Directory.CreateDirectory(mestreDeadPath);

                foreach (var file in dirMain.GetFiles().Where(a => extensions.Contains(a.Extension)))
                {
                    // Names containing "Diferencial" go to ArquivoMorto; everything else goes to
                    // BkpMestre.
                    var newFullName = Path.Combine(file.Name.Contains(@"Diferencial") ? deadPath : mestreDeadPath, file.Name);
                    // File.Move throws if the target exists, so an older archived copy with the
                    // same name is removed first.
                    if (File.Exists(newFullName))
                        File.Delete(newFullName);

                    File.Move(file.FullName, newFullName);
                }
            }
            catch (Exception e)
            {
                // A failure stops moving the remaining files, but only gets logged.
                Events.EventLogTaskId(taskId).WriteEntry("MoveToDeadFile:\n\nErro: " + e.FullMessage(false) + "\n\nStackTrace: " + e.StackTrace, EventLogEntryType.Error);
            }
        }

        public string GetFileSizeSuffix(long value, int decimalPlaces = 1)
        {
            string suffix;
            string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

            if (decimalPlaces < 0) throw new ArgumentOutOfRangeException("decimalPlaces");
            // Negative sizes are formatted as their absolute value with a leading minus sign.
            if (value < 0) { return "-" + GetFileSizeSuffix(-value, decimalPlaces); }
            // Zero is handled apart because Math.Log(0) is negative infinity.
            if (value == 0) { return string.Format("{0:n" + decimalPlaces + "} bytes", 0); }

            // mag is 0 for bytes, 1 for KB, 2, for MB, etc.
            int mag = (int)Math.Log(value, 1024);

            // 1L << (mag * 10) == 2 ^ (10 * mag) 
            // [i.e. the number of bytes in the unit corresponding to mag]
            decimal adjustedSize = (decimal)value / (1L << (mag * 10));

            // make adjustment when the value is large enough that
            // it would round up to 1000 or more
            if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
            {
                mag += 1;
                adjustedSize /= 1024;
            }

            suffix = string.Format("{0:n" + decimalPlaces + "} {1}",
                adjustedSize,
                SizeSuffixes[mag]);

            return suffix;
        }
    }
}
