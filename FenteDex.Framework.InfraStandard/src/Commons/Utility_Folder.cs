/*
 * Folder helpers for the logging code. CreatePath makes the directory for a folder or file path,
 * and GetPathsLogs lists subfolders with numbered ids. FoldersClear uses that listing to delete
 * top-level subfolders created more than a given number of days ago.
 */
using System;
using System.IO;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.Framework.InfraStandard.Commons
{
    public static class Utility_Folder
    {
        /// <summary>
        /// Faz a Criação do Caminho
        /// </summary>
        /// <param name="sPath">Caminho do Folder</param>
        public static bool CreatePath(string sPath)
        {
            // A path whose last four characters start with '.' is taken as a file with a
            // three-letter extension and reduced to its directory, e.g. C:\Logs\a.txt gives
            // C:\Logs; otherwise a trailing separator is added. Paths of four characters or fewer
            // are used as given.
            if (sPath.Length > 4)
            {
                var extension = sPath.Right(4);

                if (extension.StartsWith("."))
                    sPath = Path.GetDirectoryName(sPath);
                else if (!extension.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    sPath += Path.DirectorySeparatorChar;
            }

            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);

            return true;
        }

        public static List<Proxy_FilesLog> GetPathsLogs(string sPath, bool IsRecursive = false)
        {
            List<Proxy_FilesLog> listaPastas = new List<Proxy_FilesLog>();//Busca as pastas
            int code = 1;

            foreach (var folderPath in Directory.GetDirectories(sPath))
            {
                listaPastas.Add(new Proxy_FilesLog { Id = code++, Dir = new DirectoryInfo(folderPath) });

                if (IsRecursive && Directory.GetDirectories(folderPath).Count() > 0)
                    listaPastas.AddRange(GetPathsLogs(folderPath, IsRecursive));//Caso tenha recursividade
            }

            return listaPastas;
        }

        /// <summary>
        /// Método para Limpar as pastas criadas há mais dias que o informado
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="days"></param>
        public static void FoldersClear(string sPath, int days = 1)
        {
            try
            {
                // Only direct subfolders of sPath are checked, and their age must exceed days as
                // measured by the DateDiff extension. The list is built before deleting; any
                // exception ends the remaining deletions and is swallowed.
                foreach (var oldFolder in GetPathsLogs(sPath).Where(folder => folder.Dir.CreationTime.DateDiff(DateTime.Now, DateIntervalEnum.Days) > days).OrderByDescending(folder => folder.Dir.CreationTime).ToList())
                    oldFolder.Dir.Delete(true);
            }
            catch (Exception) { }
        }
    }
}
