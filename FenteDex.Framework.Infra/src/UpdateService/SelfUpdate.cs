/*
 * Keeps an installed application current from an update database. The constructor pulls the
 * server, user and password out of a connection string. StartTask then runs DoWork on a timer;
 * DoWork checks that the TSUS_db database exists and calls GetRelease. GetRelease asks TSUS_db for
 * this product's newest release that has an attachment, and when Common.IsVersionApplicable
 * accepts it, ExecuteRelease writes the installer to disk and starts it. IsCheckApplicableVersion
 * only reports whether a release applies, while AplicarVersion installs on demand.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.Infra.UpdateService
{
    public class SelfUpdate
    {
        /// <summary>
        /// The placeholders are server, user, password, database and application name. GetRelease
        /// and CanDoWork fill them with different databases.
        /// </summary>
        private const string SzCnn = "data source={0};user id={1};password={2};initial catalog={3};persist security info=True;MultipleActiveResultSets=True;App={4}";

        private const string LOG_SOURCE = "Self Update";

        /// <summary>
        /// DoWork holds this lock for one tick, so overlapping timer callbacks skip instead of
        /// running in parallel.
        /// </summary>
        private readonly object Locker = new object();

        private enum_ServiceOrApp ServiceOrApp;

        /// <summary>
        /// This field is static, so every instance shares it, and the last constructor that finds a
        /// Password entry sets it.
        /// </summary>
        private static string _pwd;

        /// <summary>
        /// This is a static flag: after the first GetRelease call that reaches its end, later calls
        /// in the process write no summary log.
        /// </summary>
        private static bool _isShowMessageUnique;

        private ApplicationData _servicedata;

        private Timer _threadingTimer;


        public SelfUpdate(enum_ServiceOrApp eServiceOrApp, string tsconnectionstring, int currentbuild)
        {
            ServiceOrApp = eServiceOrApp;
            CurrentBuild = currentbuild;

            // Each segment is split only at its first '=', so a value containing '=' stays whole.
            // Keys compare case-sensitively, and other segments such as "Initial Catalog" are
            // ignored.
            foreach (string[] strings in from cnn in tsconnectionstring.Split(';')
                                         select cnn.Split(new[] { char.Parse("=") }, 2)
                                         into cnnFieds
                                         select cnnFieds)
            {
                switch (strings.FirstOrDefault())
                {
                    case "Password":
                        Pwd = strings.LastOrDefault();
                        break;
                    case "User ID":
                        UserId = strings.LastOrDefault();
                        break;
                    case "Data Source":
                        ServerName = strings.LastOrDefault();
                        break;
                }
            }
        }


        private string ServerName { get; set; }

        private string UserId { get; set; }

        private int CurrentBuild { get; set; }

        private string Pwd
        {
            get
            {
                // The stored password goes through TsCripto.Desencriptar. If that throws, as it
                // does for null, the stored value is returned as is.
                try { return TsCripto.Desencriptar(_pwd); }
                catch { return _pwd; }
            }
            set { _pwd = value; }
        }

        private string NameApp
        {
            // Empty for enum_ServiceOrApp.FenteDex, otherwise the enum member's description; the
            // value is passed on to AppInfo.GetAppData.
            get { return ServiceOrApp != enum_ServiceOrApp.FenteDex ? ServiceOrApp.GetEnumDescription() : string.Empty; }
        }

        public ApplicationData AppData
        {
            get
            {
                // Computed on first use from the entry assembly's location and then cached in
                // _servicedata.
                return _servicedata ?? (_servicedata = AppInfo.GetAppData(Assembly.GetEntryAssembly().Location,
                                                                          false,
                                                                          NameApp));
            }
        }

        public void StartTask()
        {
            // The first tick comes after one minute, then one every five minutes, on a thread-pool
            // thread.
            _threadingTimer = new Timer(DoWork, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(5));
            Utility_Events.SavePathLogs("FenteDex [Self Update] foi inicializado!",
                                        LOG_SOURCE,
                                        ServiceOrApp,
                                        enum_Notification.INFO,
                                        "StartTask");
        }

        public void StopTask()
        {
            // Requires StartTask to have run first; otherwise _threadingTimer is null here.
            _threadingTimer.Dispose();
            _threadingTimer = null;
        }

        public bool IsCheckApplicableVersion()
        {
            try
            {
                // Only checks: passing false skips ExecuteRelease, and any failure is logged and
                // reported as false.
                return GetRelease(false);
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), LOG_SOURCE, ServiceOrApp, enum_Notification.ERROR, "IsCheckApplicableVersion");
            }
            return false;
        }

        public void AplicarVersion()
        {
            try
            {
                GetRelease();
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), LOG_SOURCE, ServiceOrApp, enum_Notification.ERROR, "AplicarVersion");
            }
        }

        private void DoWork(object stateObj)
        {
            // TryEnter does not wait, so a tick that finds the previous one still running returns
            // at once.
            if (!Monitor.TryEnter(Locker))
                return;

            // The lock is released on this early path too, because the finally block below covers
            // only the try.
            if (!CanDoWork())
            {
                Monitor.Exit(Locker);
                return;
            }

            try
            {
                GetRelease();
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), LOG_SOURCE, ServiceOrApp, enum_Notification.ERROR, "DoWork");
            }
            finally
            {
                Monitor.Exit(Locker);
            }
        }


        private bool GetRelease(bool isExecuteInstall = true)
        {
            bool releaseData = false;

            // Connects to TSUS_db under the application name TSUS, using the password decrypted
            // through Pwd.
            string cnnTsus = string.Format(SzCnn, ServerName, UserId, Pwd, "TSUS_db", "TSUS");
            // TOP(1) with ORDER BY delivery date DESC picks the newest release for the product
            // that has a non-null attachment. The column order matters because ExecuteRelease
            // reads the attachment by ordinal 4.
            string szCmd = "SELECT TOP(1)S001_Version, S001_Build, S002_Id,  S002_Name,  S002_Attachment, S002_CommandLine " +
                           "FROM [upd].[S002_Releases_Attachments] b " +
                           "INNER JOIN [upd].[S001_Releases] a ON a.S001_Id = b.S001_Id " +
                           "WHERE (a.S001_ProductId = @productId) AND (b.S002_Attachment IS NOT NULL) ORDER BY a.S001_DeliveryDate DESC ";

            StringBuilder logs = new StringBuilder();
            logs.AppendLine("-> Conectando na base de dados (Buscando Atualizações)...");
            using (SqlConnection dbCnn = new SqlConnection(cnnTsus))
            {
                dbCnn.Open();
                using (SqlCommand dbCommand = new SqlCommand(szCmd, dbCnn))
                {
                    dbCommand.Parameters.AddWithValue("@productId", $"{AppData.Id}");
                    logs.AppendLine($"    -> Buscando atualização = App:{AppData.Name} Versão Atual:{AppData.Version} - B:{CurrentBuild}");
                    SqlDataReader dbRdr = dbCommand.ExecuteReader();
                    if (dbRdr.Read())
                    {
                        string sVersionDb = dbRdr["S001_Version"].ToString();
                        int iBuildDb = int.Parse(dbRdr["S001_Build"].ToString());

                        logs.AppendLine($"    -> Atualização encontrada = Versão Nova:{sVersionDb} - B:{iBuildDb}");
                        logs.AppendLine("    -> Verificando se à atualização é aplicável...");


                        // releaseData reflects applicability alone, so IsCheckApplicableVersion
                        // gets true without installing anything.
                        if (Common.IsVersionApplicable(AppData.Version, sVersionDb, iBuildDb, CurrentBuild))
                        {
                            releaseData = true;
                            if (isExecuteInstall)
                            {
                                logs.Append(ExecuteRelease(dbRdr));
                            }
                        }
                        else
                        {
                            logs.AppendLine("    -> Atualização não aplicável!");
                        }
                    }
                    else
                    {
                        logs.AppendLine("    -> Nenhuma nova atualização encontrada!");
                    }
                }

                // The summary is written only for installing calls and only before the static flag
                // is set. The flag is set even when nothing is written.
                if (!_isShowMessageUnique && !string.IsNullOrEmpty(logs.ToString()) && isExecuteInstall)
                    Utility_Events.SavePathLogs(
                        logs.ToString(),
                        LOG_SOURCE,
                        ServiceOrApp,
                        enum_Notification.INFO,
                        "GetRelease");
                _isShowMessageUnique = true;
            }

            return releaseData;
        }

        private string ExecuteRelease(SqlDataReader dbRdr)
        {
            StringBuilder logs = new StringBuilder();
            logs.AppendLine("    -> Atualização aplicável, iniciando à aquisição!");

            string fileName = dbRdr["S002_Name"].ToString();
            string args = dbRdr["S002_CommandLine"].ToString();

            // Installers go to a folder named Instaladores in the parent of the base directory;
            // for example, C:\App\bin\ gives C:\App\Instaladores.
            string targetDirectory = string.Format("{0}", Path.Combine(Path.Combine(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")), "Instaladores"))); ;
            DirectoryInfo di = new DirectoryInfo(targetDirectory);
            string szArquivo = Path.GetFullPath(Path.Combine(di.FullName, fileName));
            logs.AppendLine($"    -> Arquivo: {szArquivo}");

            string basePath = di.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The file name comes from the database, so the normalized path must lie inside the
            // folder. The trailing separator stops a sibling such as Instaladores2 from passing,
            // and "..\x.exe", which resolves to C:\App\x.exe, is refused.
            if (!szArquivo.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                logs.AppendLine("    -> Nome de arquivo do instalador inválido!");
                return logs.ToString();
            }

            if (!di.Exists)
                di.Create();


            // "Ler arquivo da Instalação do banco."
            byte[] buffer = dbRdr.GetSqlBytes(4).Buffer;
            // Ordinal 4 is S002_Attachment in the query's select list. An existing file of the
            // same name is overwritten, and a write failure here propagates to GetRelease's
            // caller.
            File.WriteAllBytes(szArquivo, buffer);
            Thread.Sleep(TimeSpan.FromSeconds(1));

            #region [ Executar Instalação ]
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = szArquivo;
                process.StartInfo.Arguments = args;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;

                logs.AppendLine("    -> Executando instalador!");

                // The process is not awaited, so this returns right after the start; only a
                // failure to start is caught and added to the log text.
                process.Start();
                return logs.ToString();
            }
            catch (Exception exArq)
            {
                logs.AppendLine($"    -> Instalador não executado: {exArq.Message}");
            }
            #endregion

            return logs.ToString();
        }


        private bool CanDoWork()
        {
            try
            {
                // Uses the master database so that the check still runs when TSUS_db is absent.
                string cnnTsus = string.Format(SzCnn, ServerName, UserId, Pwd, "master", "TSUS");

                using (SqlConnection dbCnn = new SqlConnection(cnnTsus))
                {
                    dbCnn.Open();
                    using (SqlCommand dbCommand =
                        new SqlCommand("SELECT dbid FROM SYS.sysdatabases WHERE name = 'TSUS_db'", dbCnn))
                    {
                        SqlDataReader dbRdr = dbCommand.ExecuteReader();
                        // A row means TSUS_db exists. No row, or any exception (which is logged),
                        // returns false.
                        if (dbRdr.Read())
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(
                    ex.FullMessage(),
                    LOG_SOURCE,
                    ServiceOrApp,
                    enum_Notification.ERROR,
                    "CanDoWork");
            }

            return false;
        }
    }
}
