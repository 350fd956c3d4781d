/*
 * Handles disk and backup-folder upkeep for the backup manager. It starts chkdsk and cleanmgr in
 * the background, checks free space against database sizes, trims old backups, switches NTFS
 * compression on or off through WMI and formats drive-space lines for email. MoveToDeadFile,
 * DeleteOldMasterBackups and DeleteOldDiferencialBackups share the layout
 * pathBackup\arquivomorto\{yyyy-MM-dd HHmm}\Diferenciais\, so the same master date must reach them
 * for all three to work on one folder. Progress and completion go to the event log rather than to
 * return values.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Mail;
using Events = FenteDex.Framework.Infra.EventLogEntries;

namespace FenteDex.BackupManager.ViewModel
{
    public class TreatmentsFiles
    {
        public TreatmentsFiles()
        {
        }

        ///Execute disk verification
        public void CheckDisk()
        {
            // Nothing runs while a debugger is attached, so no scan and no log entry is made in
            // debug sessions.
            if (!Debugger.IsAttached)
            {
                Events.EvtLog.WriteEntry("Aguarde, executando verificação de disco!", EventLogEntryType.Information);
                // Takes the root of the system drive without its backslash, e.g. C:\ becomes C:,
                // which is the volume form passed to chkdsk.
                String ROOT = Path.GetPathRoot(Environment.SystemDirectory).Replace("\\", "");

                // verify file system
                var driveInfo = new System.IO.DriveInfo(ROOT);
                // The /r /scan switches are added only on NTFS, giving e.g. /c chkdsk C: /r /scan,
                // while other file systems get a plain chkdsk.
                var arguments = "/c chkdsk " + ROOT + ((driveInfo.DriveFormat == "NTFS") ? " /r /scan" : "");

                var proc = new Process
                {
                    StartInfo = { FileName = "cmd", CreateNoWindow = true, Arguments = arguments, UseShellExecute = false },
                    EnableRaisingEvents = true
                };
                // Exited fires only because EnableRaisingEvents is set. The method returns before
                // the scan ends, and completion is logged from this handler.
                proc.Exited += (sender, args) =>
                {
                    proc.Close();
                    Events.EvtLog.WriteEntry("Verificação de disco concluida!", EventLogEntryType.Information);
                };
                proc.Start();
            }
        }

        ///check the hard disk free space
        public bool CheckHDFreeSpace(FileConfiguration fileConfiguration, TreatmentsDatabase treatDB)
        {
            Server _server = treatDB.GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);
            // FileDatabase is a ';'-separated list of database names, and the largest SMO Size
            // among them is used. The appended 0 makes an empty list yield 0 instead of making Max
            // throw.
            double total = Convert.ToDouble(fileConfiguration.FileDatabase.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => _server.Databases[a].Size).Concat(new double[] { 0 }).Max());
            var driveInfo = new System.IO.DriveInfo(fileConfiguration.LetterUnit);

            // Because && binds before ?:, false is returned only when the drive is ready and its
            // free megabytes are at most 1.75 times the largest database. A drive that is not
            // ready gives true. E.g. a 1000 MB largest database needs more than 1750 MB free.
            return driveInfo.IsReady && (driveInfo.AvailableFreeSpace / 1024 / 1024) <= (total + (total * 0.75)) ? false : true; //se espaço disponivel for menor que o tamanho do arquivo, retorna falso
        }

        ///Execute disk cleanup
        public void CleanupDisk()
        {
            Events.EvtLog.WriteEntry("Aguarde, executando limpeza de disco!", EventLogEntryType.Information);

            ///Close cleanmgr application
            foreach (var process in Process.GetProcessesByName("cleanmgr"))
            {
                process.Kill();
            }
            // Unlike CheckDisk, this has no debugger check, and completion is logged from Exited
            // after the method has already returned.
            var proc = new Process
            {
                StartInfo = { FileName = "cleanmgr.exe", Arguments = "/verylowdisk /autoclean" },
                EnableRaisingEvents = true
            };
            proc.Exited += (sender, args) =>
            {
                proc.Close();
                Events.EvtLog.WriteEntry("Limpeza de disco concluida!", EventLogEntryType.Information);
            };
            proc.Start();
        }

        ///Delete all files from a directory
        public void DeleteAllFiles(string path)
        {
            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                // Only files directly inside the folder are removed, and subfolders are left in
                // place. A folder that does not exist is ignored.
                foreach (FileInfo file in dir.GetFiles("*.*"))
                {
                    File.Delete(file.FullName);
                }
            }
        }

        ///Delete the oldest backup in the Diferentials directory
        public void DeleteOldDiferencialBackups(string pathBackup, int quantidade, DateTime lastBackupMaster)
        {
            // The folder name must be built from the same lastBackupMaster and format that
            // MoveToDeadFile used, or a different or missing folder is targeted.
            var dir = new DirectoryInfo($@"{pathBackup}\arquivomorto\{lastBackupMaster:yyyy-MM-dd HHmm}\Diferenciais\");

            if (dir.Exists)
            {
                foreach (FileInfo file in dir.GetFiles().OrderBy(a => a.LastWriteTime))
                {
                    // Files are visited oldest first by last write time, and the count is re-read
                    // from disk on each pass. Deleting stops once at most quantidade remain, e.g.
                    // 7 files with quantidade 5 lose the two oldest, and quantidade 0 empties the
                    // folder.
                    if (dir.GetFiles().Length <= quantidade) break;
                    File.Delete(file.FullName);
                }
            }
        }

        ///Delete the oldest backup
        public void DeleteOldMasterBackups(string pathBackup, int quantidade)
        {
            var dir = new DirectoryInfo(pathBackup + @"\arquivomorto\");

            if (dir.Exists)
            {
                foreach (DirectoryInfo subdir in dir.GetDirectories().OrderBy(a => a.LastWriteTime))
                {
                    // Applies the same oldest-first trimming to whole master-backup folders, and
                    // each removed folder is deleted with all its contents.
                    if (dir.GetDirectories().Length <= quantidade) break;
                    Directory.Delete(subdir.FullName, true);
                }
            }
        }

        ///Remove all files and subfolders from a folder from NTFS compression
        public void DisableNTFSCompressFolderAndSubFolders(string path)
        {
            ///Remove file(s) compression
            DisableNTFSCompress(path);

            ///Get all subdirectorys
            var diSourceSubDir = new DirectoryInfo(path);

            ///Process each subdirectory using recursion.
            foreach (DirectoryInfo subdir in diSourceSubDir.GetDirectories())
            {
                // Recursion follows the whole folder tree. At each level DisableNTFSCompress does
                // nothing for folders that are not compressed, not on NTFS or missing.
                DisableNTFSCompressFolderAndSubFolders(subdir.FullName);
            }
        }

        ///Enable all files and subfolders from a folder to NTFS compression
        public void EnableNTFSCompressFolderAndSubFolders(string path)
        {
            ///Compress file(s)
            EnableNTFSCompress(path);

            ///Get all subdirectorys
            var diSourceSubDir = new DirectoryInfo(path);

            ///Process each subdirectory using recursion.
            foreach (DirectoryInfo subdir in diSourceSubDir.GetDirectories())
            {
                // Mirrors the disable walk. Folders already marked Compressed are skipped by
                // EnableNTFSCompress, but their subfolders are still visited.
                EnableNTFSCompressFolderAndSubFolders(subdir.FullName);
            }
        }

        ///Get all local hard disk letters
        public List<string> GetDrivesLetters()
        {
            List<string> unidades = new List<string>();
            // Counts only fixed drives that are ready, and the result holds bare letters such as
            // C, with no colon or backslash.
            foreach (var unit in DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Fixed & a.IsReady == true))
            {
                unidades.Add(unit.Name.Substring(0, 1));
            }
            return unidades;
        }

        ///Get the last available drive letter
        public IEnumerable<string> GetLastAvailableDriveLetter()
        {
            // Builds A: through Z: from character codes 65 to 90 and removes the letters in use
            // (names like C:\ are trimmed to C:). It sorts the rest from Z down, so the first
            // element is the highest free letter.
            return Enumerable.Range(65, 26).Select(i => ((char)i) + ":").Except(DriveInfo.GetDrives().Select(s => s.Name.Replace("\\", ""))).OrderByDescending(a => a).Select(a => a);
        }

        ///Get the name of the file in the hard disk directory
        public string GetProgramsFile(string programFile)
        {
            // Looks under Program Files, then under Program Files (x86), and returns null when
            // neither holds the file.
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + programFile;
            if (!File.Exists(filePath))
            {
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + programFile;
                if (!File.Exists(filePath)) filePath = null;
            }
            return filePath;
        }

        ///Return a list of all local HD available with disk space info in GB for email notification (Historic)
        public List<string> GetSpaceHDInfoForEmail()
        {
            List<string> _line = new List<string>();

            foreach (var unit in DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Fixed && a.IsReady == true).Select(a => a))
            {
                // Converts to whole gigabytes by repeated integer division, so sizes round down,
                // e.g. 500,107,862,016 bytes give 465 GB.
                var driveSpaceTotal = GetFileSize(typeSizesEnum.Bytes, typeSizesEnum.GigaBytes, unit.TotalSize);
                var driveSpaceFree = GetFileSize(typeSizesEnum.Bytes, typeSizesEnum.GigaBytes, unit.AvailableFreeSpace);

                // Computes the free percentage from the already-rounded GB figures, e.g. 60 free
                // of 465 GB gives about 12.9%, which adds the warning line because it is at most
                // 15.
                decimal driveSpaceTotalConv = Convert.ToDecimal(driveSpaceFree) / Convert.ToDecimal(driveSpaceTotal) * 100;

                _line.Add("Drive: " + unit.Name);
                // The #,### format adds thousands separators and prints nothing at all for a value
                // of 0.
                _line.Add("espaço total (GB): " + string.Format("{0:#,###}", driveSpaceTotal));
                _line.Add("espaço livre (GB): " + string.Format("{0:#,###}", driveSpaceFree));
                //Checa se o HD está ficando com pouco espaço livre para um próximo backup em bd, caso positivo informa no email
                if (driveSpaceTotalConv <= 15)
                {
                    _line.Add($"OBS: DISCO ESTÁ COM POUCO ESPAÇO DISPONÍVEL [ {driveSpaceTotalConv:#,###.##}% ]. LOGO NÃO HAVERÁ ESPAÇO LIVRE A SER UTILIZADO!!!");
                }
                // Each drive block ends with an HTML line break for the email body.
                _line.Add("<br>");
            }

            return _line;
        }

        ///Move compressed backup files to the previous backup deadfile
        public void MoveToDeadFile(string pathBackup, DateTime lastBackupMaster, TreatmentsZip treatZip)
        {
            try
            {
                // An unset master date (DateTime.MinValue) falls back to the current time, so the
                // files still land in a dated folder.
                if (lastBackupMaster == DateTime.MinValue) lastBackupMaster = DateTime.Now;

                DirectoryInfo dirBackup = new DirectoryInfo(pathBackup);
                string pathArquivoMorto = pathBackup + $@"\arquivomorto\{lastBackupMaster:yyyy-MM-dd HHmm}\";
                string pathDiferenciais = pathArquivoMorto + @"Diferenciais\";

                // Moves only files whose extension is in TreatmentsZip.Extensions (.zip, .7z,
                // .rar), matched exactly as written there.
                foreach (var file in dirBackup.GetFiles().Where(a => treatZip.Extensions.Contains(a.Extension)))
                {
                    // Files with Diferencial in their name go to the Diferenciais subfolder, and
                    // all others go to the dated folder itself.
                    string path = (file.Name.Contains("Diferencial")) ? pathDiferenciais : pathArquivoMorto;
                    string fullName = path + file.Name;

                    ///Create directory if not exists
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                    ///Delete file if destination exists
                    if (File.Exists(fullName)) File.Delete(fullName);

                    ///Move File to BKP Directory
                    File.Move(file.FullName, fullName);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop at that file, files already moved stay where they
                // are, and the error is only logged.
                Events.EvtLog.WriteEntry($"MoveToDeadFile:{e}", EventLogEntryType.Error);
            }
        }

        ///Save the backup files size
        public void SaveBackupFileSize(string fileFullName, bool isMaster, FileConfiguration fileConfiguration)
        {
            var fInfo = new FileInfo(fileFullName);
            // Converts the byte length to megabytes rounded to two places, e.g. 5,242,880 bytes
            // give 5.00.
            decimal fileSize = Convert.ToDecimal(Math.Round((fInfo.Length / 1024f) / 1024, 2));

            if (isMaster)
                fileConfiguration.SizeLastMaster = fileSize;
            else
                fileConfiguration.SizeLastDiff = fileSize;

            // Persists the configuration right after the one size field is set.
            fileConfiguration.Save();
        }

        #region Private Methods

        private long GetFileSize(typeSizesEnum fromType, typeSizesEnum toType, long value)
        {
            if (fromType != toType)
            {
                // Moves up one unit per call, dividing by 1024 each time, until fromType equals
                // toType, e.g. Bytes to GigaBytes divides three times. fromType must not be above
                // toType, or the recursion never reaches its end.
                return GetFileSize((typeSizesEnum)(((int)fromType) + 1), toType, value / 1024);
            }
            else
            {
                return value;
            }
        }

        private void DisableNTFSCompress(string path)
        {
            if (Directory.Exists(path))
            {
                // Backslashes are doubled because the path is embedded in a WMI object path, where
                // backslash acts as an escape.
                path = path.Replace(@"\", @"\\");
                // convert to Management driver path format
                if ((new DriveInfo(Path.GetPathRoot(path))).DriveFormat == "NTFS")
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    // Only a folder whose Compressed attribute is set is passed to the WMI
                    // Uncompress method.
                    if ((dir.Attributes & FileAttributes.Compressed) == FileAttributes.Compressed)
                    {
                        // get Win32_Directory object
                        using (ManagementObject oDir = new ManagementObject("Win32_Directory.Name=\"" + path + "\""))
                        {
                            // invoke uncompress method
                            UInt32 uiRes = (UInt32)oDir.InvokeMethod("Uncompress", null, null).Properties["ReturnValue"].Value;

                            /*
                              Returns: Return values
                              0 - Success
                              2 - Access denied
                              8 - Unspecified failure
                            */
                        }
                    }
                }
            }
        }

        private void EnableNTFSCompress(string path)
        {
            if (Directory.Exists(path))
            {
                path = path.Replace(@"\", @"\\");
                //convert to Management driver path format
                if ((new DriveInfo(Path.GetPathRoot(path))).DriveFormat == "NTFS")
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    // Only a folder not yet marked Compressed is passed to the WMI Compress
                    // method.
                    if ((dir.Attributes & FileAttributes.Compressed) != FileAttributes.Compressed)
                    {
                        //get Win32_Directory object
                        using (ManagementObject oDir = new ManagementObject("Win32_Directory.Name=\"" + path + "\""))
                        {
                            //invoke compress method
                            UInt32 uiRes = (UInt32)oDir.InvokeMethod("Compress", null, null).Properties["ReturnValue"].Value;

                            /*
                              Returns: Return values
                              0 - Success
                              2 - Access denied
                              8 - Unspecified failure
                            */
                        }
                    }
                }
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Member order matters because GetFileSize reaches the next unit by adding 1 to the enum
        /// value, so each member must be 1024 times the one before it.
        /// </summary>
        private enum typeSizesEnum
        {
            Bytes,
            KiloBytes,
            MegaBytes,
            GigaBytes,
            TeraBytes
        }
    }
}
