/*
 * Compresses one backup file into an archive beside it by one of four routes: DotNetZip,
 * SharpZipLib, or an external 7-Zip or WinRAR program looked up under Program Files. Each public
 * route catches its own exceptions and writes them to the service log instead of throwing. The two
 * library routes forward progress as 0–100 percentages through ProgressUpdatedZip, while the
 * external programs report none and block until they exit. With isError set, the library routes
 * add "BackupErro" to the name, so db.bak becomes dbBackupErro.zip.
 */
using Ionic.Zip;
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ZipFile = Ionic.Zip.ZipFile;

namespace FenteDex.Services.Backup.Communication
{
    public delegate void UpdateProgressZipHandler(int value);

    public class TreatmentsZip
    {
        /// <summary>
        /// Archive extensions the service recognises; the getter hands out this same array, not a
        /// copy.
        /// </summary>
        private string[] _extensions = new string[] { ".zip", ".7z", ".rar" };
        public string[] Extensions
        {
            get { return _extensions; }
        }

        /// <summary>
        /// Picks which external program CompressFile_ByApp starts and which arguments it builds.
        /// </summary>
        private enum compressAppEnum { SevenZip, Winrar }
        public event UpdateProgressZipHandler ProgressUpdatedZip;

        public TreatmentsZip()
        {
        }

        public void CompressFile_By7Zip(string fileFullName)
        {
            try
            {
                CompressFile_ByApp(fileFullName, compressAppEnum.SevenZip);
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("CompressFile_By7Zip: Erro na tentativa de compactação de arquivo.\n\nArquivo: " + fileFullName + "\n\n" + e, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "CompressFile_By7Zip");
            }
        }

        public void CompressFile_ByDotNetZip(string fileFullName, bool isError = false)
        {
            ZipFile zipFile = null;

            try
            {
                using (zipFile = new ZipFile())
                {
                    FileInfo file = new FileInfo(fileFullName);
                    // The archive goes next to the source, e.g. C:\bkp\db.bak gives C:\bkp\db.zip.
                    string pathZip =
                        Path.Combine(
                            Path.GetDirectoryName(fileFullName),
                            Path.GetFileNameWithoutExtension(fileFullName) + (isError ? "BackupErro" : "") + ".zip");

                    // Level1 favours speed over size, and Zip64 is forced so archives and entries
                    // past the classic 4 GB zip limits still save.
                    zipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.Level1;
                    zipFile.UseZip64WhenSaving = Zip64Option.Always;
                    // An empty directory path stores the file at the root of the archive, without
                    // its folders.
                    zipFile.AddFile(fileFullName, "");

                    // Splitting applies only when enabled and the source reaches the starting
                    // size; e.g. starting 500 MB and part size 100 MB turns a 750 MB file into
                    // parts of up to 100 MB each. Both settings are multiplied as long, and the
                    // part size is capped at the largest segment size an int can hold.
                    if (BaseController.SettingFileStatic.Config_Bkp_PartitionZip &&
                        file.Length >= (BaseController.SettingFileStatic.Config_Bkp_StartingZipPartition * 1024L * 1024L))
                    {
                        zipFile.MaxOutputSegmentSize = (int)Math.Min(BaseController.SettingFileStatic.Config_Bkp_SizeZipPartition * 1024L * 1024L, int.MaxValue);
                    }

                    // Attached before Save so that this save's progress reaches
                    // ProgressUpdatedZip.
                    zipFile.SaveProgress += DotNetZip_PercentComplete;
                    zipFile.Save(pathZip);

                    // Reads the saved archive back to verify it; on failure the file stays, but a
                    // message is stored in the settings and the settings are saved so it persists.
                    if (!ZipFile.CheckZip(pathZip))
                    {
                        BaseController.SettingFileStatic.Config_Bkp_DatabaseCheckMessage = "Arquivo compactado está inconsistente.";
                        BaseController.SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                        Utility_Events.SavePathLogs("CompressFilesDotNetZip: Arquivo compactado está inconsistente.\n\nArquivo: " + fileFullName, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "CompressFile_ByDotNetZip");
                    }
                }
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("CompressFilesDotNetZip: Erro na tentativa de compactação de arquivo.\n\nArquivo: " + fileFullName + "\n\n" + e, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "CompressFile_ByDotNetZip");
            }
        }

