/*
 * Handles SQL Server maintenance for the backup service through SMO and ADO.NET: integrity checks
 * with optional repair, a temporary cap on the server's memory, and index reorganization and
 * shrinking of the configured databases. It also lists databases, tests a connection and detects a
 * local install. Server objects come from GetServer, using either the passed credentials or the
 * server name, user and password in BaseController.SettingFileStatic. The database list is a
 * semicolon-separated string in that same settings object. Most methods log failures through
 * Utility_Events.SavePathLogs and return normally, while the CheckDataBase overload taking a
 * BackupBase rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Services.Backup.Communication.Properties;

namespace FenteDex.Services.Backup.Communication {
    public class TreatmentsDatabase {
        public TreatmentsDatabase() { 
        }
        
        #region CheckDataBase
        /// <summary>
        /// Runs the backup-time check without repair. It sets the backup step, runs the SMO checks,
        /// saves a success message in the settings file and logs the check output. Any failure,
        /// including one while saving, is rethrown as InconsistentDataBaseException with the
        /// original as the inner exception.
        /// </summary>
        public void CheckDataBase(Database database, BackupBase backup) {
            try {
                Utility_Events.SavePathLogs("Aguarde, verificando a integridade do banco de dados!", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "CheckDataBase");
                backup.PositionBackup = BackupBase.backupStepEnum.VerificandoIntegridadoBD;
                var messages = this.CheckDataBase_Execute(database);
                BaseController.SettingFileStatic.Config_Bkp_DatabaseCheckMessage = "Banco de dados verificado com sucesso.";
                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
                Utility_Events.SavePathLogs(messages.ToString(), "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "CheckDataBase");
            }
            catch (Exception e) {
                throw new InconsistentDataBaseException("Banco de dados inconsistente.", e);
            }
        }

        /// <summary>
        /// Runs an on-demand check with optional repair. For any repair type other than None, the
        /// database is switched to single-user mode first, and other sessions are killed when more
        /// than one connection is open, since SQL Server repair needs exclusive access. The finally
        /// block restores multi-user mode even when the check fails. Errors are appended to the
        /// returned text and are not thrown.
        /// </summary>
        public string CheckDataBase(string banco, RepairType repairType) {
            var sb = new StringBuilder();

            Database db = null;
            try {
                Server server = this.GetServer(BaseController.SettingFileStatic.Cred_ServerName, BaseController.SettingFileStatic.Cred_User, BaseController.SettingFileStatic.Cred_Password);
                db = server.Databases[banco];

                if (repairType != RepairType.None) {
                    if (db.ActiveConnections > 1) {
                        server.KillAllProcesses(banco);
                    }
                    db.UserAccess = DatabaseUserAccess.Single;
                    db.Alter();
                }

                // This replaces the empty builder. If an exception occurs before or during this
                // call, the returned text holds only the error message.
                sb = this.CheckDataBase_Execute(db, repairType);
                server.ConnectionContext.Disconnect();
            }
            catch (Exception ex){
                sb.AppendLine(ex.FullMessage());
            }
            finally {
                // db is still null when GetServer throws, so no mode change is attempted in that
                // case.
                if (repairType != RepairType.None && db != null) {
                    db.UserAccess = DatabaseUserAccess.Multiple;
                    db.Alter();
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs the allocation, table and catalog checks, then a checkpoint, and prefixes each
        /// result line with the check kind and database name. For example, a table line for
        /// database Sales becomes "Check Table Sales: &lt;message&gt;". The catalog check takes no
        /// repair type, so it only reports. All checks finish before any line is written, so a
        /// failure in any of them throws with no output.
        /// </summary>
        private StringBuilder CheckDataBase_Execute(Database database, RepairType repairType = RepairType.None) {
            var sb = new StringBuilder();

            var strAlocecations = database.CheckAllocations(repairType);
            var strTables = database.CheckTables(repairType);
            var strCatalog = database.CheckCatalog();
            database.Checkpoint();

            foreach (var itemAlocation in strAlocecations) {
                sb.AppendLine($"Check Alloc {database.Name}: {itemAlocation}");
            }

            foreach (var itemTable in strTables) {
                sb.AppendLine($"Check Table {database.Name}: {itemTable}");
            }

            foreach (var itemCatalog in strCatalog) {
                sb.AppendLine($"Check Catalog {database.Name}: {itemCatalog}");
            }
            return sb;
        }
        #endregion

        /// <summary>
        /// When Config_Bkp_FreeMemory is set, caps SQL Server at 1024 MB with a minimum of 0 and
        /// waits for usage to drop. Whatever the flag says, once the server is online the finally
        /// block applies Config_Bkp_MaxServerMemory, so that setting takes effect on every call. An
        /// offline server returns before anything changes.
        /// </summary>
        public void FreeSqlMemory() {
            if (BaseController.SettingFileStatic == null)
                throw new ArgumentException("FileSettings");

            Server server = this.GetServer(BaseController.SettingFileStatic.Cred_ServerName, BaseController.SettingFileStatic.Cred_User, BaseController.SettingFileStatic.Cred_Password);

            if (server.Status != ServerStatus.Online) return;

            try {
                if (BaseController.SettingFileStatic.Config_Bkp_FreeMemory) {
                    var count = 0;
                    server.Configuration.MinServerMemory.ConfigValue = 0;
                    server.Configuration.MaxServerMemory.ConfigValue = 1024;
                    server.Alter();
                    // Integer division turns KB into MB: for example, 2,000,000 KB gives 1953 MB,
                    // so the loop keeps waiting. It polls once a second and breaks when count
                    // reaches 21, so the wait is bounded at about 21 seconds even if usage never
                    // falls below 1600 MB.
                    while (server.PhysicalMemoryUsageInKB / 1024 > 1600) {
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        server.Refresh();

                        if (++count <= 20)
                            continue;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("FreeSqlMemory: Falha ao realizar limpeza de memoria!\n\n" + e.Message, "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "FreeSqlMemory");
            }
            finally {
                if (BaseController.SettingFileStatic.Config_Bkp_FreeMemory) {
                    Utility_Events.SavePathLogs("Limpeza de memória concluída!", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "FreeSqlMemory");
                }

                server.Configuration.MaxServerMemory.ConfigValue = BaseController.SettingFileStatic.Config_Bkp_MaxServerMemory;
                server.Alter();
                server.Refresh();
                Utility_Events.SavePathLogs($"Memória máxima permitida ao servidor SQL SERVER setada para: {BaseController.SettingFileStatic.Config_Bkp_MaxServerMemory}", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "FreeSqlMemory");
            }
        }

        /// <summary>
        /// Strips square brackets from each database name. On failure the error is logged and the
        /// names collected so far are returned, possibly none.
        /// </summary>
        public IList<string> GetDatabaseList(string server, string user, string pass) {
            IList<string> list = new List<string>();

            try {
                var srv = this.GetServer(server, user, pass);
                foreach (var smoObject in srv.Databases) {
                    var database = (Database)smoObject;
                    list.Add(database.Name.Replace("[", "").Replace("]", ""));
                }
            }
            catch (Exception e) {
                Utility_Events.SavePathLogs($"GetDatabaseList: {e.Message}\n\n" +
                                            $"StackTrace: {e.StackTrace}", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "GetDatabaseList");
            }
            return list;
        }

        /// <summary>
        /// Null arguments throw ArgumentException carrying the parameter name, but empty strings
        /// pass through. Both timeouts are set to the largest int so that long checks, shrinks and
        /// alterations are not cut off.
        /// </summary>
        public Server GetServer(string server, string user, string pass) {
            if (server == null)
                throw new ArgumentException($"{nameof(server)}");
            if (user == null)
                throw new ArgumentException($"{nameof(user)}");
            if (pass == null)
                throw new ArgumentException($"{nameof(pass)}");

            var conn = new ServerConnection(server, user, pass);
            Server srv = new Server(conn);
            srv.ConnectionContext.ConnectTimeout = Int32.MaxValue;
            srv.ConnectionContext.StatementTimeout = Int32.MaxValue;
            return srv;
        }

        /// <summary>
        /// Any number outside 9 to 15 gives the generic "SQL Server".
        /// </summary>
        public string GetVersion(int majorVersion) {
            switch (majorVersion)
            {
                case 9:
                    return "SQL Server 2005";
                case 10:
                    return "SQL Server 2008 (R2)";
                case 11:
                    return "SQL Server 2012";
                case 12:
                    return "SQL Server 2014";
                case 13:
                    return "SQL Server 2016";
                case 14:
                    return "SQL Server 2017";
                case 15:
                    return "SQL Server 2019";
                default:
                    return "SQL Server";
            }
        }

        /// <summary>
        /// Returns true only when the server reports Online. Any exception is logged and gives
        /// false.
        /// </summary>
        public bool IsCanConnectWithSqlServer(string server, string user, string pass) {
            var can = false;

            try {
                var srv = this.GetServer(server, user, pass);
                can = (srv.Status == ServerStatus.Online);
            }
            catch (Exception e) {
                Utility_Events.SavePathLogs(e.FullMessage(), "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "IsCanConnectWithSqlServer");
            }
            return can;
        }

        public bool IsHasSQLServerInstalled() {
            var achou = false;
            // The registry view follows the operating system's bitness, so a 32-bit process on
            // 64-bit Windows still reads the 64-bit hive. Only whether the key exists is tested.
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32)) {
                using (RegistryKey key = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL")) {
                    achou = key != null;
                }
            }
            return achou;
        }

        /// <summary>
        /// Runs the ScriptRearrangingIndex resource on each configured database, with the database
        /// name formatted into the script. Empty entries, such as the one after a trailing
        /// semicolon, are skipped. The last and next run times (next is now plus 7 days) are saved
        /// only after every database succeeds. A failure stops the loop, clears
        /// Config_Bkp_DoRearrangingIndex and is logged, with each error of a SqlException logged
        /// separately.
        /// </summary>
        public void RearrangingIndex() {
            try {
                var databases = BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(';');
                foreach (var db in databases) {
                    if (string.IsNullOrEmpty(db)) continue;
                    var connStr = new SqlConnectionStringBuilder {
                        DataSource = BaseController.SettingFileStatic.Cred_ServerName,
                        InitialCatalog = db,
                        PersistSecurityInfo = true,
                        UserID = BaseController.SettingFileStatic.Cred_User,
                        Password = BaseController.SettingFileStatic.Cred_Password,
                        MultipleActiveResultSets = true,
                        ApplicationName = "TSBM"
                    }.ConnectionString;
                    var script = Resources.ScriptRearrangingIndex; 
                    var sqlConn = new SqlConnection(connStr);
                    var cmd = new SqlCommand(string.Format(script, db), sqlConn);
                    sqlConn.Open();
                    cmd.ExecuteNonQuery();
                    sqlConn.Close();
                    Utility_Events.SavePathLogs("Finalizado reorganização de índices no banco de Dados " + db, "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "RearrangingIndex");
                }
                BaseController.SettingFileStatic.Config_Bkp_LastRearrangingIndex = DateTime.Now;
                BaseController.SettingFileStatic.Config_Bkp_NextRearrangingIndex = DateTime.Now.AddDays(7);
                BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
                
            }
            catch (SqlException sqlEx) {
                this.RearrangingIndex_Disable();
                for (var i = 0; i < sqlEx.Errors.Count; i++) {
                    Utility_Events.SavePathLogs($"RearrangingIndex: Index #{i}\n" +
                                                $"Message: {sqlEx.Errors[i].Message}\n" +
                                                $"LineNumber: {sqlEx.Errors[i].LineNumber}\n" +
                                                $"Source: {sqlEx.Errors[i].Source}\n" +
                                                $"Procedure: {sqlEx.Errors[i].Procedure}", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "RearrangingIndex");
                }
            }
            catch (Exception e) {
                this.RearrangingIndex_Disable();
                Utility_Events.SavePathLogs("RearrangingIndex: " + e.Message, "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "RearrangingIndex");
            }
        }

        private void RearrangingIndex_Disable() {
            BaseController.SettingFileStatic.Config_Bkp_DoRearrangingIndex = false;
            BaseController.SettingFile_Save(enum_ServiceOrApp.Service_Backup);
        } 

        public void ShrinkDB() {
            try {
                // RemoveEmptyEntries drops blank entries, so "A;;B;" yields A and B. The first
                // database that fails stops the loop, and the remaining databases are not shrunk.
                var databases = BaseController.SettingFileStatic.Config_Bkp_FileDatabase.Split(';', StringSplitOptions.RemoveEmptyEntries);
                foreach (var db in databases) {
                    this.ShrinkDB_Execute(BaseController.SettingFileStatic.Cred_ServerName, BaseController.SettingFileStatic.Cred_User, BaseController.SettingFileStatic.Cred_Password, db);
                }
            }
            catch (Exception e){
                Utility_Events.SavePathLogs($"ShrinkDB 1: {e.Message}\n\n" +
                                            $"StackTrace: {e.StackTrace}", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "ShrinkDB");
            }
        }

        /// <summary>
        /// Runs only when Config_Bkp_ActiveShrink is set. Failures are logged and not thrown, so
        /// the calling backup goes on.
        /// </summary>
        public void ShrinkDB(string dbName, BackupBase backup) {
            if (BaseController.SettingFileStatic.Config_Bkp_ActiveShrink){
                try
                {
                    backup.PositionBackup = BackupBase.backupStepEnum.RealizandoShrink;
                    this.ShrinkDB_Execute(BaseController.SettingFileStatic.Cred_ServerName, BaseController.SettingFileStatic.Cred_User, BaseController.SettingFileStatic.Cred_Password, dbName);
                } 
                catch (Exception e)
                {
                    Utility_Events.SavePathLogs($"ShrinkDB 2: {e.Message}\n\n" +
                                                $"StackTrace: {e.StackTrace}", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Exception, "ShrinkDB");
                }
            }
        }

        private void ShrinkDB_Execute(string server, string user, string pass, string dbName) {
            Utility_Events.SavePathLogs("Aguarde, executando Shrink no BD: " + dbName + "!", "", enum_ServiceOrApp.Service_Backup, enum_Notification.Information, "ShrinkDB_Execute");
            // A target of 0 asks the shrink to leave no free space in the files. A new server
            // object is built on every call.
            GetServer(server, user, pass).Databases[dbName].Shrink(0, ShrinkMethod.Default);
        }
    }
}
