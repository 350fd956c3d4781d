/*
 * Disk and backup-file maintenance for the backup service. It starts chkdsk and cleanmgr without
 * waiting for them, and logs their completion from each process's Exited handler. It checks free
 * space against the database sizes, rotates backup files into an "arquivomorto" tree, toggles NTFS
 * folder compression through WMI, and formats sizes and drive lists. MoveToDeadFile builds dated
 * "yyyy-MM-dd HHmm" folders, each holding a "Diferenciais" subfolder, and the two DeleteOld
 * methods prune that same layout. To match, they must be given the same master-backup timestamp.
 * Settings are read from and written to the static SettingFileStatic.
 */
#region usings

using System.Linq;
using System.IO;
using System.Diagnostics;
using System;
using System.Security.Cryptography;
using FenteDex.Framework.InfraStandard.Commons;
using static FenteDex.Framework.CommonsBase.BaseController;
using System.Collections.Generic;
using Commons = FenteDex.Framework.InfraStandard.Commons;
#endregion


namespace FenteDex.Services.Backup.Communication
{
    public class TreatmentsFiles
    {
        public TreatmentsFiles()
        {

        }

        /// <summary>
        /// Units are ordered, so adding 1 steps to the next larger unit. GetFileSize depends on
        /// this ordering.
        /// </summary>
        private enum typeSizesEnum
        {
            Bytes = 0,
            KiloBytes = 1,
            MegaBytes = 2,
            GigaBytes = 3,
            TeraBytes = 4
        }

