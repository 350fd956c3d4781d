/*
 * Keeps the application's file records under its base directory: one indented JSON file per
 * transaction in per-day and per-integrator folders, one JSON log list per day for each
 * service-or-app value, and TEF text lines appended per day. Before each write the code spins on
 * CanReadFile until the target can be opened exclusively, so a file held elsewhere delays the
 * write instead of failing it. SavePathLogs reads the day's list through GetContentFile, adds the
 * new entry and rewrites the whole file. After each save, Utility_Folder.FoldersClear deletes
 * event-log folders older than a per-method day count.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO.Compression;

namespace FenteDex.Framework.InfraStandard.Commons
{
    public static class Utility_Events
    {
        #region >>> CONSTANTES E PATHS

        /// <summary>
        /// Win32 error codes compared with the low 16 bits of an IOException's HRESULT in
        /// IsFileLocked.
        /// </summary>
        const int ERROR_SHARING_VIOLATION = 32;
        const int ERROR_LOCK_VIOLATION = 33;

        /// <summary>
        /// Onde ficam as transações da Aplicação
        /// </summary>
        public static string PathTransactions
        {
            get
            {
                // Each read of these path properties creates the folder if absent, so callers can
                // write into the returned path directly.
                var sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOGs");
                Utility_Folder.CreatePath(sPath);
                return sPath;
            }
        }
        /// <summary>
        /// Onde ficam os logs do Serviço
        /// </summary>
        public static string PathLogs
        {
            get
            {
                var sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventsLogs");
                Utility_Folder.CreatePath(sPath);
                return sPath;
            }
        }
        /// <summary>
        /// Onde ficam os logs TEF
        /// </summary>
        static string PathTef
        {
            get
            {
                var sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEF");
                Utility_Folder.CreatePath(sPath);
                return sPath;
            }
        }

        #endregion

        #region >>> SERVICE / APLICAÇÃO

        /// <summary>
        /// Método para salvar as transações
        /// </summary>
        /// <param name="objects"></param>
        public static void SaveFileTransaction(Proxy.Proxy_Transacoes objects)
        {
            if (string.IsNullOrEmpty(objects?.NameFile))
            {
                // A date left unset, or at DateTime.MinValue or MaxValue, is replaced by the
                // current time so the day folder gets a usable name.
                if (objects.DataHoraMov == null || objects.DataHoraMov == DateTime.MinValue || objects.DataHoraMov == DateTime.MaxValue)
                    objects.DataHoraMov = DateTime.Now;

                // Folder layout is <LOGs>/<ddMMyyyy digits of the movement date>/<INTEGRATOR
                // DESCRIPTION>.
                var sPath = Path.Combine(PathTransactions, string.Format("{0:ddMMyyyy}", objects.DataHoraMov));
                Utility_Folder.CreatePath(sPath);
                sPath = Path.Combine(sPath, objects.eIntegradora.GetEnumDescription().ToUpper());
                Utility_Folder.CreatePath(sPath);
                // Name is the operator description, then '_' and the upper-cased bank description
                // unless the bank is nenhum, then ' [Aut_<IDTransacao>] [Nsu_<NSU>].json'. It is
                // built only while NameFile is empty, so saving the same object again overwrites
                // the same file.
                objects.NameFile = Path.Combine(sPath, objects.eOperadora.GetEnumDescription() + (objects.eBanco == enum_DW_Bancos.nenhum ? string.Empty : "_" + objects.eBanco.GetEnumDescription().ToUpper()) + " [Aut_" + objects.IDTransacao + "] [Nsu_" + objects.NSU + "].json");
            }

            // Busy-waits until no other handle holds the file; a missing file counts as ready.
            while (!CanReadFile(objects.NameFile)) { }

            // StreamWriter without the append flag truncates, so the file holds only the latest
            // serialized state of the transaction.
            using (StreamWriter sw = new StreamWriter(objects.NameFile))
                sw.WriteLine(JsonConvert.SerializeObject(objects, Formatting.Indented));

            Utility_Folder.FoldersClear(PathLogs, 60);
        }

        /// <summary>
        /// Método de salvar os logs do serviço
        /// </summary>
        /// <param name="Mensagem"></param>
        /// <param name="eServicoOuApp"></param>
        /// <param name="eNotification"></param>
        /// <param name="methodName"></param>
        public static void SavePathLogs(string Mensagem, string ThreadExecute = "", enum_ServiceOrApp eServicoOuApp = enum_ServiceOrApp.Service, enum_Notification eNotification = enum_Notification.Info, [System.Runtime.CompilerServices.CallerMemberName] string methodName = "")
        {
            var dateNow = DateTime.Now;
            // dtEvento keeps only the date at midnight while hrEvento keeps the full time; the
            // caller's member name, filled in by CallerMemberName, heads the event text.
            var logEntry = new Proxy_Log() { Id = Guid.NewGuid(), sEvento = $"{methodName}()\n\n" + Mensagem, eServiceOrApp = eServicoOuApp, dtEvento = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day), hrEvento = dateNow, sThread = ThreadExecute, eNotification = eNotification };
            var sPath = Path.Combine(PathLogs, $"{dateNow.ToString("ddMMyyyy")}");
            Utility_Folder.CreatePath(sPath);
            // Entries for one day and one service-or-app value share a single file,
            // <EventsLogs>/<ddMMyyyy>/<DESCRIPTION>.json.
            var namePath = Path.Combine(sPath, logEntry.eServiceOrApp.GetEnumDescription().ToUpper() + ".json");
            Proxy_ListaLog dayLog = GetContentFile(namePath, logEntry);

            // GetContentFile returns null on any failure, such as malformed JSON in the file, and
            // the entry is then dropped without writing.
            if (dayLog != null)
                SetWriteContent_Json(namePath, dayLog);

            Utility_Folder.FoldersClear(PathLogs, 2);
        }

        /// <summary>
        /// Método de salvar os logs Tef
        /// </summary>
        /// <param name="Mensagem"></param>
        public static void SaveLogsTef(string Mensagem)
        {
            var sNamePath = Path.Combine(PathTef, $"{DateTime.Now.ToString("ddMMyyyy")}.txt");

            if (!string.IsNullOrEmpty(Mensagem))
                SetWriteContent_Txt(sNamePath, Mensagem);

            Utility_Folder.FoldersClear(PathLogs, 5);
        }

        /// <summary>
        /// Starts from an empty list, takes the file's list instead when the file exists and
        /// deserializes to non-null, then appends objects if given. Any exception yields null
        /// rather than a list.
        /// </summary>
        public static Proxy_ListaLog GetContentFile(string filePath, Proxy_Log objects = null)
        {
            try
            {
                Proxy_ListaLog logList = new Proxy_ListaLog { lista = new List<Proxy_Log>() };

                if (File.Exists(filePath))
                {
                    while (!CanReadFile(filePath)) { }

                    Proxy_ListaLog storedList = JsonConvert.DeserializeObject<Proxy_ListaLog>(File.ReadAllText(filePath));
                    if (storedList != null)
                        logList = storedList;
                }

                if (objects != null)
                    logList.lista.Add(objects);

                return logList;
            }
            catch { return null; }
        }

        /// <summary>
        /// Lists subfolders of sPath, or of PathLogs when sPath is empty, with Ids counting from 1.
        /// With IsRecursive each folder's descendants follow it, but every recursive call restarts
        /// its own count at 1, so Ids repeat across levels.
        /// </summary>
        public static List<Proxy_FilesLog> GetPathsLogs(bool IsRecursive = false, string sPath = "")
        {
            List<Proxy_FilesLog> listaPastas = new List<Proxy_FilesLog>();//Busca as pastas
            int code = 1;

            foreach (var folderPath in Directory.GetDirectories(string.IsNullOrEmpty(sPath) ? PathLogs : sPath))
            {
                listaPastas.Add(new Proxy_FilesLog { Id = code++, Dir = new DirectoryInfo(folderPath) });

                if (IsRecursive && Directory.GetDirectories(folderPath).Count() > 0)
                    listaPastas.AddRange(GetPathsLogs(IsRecursive, folderPath));//Caso tenha recursividade
            }

            return listaPastas;
        }

        /// <summary>
        /// Returns one ddMMyyyy name per calendar day from dtInicial to dtFim inclusive, ignoring
        /// times. Example: start on day 1 and end on day 3; dtFim becomes day 4 and the loop yields
        /// names for days 1, 2 and 3. A start after the end gives an empty array.
        /// </summary>
        public static string[] GetDatesFolders(DateTime dtInicial, DateTime dtFim)
        {
            List<string> stFolders = new List<string>();
            dtFim = dtFim.AddDays(1);

            while (dtInicial.Date < dtFim.Date)
            {
                stFolders.Add(string.Format("{0:ddMMyyyy}", dtInicial));
                dtInicial = dtInicial.AddDays(1);
            }

            return stFolders.ToArray();
        }

        /// <summary>
        /// Replaces the whole file with the indented list once exclusive access is available;
        /// exceptions are swallowed, so a failed write loses the update silently.
        /// </summary>
        static void SetWriteContent_Json(string filePath, Proxy_ListaLog listaObj)
        {
            try
            {
                while (!CanReadFile(filePath)) { }

                using (StreamWriter sw = new StreamWriter(filePath))
                    sw.WriteLine(JsonConvert.SerializeObject(listaObj, Formatting.Indented));
            }
            catch { }
        }

        static void SetWriteContent_Txt(string filePath, string content)
        {
            try
            {
                while (!CanReadFile(filePath)) { }

                using (StreamWriter sw = new StreamWriter(filePath, true))
                    sw.WriteLine(content);
            }
            catch { }

        }

        private static bool IsFileLocked(Exception exception)
        {
            // The mask (1 << 16) - 1 is 0xFFFF and keeps the Win32 code; e.g. HRESULT 0x80070020
            // masks to 0x20, which is 32, a sharing violation.
            int errorCode = Marshal.GetHRForException(exception) & ((1 << 16) - 1);
            return errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION;
        }

        /// <summary>
        /// Probes exclusive access by opening the file ReadWrite with FileShare.None and closing it
        /// at once. Only an IOException coded as a sharing or lock violation returns false; a
        /// missing file or any other IOException returns true, and non-IO exceptions such as access
        /// denial reach the caller.
        /// </summary>
        internal static bool CanReadFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    //Just opening the file
                    using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        if (fs != null)
                            fs.Close();
                    }
                }
            }
            catch (IOException exception)
            {
                if (IsFileLocked(exception))
                    return false;
            }

            return true;
        }

        #endregion
    }
}
