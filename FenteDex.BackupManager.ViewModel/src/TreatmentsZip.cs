/*
 * Compresses a single backup file with one of four back ends: the 7-Zip or WinRAR command-line
 * program found through TreatmentsFiles.GetProgramsFile, DotNetZip, or SharpZipLib. Each public
 * method logs failures to the event log instead of throwing. The two library-based methods forward
 * progress as a 0 to 100 percentage through ProgressUpdatedZip, so listeners attach before calling
 * them. Extensions lists the archive types that TreatmentsFiles.MoveToDeadFile treats as finished
 * backups.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Events = FenteDex.Framework.Infra.EventLogEntries;

namespace FenteDex.BackupManager.ViewModel
{
    public delegate void UpdateProgressZipHandler(int value);

    public class TreatmentsZip
    {
        private string[] _extensions = new string[] { ".zip", ".7z", ".rar" };
        public string[] Extensions { get { return _extensions; } }
        public TreatmentsZip()
        {
        }

        enum compressAppEnum
        {
            SevenZip,
            Winrar
        }

        /// <summary>
        /// Raised only by the DotNetZip and SharpZip paths, while the external-program paths report
        /// no progress.
        /// </summary>
        public event UpdateProgressZipHandler ProgressUpdatedZip;


        ///Compress the backup file with 7z app
        public void CompressFile_By7Zip(string fileFullName, TreatmentsFiles treatFiles)
        {
            try
            {
                CompressFile_ByApp(fileFullName, compressAppEnum.SevenZip, treatFiles);
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry($"CompressFile_By7Zip: Erro na tentativa de compactação de arquivo.\n\nArquivo: {fileFullName}\n\n{e}", EventLogEntryType.Error);
            }
        }

        ///Compress the backup file with .NET Zip library
        public void CompressFile_ByDotNetZip(FileConfiguration fileConfiguration, string fileFullName, bool isError = false)
        {
            try
            {
                //DotNetZip: http://dotnetzip.codeplex.com/wikipage?title=CS-Examples&referringTitle=Library
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    var file = new FileInfo(fileFullName);
                    string pathDir = Path.GetDirectoryName(fileFullName);
                    // The archive is written next to the source as name.zip, or as
                    // nameBackupErro.zip when isError is set.
                    string pathFile = Path.Combine(pathDir, Path.GetFileNameWithoutExtension(fileFullName) + (isError ? "BackupErro" : "") + ".zip");

                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed; //Circunstancial
                    // Forcing Zip64 allows entries and archives beyond the classic 4 GB zip limit.
                    zip.UseZip64WhenSaving = Zip64Option.Always;
                    zip.AddFile(fileFullName, "");

                    ///create zip partitions of mb sizes
                    if (fileConfiguration.PartitionZip)
                        if (file.Length >= fileConfiguration.StartingZipPartition.Value * 1024L * 1024L) //divide a partir de um tamanho
                            zip.MaxOutputSegmentSize = (int)Math.Min(fileConfiguration.SizeZipPartition.Value * 1024L * 1024L, int.MaxValue); //Megabytes (Partition size)

                    zip.SaveProgress += DotNetZip_PercentComplete;
                    zip.Save(pathFile);

                    //Check File
                    var isInvalid = Ionic.Zip.ZipFile.CheckZip(pathFile);
                    // isInvalid holds the CheckZip result, which is true when the archive reads
                    // back correctly, so this branch runs for a bad archive. It records and saves
                    // the message but raises no exception.
                    if (!isInvalid)
                    {
                        fileConfiguration.DatabaseCheckMessage = "Arquivo compactado está inconsistente.";
                        fileConfiguration.Save();
                        Events.EvtLog.WriteEntry($"CompressFilesDotNetZip: Arquivo compactado está inconsistente.\n\nArquivo: {fileFullName}", EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry($"CompressFilesDotNetZip: Erro na tentativa de compactação de arquivo.\n\nArquivo: {fileFullName}\n\n{e}", EventLogEntryType.Error);
            }
        }

        ///Compress the backup file with SharpZip library
        public void CompressFile_BySharpZip(string fileFullName, bool isError = false)
        {
            try
            {
                //SharpZipLib:
                FastZipEvents events = new FastZipEvents()
                {
                    Progress = SharpZip_PercentComplete
                };

                var fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip(events)
                {
                    RestoreDateTimeOnExtract = true
                };
                // Builds a regex that matches only this file's name at the end of a path, e.g.
                // db.bak gives \\db\.bak$. The ';' is escaped because FastZip splits filter
                // expressions on it.
                string nameFilter = (Regex.Escape(Path.DirectorySeparatorChar + Path.GetFileName(fileFullName)) + "$").Replace(";", "\\;");
                // Zips the file's own folder without recursion, so only the filtered file is
                // added, and the output name follows the same BackupErro rule as the DotNetZip
                // path.
                fastZip.CreateZip(Path.Combine(Path.GetDirectoryName(fileFullName), Path.GetFileNameWithoutExtension(fileFullName) + (isError ? "BackupErro" : "") + ".zip"), Path.GetDirectoryName(fileFullName), false, nameFilter);
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry($"CompressFile_BySharpZip: Erro na tentativa de compactação de arquivo.\n\nArquivo: {fileFullName}\n\n{e}", EventLogEntryType.Error);
            }
        }

        ///Compress the backup file with Winrar App
        public void CompressFile_ByWinRar(string fileFullName, TreatmentsFiles treatFiles)
        {
            try
            {
                CompressFile_ByApp(fileFullName, compressAppEnum.Winrar, treatFiles);
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry($"CompressFile_ByWinRar: Erro na tentativa de compactação de arquivo.\n\nArquivo: {fileFullName}\n\n{e}", EventLogEntryType.Error);
            }
        }

        //retrieves the file extension according to the type of zip
        public string GetFileExtesion(int? typeZip)
        {
            // Both 0 and 1 map to zip, as do null and any other value.
            switch (typeZip)
            {
                case 0:
                case 1: return "zip";
                case 2: return "7z";
                case 3: return "rar";
                default: return "zip";
            }
        }

        #region Private Methods

        private void CompressFile_ByApp(string fileFullName, compressAppEnum type, TreatmentsFiles treatFiles)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Path.Combine returns an absolute program path unchanged. If GetProgramsFile returns
            // null, Path.Combine throws, and the public wrapper logs the exception.
            startInfo.FileName = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, treatFiles.GetProgramsFile(type == compressAppEnum.SevenZip ? @"7-Zip\7z.exe" : @"WinRAR\Rar.exe")));
            // Both commands use bare names resolved against WorkingDirectory. For WinRAR, -ep1
            // stores no folder path, -tk keeps the archive time and -df deletes the source file
            // after archiving.
            startInfo.Arguments = type == compressAppEnum.SevenZip ? "a \"" + Path.GetFileNameWithoutExtension(fileFullName) + "\" \"" + fileFullName + "\"" : "a -ep1 -tk -df \"" + Path.GetFileNameWithoutExtension(fileFullName) + ".rar\" \"" + fileFullName + "\"";

            startInfo.WorkingDirectory = Path.GetDirectoryName(fileFullName);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;

            using (Process compress = Process.Start(startInfo))
            {
                // Blocks until the external program exits, so both app-based methods return only
                // after compression has finished.
                compress.WaitForExit();
            }
        }

        private void DotNetZip_PercentComplete(object sender, SaveProgressEventArgs e)
        {
            if (e.EventType == ZipProgressEventType.Saving_EntryBytesRead)
            {
                // Scales per-entry byte progress to a percentage, e.g. 250 of 1000 bytes gives 25.
                OnProgressUpdatedZip(Convert.ToInt32(e.BytesTransferred * 100 / e.TotalBytesToTransfer));
            }
            else if (e.EventType == ZipProgressEventType.Saving_Completed)
            {
                // Completion always reports 100, whatever the last byte count was.
                OnProgressUpdatedZip(100);
            }
        }

        private void OnProgressUpdatedZip(int value)
        {
            // The null-conditional call means raising the event with no subscribers does nothing.
            ProgressUpdatedZip?.Invoke(value);
        }

        private void SharpZip_PercentComplete(object sender, ProgressEventArgs e)
        {
            // SharpZip already reports a percentage as a float, and it is rounded here to the
            // nearest integer.
            OnProgressUpdatedZip(Convert.ToInt32(e.PercentComplete));
        }

        #endregion Private Methods
    }
}