        public void CheckDisk()
        {
            Utility_Events.SavePathLogs("Aguarde, executando verificação de disco!", "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Nothing, "CheckDisk");
            // For the system root "C:\" this gives "C:", which is the form chkdsk and DriveInfo
            // take.
            string drive = Path.GetPathRoot(Environment.SystemDirectory).Replace("\\", "");
            DriveInfo drInfo = new DriveInfo(drive);
            // On NTFS the arguments become "/c chkdsk C: /r /scan". On other formats the check
            // runs with no extra switches.
            var args = "/c chkdsk " + drive + (drInfo.DriveFormat == "NTFS" ? " /r /scan" : "");
            Process proc = new Process()
            {
                StartInfo =
                {
                    FileName = "cmd",
                    CreateNoWindow = true,
                    Arguments = args,
                    UseShellExecute = false
                },
                EnableRaisingEvents = true
            };
            // Start returns at once. Because EnableRaisingEvents is set, this handler runs when
            // chkdsk ends: it releases the process object and logs completion.
            proc.Exited += (sender, args) => { proc.Close(); Utility_Events.SavePathLogs("Verificação de disco concluida!", "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Nothing, "CheckDisk"); };
            proc.Start();
        }

        public bool CheckHDFreeSpace(TreatmentsDatabase treatDB)
        {

            Microsoft.SqlServer.Management.Smo.Server server = treatDB.GetServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password);

            // The database names are separated by semicolons. SMO reports Database.Size in
            // megabytes. The appended 0.0 keeps Max from throwing when the list is empty, so an
            // empty list gives 0.
            double maxSizeDatabase = SettingFileStatic.Config_Bkp_FileDatabase.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => server.Databases[a].Size).Concat(new[] { 0.0 }).Max();
            DriveInfo drInfo = new DriveInfo(SettingFileStatic.Config_Bkp_LetterUnit);

            // Free bytes are divided down to whole megabytes and must exceed 1.75 times the
            // largest database. With a 4000 MB database, more than 7000 MB must be free. A drive
            // that is not ready returns true.
            return !drInfo.IsReady || (drInfo.AvailableFreeSpace / 1024 / 1024) > (maxSizeDatabase + (maxSizeDatabase * 0.75));
            
        }

        public void CleanupDisk()
        {
            Utility_Events.SavePathLogs("Aguarde, executando limpeza de disco!", "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Nothing, "CleanupDisk");
            // Any running cleanmgr instance is stopped first, so the new instance starts without
            // an earlier one still running.
            Process[] processCollection = Process.GetProcessesByName("cleanmgr");
            foreach (Process p in processCollection)
            {
                p.Kill();
            }

            Process proc = new Process()
            {
                StartInfo = { FileName = "cleanmgr.exe", Arguments = "/verylowdisk /autoclean" },
                EnableRaisingEvents = true
            };
            proc.Exited += (sender, args) => { proc.Close(); Utility_Events.SavePathLogs("Limpeza de disco concluida!", "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Nothing, "CleanupDisk"); };
            proc.Start();
        }

        /// <summary>
        /// Only files directly in the folder are deleted. Subfolders and their contents stay, and a
        /// missing folder is a no-op.
        /// </summary>
        public void DeleteAllFiles(string path)
        {
            if (Directory.Exists(path))
            {
                var di = new DirectoryInfo(path);
                foreach (var file in di.GetFiles("*.*"))
                {
                    File.Delete(file.FullName);
                }
            }
        }

        public void DeleteOldDiferencialBackups(string pathBackup, int quantidade, DateTime lastBackupMaster)
        {
            var dirDiferencial = new DirectoryInfo(Path.Combine(pathBackup, "arquivomorto", $"{lastBackupMaster:yyyy-MM-dd HHmm}", "Diferenciais"));

            if (dirDiferencial.Exists)
            {
                foreach (var item in dirDiferencial.GetFiles().OrderBy(a => a.LastWriteTime))
                {
                    // The folder is counted again on every pass, so deletion stops once quantidade
                    // files remain. With 7 files and quantidade 5, the two oldest by write time
                    // are removed. A quantidade of 0 or less removes all of them.
                    if (dirDiferencial.GetFiles().Length <= quantidade)
                        break;

                    File.Delete(item.FullName);
                }
            }
        }

        public void DeleteOldMasterBackups(string pathBackup, int quantidade)
        {
            var dir = new DirectoryInfo(Path.Combine(pathBackup, "arquivomorto"));

            if (dir.Exists)
            {
                // Works like the differential pruning, but on the dated master folders: the oldest
                // are deleted recursively until quantidade folders remain.
                foreach (var item in dir.GetDirectories().OrderBy(a => a.LastWriteTime))
                {
                    if (dir.GetDirectories().Length <= quantidade)
                        break;

                    Directory.Delete(item.FullName, true);
                }

            }
        }

        /// <summary>
        /// Clears compression on the folder first, then recurses depth-first into each subfolder.
        /// </summary>
        public void DisableNTFSCompressFolderAndSubFolders(string path)
        {
            DisableNTFSCompress(path);
            var di = new DirectoryInfo(path);

            foreach (var itemDI in di.GetDirectories())
            {
                DisableNTFSCompressFolderAndSubFolders(itemDI.FullName);
            }
        }

        public void EnableNTFSCompressFolderAndSubFolders(string path)
        {
            EnableNTFSCompress(path);
            var di = new DirectoryInfo(path);

            foreach (var itemDI in di.GetDirectories())
            {
                EnableNTFSCompressFolderAndSubFolders(itemDI.FullName);
            }
        }

        public List<string> GetDrivesLetters()
        {
            var mapedDrivesLetter = new List<string>();
            var driveInfos = DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Fixed && a.IsReady).ToList();

            foreach (var driveInfo in driveInfos)
            {
                // Keeps only the letter, so a drive named "C:\" becomes "C".
                mapedDrivesLetter.Add(driveInfo.Name.Substring(0, 1));
            }

            return mapedDrivesLetter;
        }

        public string GetFileHash<T>(string fileFullName) where T : HashAlgorithm
        {
            // The hash is created from the type's full name, such as
            // "System.Security.Cryptography.SHA256". The hash bytes are written as lowercase hex
            // with no dashes, so bytes AB-01 become "ab01".
            using (var hashAlgo = HashAlgorithm.Create(typeof(T).ToString()))
            using (FileStream fileStream = File.OpenRead(fileFullName))
                return (BitConverter.ToString(hashAlgo.ComputeHash(fileStream)).Replace("-", "")).ToLower();
        }

        public string GetFileSizeSuffix(long value, int decimalPlaces = 1)
        {
            string[] suffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            if (decimalPlaces < 0) { throw new ArgumentOutOfRangeException("decimalPlaces"); }
            if (value < 0) { return "-" + GetFileSizeSuffix(-value); }
            if (value == 0) { return string.Format("{0:n" + decimalPlaces + "} bytes", 0); }

            // mag is the whole number of 1024 steps in the value, and the division shifts by 10
            // bits per step. For 1,048,000 bytes, mag is 1, giving 1023.44. That rounds to 1000 or
            // more, so the value moves up to mag 2 and prints as "1.0 MB" rather than "1,023.4
            // KB". The n format uses the current culture's separators.
            var mag = (int)Math.Log(value, 1024);
            var adjustedSize = (decimal)value / (1L << (mag * 10));

            if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
            {
                mag += 1;
                adjustedSize /= 1024;
            }

            return string
                .Format("{0:n" + decimalPlaces + "} {1}",
                    adjustedSize,
                    suffixes[mag]);
        }

        public IEnumerable<string> GetLastAvailableDriveLetter()
        {
            // Builds "A:" through "Z:", removes every letter already in use (roots such as "C:\"
            // become "C:"), and sorts the rest in descending order, so First() gives the highest
            // free letter, for example "Z:". The drive list is read when the result is enumerated.
            return Enumerable.Range(65, 26)
            .Select(i => $"{(char)i}:")
            .Except(DriveInfo.GetDrives().Select(s => s.Name.Replace("\\", "")))
            .OrderByDescending(a => a);
        }

        public List<string> GetSpaceHDInfoForEmail()
        {
            var itensBody = new List<string>();
            var mapedDrives = DriveInfo.GetDrives().Where(a => a.DriveType == DriveType.Fixed && a.IsReady).ToList();

            foreach (var driveInfo in mapedDrives)
            {
                // Sizes are truncated to whole gigabytes. A drive under 1 GB gives 0 and is
                // skipped, which also keeps the percentage below from dividing by zero.
                var totalSize = GetFileSize(typeSizesEnum.Bytes, typeSizesEnum.GigaBytes, driveInfo.TotalSize);

                if (totalSize > 0)
                {
                    var freeSpace = GetFileSize(typeSizesEnum.Bytes, typeSizesEnum.GigaBytes, driveInfo.AvailableFreeSpace);
                    // The percentage is computed from the truncated GB values. With 500 GB total
                    // and 60 GB free it is 12, which is at or below 15 and so adds the low-space
                    // warning.
                    var percFree = Convert.ToDecimal(freeSpace) / Convert.ToDecimal(totalSize) * 100;

                    itensBody.Add("Drive: " + driveInfo.Name);
                    itensBody.Add("espaço total (GB): " + $"{totalSize:#,###}");
                    itensBody.Add("espaço livre (GB): " + $"{freeSpace:#,###}");

                    if (percFree <= 15)
                        itensBody.Add($"OBS: DISCO ESTÁ COM POUCO ESPAÇO DISPONÍVEL [ {percFree:#,###.##}% ]. LOGO NÃO HAVERÁ ESPAÇO LIVRE A SER UTILIZADO!!!");

                    // The "<br>" entry separates one drive's lines from the next.
                    itensBody.Add("<br>");
                }
            }

            return itensBody;
        }

        public void MoveToDeadFile(string pathBackup, DateTime lastBackupMaster, TreatmentsZip treatZip)
        {
            try
            {
                // With no master-backup date, the current time names the dated folder.
                if (lastBackupMaster == DateTime.MinValue)
                    lastBackupMaster = DateTime.Now;

                var dir = new DirectoryInfo(pathBackup);
                var dirFileDead = Path.Combine(pathBackup, "arquivomorto", $"{lastBackupMaster:yyyy-MM-dd HHmm}");
                var dirFileDeadDiferential = Path.Combine(dirFileDead, "Diferenciais");

                // FileInfo.Extension includes the leading dot, so the entries in Extensions must
                // include it as well for a file to match.
                var filesMoveDead = dir.GetFiles().Where(a => treatZip.Extensions.Contains(a.Extension)).ToList();
                foreach (var item in filesMoveDead)
                {
                    // Any file whose name contains "Diferencial" goes into the Diferenciais
                    // subfolder, where DeleteOldDiferencialBackups looks for it.
                    var foldDest = item.Name.Contains("Diferencial") ? dirFileDeadDiferential : dirFileDead;
                    var fileDest = Path.Combine(foldDest, item.Name);

                    // File.Move fails when the target already exists, so an earlier copy with the
                    // same name is deleted first. If the folder did not exist yet, no such copy
                    // can be there.
                    if (!Directory.Exists(foldDest))
                        Directory.CreateDirectory(foldDest);
                    else if (File.Exists(fileDest))
                        File.Delete(fileDest);

                    File.Move(item.FullName, fileDest);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and stops the loop. Files moved before the failure stay in
                // their new place.
                Utility_Events.SavePathLogs("MoveToDeadFile:" + ex, "", Commons.Enumerators.enum_ServiceOrApp.Service_Backup, Commons.Enumerators.enum_Notification.Error, "MoveToDeadFile");
            }
        }

        public void SaveBackupFileSize(string fileFullName, bool isMaster)
        {
            var file = new FileInfo(fileFullName);
            // Bytes are converted to megabytes rounded to two places, so 157,286,400 bytes is
            // saved as 150.00.
            var fileSize = Convert.ToDecimal(Math.Round(((file.Length / 1024f) / 1024f), 2));

            if (isMaster)
                SettingFileStatic.Config_Bkp_SizeLastMaster = fileSize;
            else
                SettingFileStatic.Config_Bkp_SizeLastDiff = fileSize;

            // Saving the settings file makes the updated size persist.
            SettingFile_Save(Commons.Enumerators.enum_ServiceOrApp.Service_Backup);
        }

        private long GetFileSize(typeSizesEnum fromType, typeSizesEnum toType, long value)
        {
            // Each recursive step divides by 1024 with integer division and moves one unit up,
            // until fromType reaches toType. Going from Bytes to GigaBytes, 1,610,612,736 becomes
            // 1,572,864, then 1,536, then 1. This relies on fromType being at or below toType, as
            // in its calls here.
            return fromType != toType ? GetFileSize(fromType + 1, toType, value / 1024) : value;
        }

        private void DisableNTFSCompress(string path)
        {
            if (Directory.Exists(path))
            {
                // Backslashes are doubled because the path is embedded in a WMI object path
                // string, where a backslash must be escaped.
                path = path.Replace("\\", "\\\\");

                if (new DriveInfo(Path.GetPathRoot(path)).DriveFormat == "NTFS")
                {
                    var di = new DirectoryInfo(path);

                    // Uncompress is invoked only if the folder currently has the Compressed
                    // attribute. Folders on drives that are not NTFS are left alone.
                    if ((di.Attributes & FileAttributes.Compressed) == FileAttributes.Compressed)
                    {
                        using (var fileEntry = new System.Management.ManagementObject("Win32_Directory.Name=\"" + path + "\""))
                        {
                            uint u32ReturnCode = (UInt32)fileEntry.InvokeMethod("Uncompress", null, null).Properties["ReturnValue"].Value;
                        }
                    }

                }
            }
        }

        private void EnableNTFSCompress(string path)
        {
            if (Directory.Exists(path))
            {
                path = path.Replace("\\", "\\\\");

                if (new DriveInfo(Path.GetPathRoot(path)).DriveFormat == "NTFS")
                {
                    var di = new DirectoryInfo(path);

                    // Compress is invoked only if the folder is not already compressed, so
                    // repeated calls do not issue the WMI method again.
                    if ((di.Attributes & FileAttributes.Compressed) != FileAttributes.Compressed)
                    {
                        using (var fileEntry = new System.Management.ManagementObject("Win32_Directory.Name=\"" + path + "\""))
                        {
                            uint u32ReturnCode = (UInt32)fileEntry.InvokeMethod("Compress", null, null).Properties["ReturnValue"].Value;
                        }
                    }

                }
            }
        }
    }
}