        public void CompressFile_BySharpZip(string fileFullName, bool isError = false)
        {
            try
            {
                // FastZip calls this delegate during CreateZip, which feeds the shared progress
                // event.
                FastZipEvents events = new FastZipEvents();
                events.Progress = SharpZip_PercentComplete;

                FastZip fastZip = new FastZip(events);
                fastZip.RestoreDateTimeOnExtract = true;
                // Only the backup file itself: no subfolders, and the filter is its escaped name
                // anchored at the end of the path.
                string nameFilter = (Regex.Escape(Path.DirectorySeparatorChar + Path.GetFileName(fileFullName)) + "$").Replace(";", "\\;");
                // Arguments are the target archive, the source folder, no recursion, and the
                // filter that selects only this file.
                fastZip.CreateZip(
                    Path.Combine(Path.GetDirectoryName(fileFullName), Path.GetFileNameWithoutExtension(fileFullName) + (isError ? "BackupErro" : "") + ".zip"),
                    Path.GetDirectoryName(fileFullName),
                    false, nameFilter);
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("CompressFile_BySharpZip: Erro na tentativa de compactação de arquivo.\n\nArquivo: " + fileFullName + "\n\n" + e, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "CompressFile_BySharpZip");
            }
        }

        public void CompressFile_ByWinRar(string fileFullName)
        {
            try
            {
                CompressFile_ByApp(fileFullName, compressAppEnum.Winrar);
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("CompressFile_ByWinRar: Erro na tentativa de compactação de arquivo.\n\nArquivo: " + fileFullName + "\n\n" + e, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "CompressFile_ByWinRar");
            }
        }

        /// <summary>
        /// Maps a type code to an extension: 2 gives "7z", 3 gives "rar", and 0, 1, null or any
        /// other value gives "zip".
        /// </summary>
        public string GetFileExtesion(int? typeZip)
        {
            switch (typeZip)
            {
                case 0:
                case 1:
                default:
                    return "zip";
                case 2:
                    return "7z";
                case 3:
                    return "rar";
            }
        }

        /// <summary>
        /// Runs the tool with the file's folder as working directory, so the archive, named after
        /// the file without its extension, lands beside it. For WinRAR, -ep1 stores the name
        /// without its folder, -tk keeps the archive time and -df deletes the source after
        /// archiving. The call blocks until the program exits.
        /// </summary>
        private void CompressFile_ByApp(string fileFullName, compressAppEnum type)
        {
            Process process =
                Process.Start(
                    new ProcessStartInfo
                    {
                        FileName = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, GetProgramsFile((type == compressAppEnum.SevenZip ? @"7-Zip\7z.exe" : @"WinRAR\Rar.exe")))),
                        Arguments = (type == compressAppEnum.SevenZip ? $@"a ""{Path.GetFileNameWithoutExtension(fileFullName)}"" ""{fileFullName}""" : $@"a -ep1 -tk -df ""{Path.GetFileNameWithoutExtension(fileFullName)}.rar"" ""{fileFullName}"""),
                        WorkingDirectory = Path.GetDirectoryName(fileFullName),
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                );

            using (process)
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Only two event types count: bytes read give a share of the entry, e.g. 250 of 1,000
        /// bytes gives 25, and completion gives 100; others are ignored.
        /// </summary>
        private void DotNetZip_PercentComplete(object sender, SaveProgressEventArgs e)
        {
            switch (e.EventType)
            {
                case ZipProgressEventType.Saving_Completed:
                    OnProgressUpdatedZip(100);
                    break;
                case ZipProgressEventType.Saving_EntryBytesRead:
                    OnProgressUpdatedZip(Convert.ToInt32((e.BytesTransferred * 100 / e.TotalBytesToTransfer)));
                    break;
            }
        }

        /// <summary>
        /// Tries the Program Files folder, then the x86 one; null comes back when neither holds the
        /// program, and Path.Combine in CompressFile_ByApp then throws, ending in the caller's log
        /// entry.
        /// </summary>
        private string GetProgramsFile(string programFile)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\" + programFile;
            if (!File.Exists(path))
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\" + programFile;
                if (!File.Exists(path))
                    path = null;
            }
            return path;
        }

        /// <summary>
        /// The null-conditional invoke skips the call when nobody has subscribed.
        /// </summary>
        private void OnProgressUpdatedZip(int value)
        {
            ProgressUpdatedZip?.Invoke(value);
        }

        /// <summary>
        /// PercentComplete is a float; Convert.ToInt32 rounds it half to even, so 12.5 gives 12 and
        /// 13.5 gives 14.
        /// </summary>
        private void SharpZip_PercentComplete(object sender, ProgressEventArgs e)
        {
            OnProgressUpdatedZip(Convert.ToInt32(e.PercentComplete));
        }
    }
}
