/*
 * Runs SQL Server maintenance through SMO and ADO.NET: integrity checks with optional repair, a
 * temporary memory release, database listing, index reorganization and shrinking, plus version and
 * installation probes. The class has no fields; the SMO-based methods each get a fresh Server from
 * GetServer, built from a server name, login and password that usually come from a
 * FileConfiguration. Both CheckDataBase overloads share CheckDataBase_Execute, but one rethrows
 * failures while the other returns them as text. Most other outcomes are written to Events.EvtLog,
 * and RearrangingIndex records its result in the configuration through Save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using Database = Microsoft.SqlServer.Management.Smo.Database;
using Server = Microsoft.SqlServer.Management.Smo.Server;
using TEx = FenteDex.Framework.Infra.Extensions.Exceptions;

namespace FenteDex.BackupManager.ViewModel
{
    public class TreatmentsDatabase
    {
        public TreatmentsDatabase()
        {

        }

        /// <summary>
        /// Any failure, including the check itself, is rethrown as InconsistentDataBaseException
        /// and the success message is not saved.
        /// </summary>
        public void CheckDataBase(Database database, BackupBase backup)
        {
            try
            {
                Events.EvtLog.WriteEntry("Aguarde, verificando a integridade do banco de dados!", EventLogEntryType.Information);
                // The step is recorded before the check runs, so if the check throws,
                // PositionBackup is left at the integrity-check step.
                backup.PositionBackup = BackupBase.backupStepEnum.VerificandoIntegridadoBD;
                // Calls CheckDataBase_Execute with its default RepairType.None, so this path never
                // alters the database or its access mode.
                var errorBuilder = CheckDataBase_Execute(database);
                // Reached only when the check does not throw; the lines it reports are logged
                // below but not inspected, so they do not stop the success message from being
                // saved.
                backup.fileConfiguration.DatabaseCheckMessage = "Banco de dados verificado com sucesso.";
                backup.fileConfiguration.Save();
                Events.EvtLog.WriteEntry(errorBuilder.ToString());
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, so callers can still
                // reach the real cause.
                throw new InconsistentDataBaseException("Banco de dados inconsistente.", e);
            }
        }

        /// <summary>
        /// Connects on its own using the configuration's server and login, and checks the database
        /// named by banco. The result is the report text built by CheckDataBase_Execute, or the
        /// full message of any exception thrown along the way.
        /// </summary>
        public string CheckDataBase(FileConfiguration fileConfiguration, string banco, RepairType repairType)
        {
            var errorBuilder = new StringBuilder();
            // Declared outside the try so the finally block can tell whether the database lookup
            // was reached.
            Database database = null;
            try
            {
                var server = GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);
				database = server.Databases[banco];
                if (repairType != RepairType.None)
                {
					// Repairs need single-user mode, so other sessions are killed before
					// switching.
					if (database.ActiveConnections > 1)
					{
						// Ends the sessions on this database, including those opened by other
						// applications.
						server.KillAllProcesses(banco);
					}

					database.UserAccess = DatabaseUserAccess.Single;
                    // The access change is sent to the server only by Alter; setting the property
                    // alone changes nothing on the server.
                    database.Alter();
                }

                // Replaces the empty builder from the top; if anything before this line throws,
                // the message is appended to that empty builder instead.
                errorBuilder = CheckDataBase_Execute(database,repairType);

				// Runs only on the success path; the finally block afterwards still calls Alter
				// through the same database object.
				server.ConnectionContext.Disconnect();
            }
            catch (Exception e)
            {
                // Errors are returned as text instead of thrown, so callers must inspect the
                // result.
                errorBuilder.AppendLine(TEx.FullMessage(e));
            }
            finally
            {
                // Multi-user access is restored even after a failure, as long as the database was
                // resolved.
                if (repairType != RepairType.None && database != null)
                {
                    database.UserAccess = DatabaseUserAccess.Multiple;
                    database.Alter();
                }
            }

            return errorBuilder.ToString();
        }

        public void FreeSqlMemory(FileConfiguration fileConfiguration)
        {
            if (fileConfiguration == null) throw new ArgumentException(nameof(fileConfiguration));

            var server = GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);

            // When the server is not Online, nothing is changed and nothing is logged.
            if (server.Status == ServerStatus.Online)
            {
                // Captured before any change so the finally block can restore it; the other three
                // settings changed below are not restored.
                var originalMaxServerMemory = server.Configuration.MaxServerMemory.ConfigValue;
                try
                {
                    var i = 0;
                    // Memory caps are lowered temporarily so SQL Server releases memory; the
                    // finally block restores the maximum.
                    server.Configuration.IndexCreateMemory.ConfigValue = 0;
                    // MaxServerMemory is set in megabytes, so the temporary cap is 1024 MB, below
                    // the 1600 MB target of the wait loop.
                    server.Configuration.MinMemoryPerQuery.ConfigValue = 1024;
                    server.Configuration.MinServerMemory.ConfigValue = 0;
                    server.Configuration.MaxServerMemory.ConfigValue = 1024;
                    server.Alter();

                    // Waits at most about 21 seconds for usage to drop below 1600 MB, refreshing
                    // each second.
                    while (server.PhysicalMemoryUsageInKB / 1024 > 1600)
                    {
                        Thread.Sleep(1000);
                        // Refresh reloads the server properties; without it
                        // PhysicalMemoryUsageInKB would keep its earlier value and the loop could
                        // only end through the counter.
                        server.Refresh();
                        if (++i > 20) break;
                    }
                }
                catch (Exception e)
                {
                    // The error is only logged, so the caller cannot tell a failed release from a
                    // successful one.
                    Events.EvtLog.WriteEntry("FreeSqlMemory: Falha ao realizar limpeza de memoria!\n\n" + e.Message, EventLogEntryType.Error);
                }
                finally
                {
                    // Always restores the original maximum server memory, even after an
                    // error.
                    server.Configuration.MaxServerMemory.ConfigValue = originalMaxServerMemory;
                    server.Alter();
                    server.Refresh();
                    // Logged in the finally block, so the completion message also appears after a
                    // failure.
                    Events.EvtLog.WriteEntry("Limpeza de memória concluída!", EventLogEntryType.Information);
                }
            }
        }

        /// <summary>
        /// On any failure, including a connection error, the list gathered so far is returned,
        /// which is empty if the failure came before the loop, so an empty result does not prove
        /// that the server has no databases.
        /// </summary>
        public IList<string> GetDatabaseList(string server, string user, string pass)
        {
            IList<string> result = new List<string>();

            try
            {
				var sv = GetServer(server, user, pass);
				foreach (Database database in sv.Databases)
                {
                    // Brackets are stripped so names come back unquoted.
                    result.Add(database.Name.Replace("[", "").Replace("]", ""));
                }
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry("GetDatabaseList: " + e.Message + "\n\nStackTrace: " + e.StackTrace, EventLogEntryType.Error);
            }

            return result;
        }

        /// <summary>
        /// Connection and statement timeouts are effectively unlimited, so long checks and shrinks
        /// are never cut off.
        /// </summary>
        public Server GetServer(string server, string user, string pass)
        {
            // Only null is rejected; empty strings pass and fail later, when the connection is
            // used.
            if (server == null) throw new ArgumentException(nameof(server));
            if (user == null) throw new ArgumentException(nameof(user));
            if (pass == null) throw new ArgumentException(nameof(pass));

            // Passing a login and password to ServerConnection selects SQL Server authentication,
            // not Windows authentication.
            var result = new Server(new ServerConnection(server, user, pass))
            {
                ConnectionContext =
                {
                    ConnectTimeout = int.MaxValue,
                    StatementTimeout = int.MaxValue
                }
            };

            return result;
        }

        public string GetVersion(int majorVersion)
        {
            switch (majorVersion)
            {
                case 9: return "SQL Server 2005";
                // SQL Server 2008 and 2008 R2 share major version 10, so both map to one label;
                // any number not listed falls to the generic name.
                case 10: return "SQL Server 2008 (R2)";
                case 11: return "SQL Server 2012";
                case 12: return "SQL Server 2014";
                case 13: return "SQL Server 2016";
                case 14: return "SQL Server 2017";
				case 15: return "SQL Server 2019";
				default: return "SQL Server";
            }
        }

        public bool IsCanConnectWithSqlServer(string server, string user, string pass)
        {
            bool result;

            try
            {
                // Reading Status makes SMO contact the server; any exception, including the null
                // checks in GetServer, gives false.
                result = GetServer(server, user, pass).Status == ServerStatus.Online;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool IsHasSQLServerInstalled()
        {
            var result = false;
            // The registry view matches the OS bitness so the SQL Server instance key is found on
            // 64-bit systems.
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, (Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32)))
            {
                // Only checks that the instance-names key exists, opened read-only; it does not
                // say which instances exist or whether they run.
                result = key.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false) != null;
            }

            return result;
        }

        public void RearrangingIndex(FileConfiguration fileConfiguration)
        {
            try
            {
                // The database list is semicolon-separated; empty entries are skipped below.
                var listDataBases = fileConfiguration.FileDatabase.Split(';');

                foreach (var db in listDataBases)
                {
                    if (!string.IsNullOrEmpty(db))
                    {
                        // Each database gets its own connection with SQL authentication, MARS and
                        // the application name TSBM. An exception for one database leaves the
                        // loop, so databases after it are not processed.
                        var con = new SqlConnection($"data source={fileConfiguration.ServerDatabase};initial catalog={db};persist security info=True;user id={fileConfiguration.UserDatabase};password={fileConfiguration.PassDatabase};MultipleActiveResultSets=True;App=TSBM");
                        // The resource script receives the database name as its {0} placeholder.
                        var cmd = new SqlCommand(string.Format(Properties.Resources.ScriptRearrangingIndex, db), con);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        Events.EvtLog.WriteEntry("Finalizado reorganização de índices no banco de Dados " + db);
                    }
                }

                // The next run is scheduled seven days out only when every database succeeded.
                fileConfiguration.LastRearrangingIndex = DateTime.Now;
                // The interval is measured from the finish time, e.g. a run ending on a Monday at
                // 02:30 schedules the next one for the following Monday at 02:30.
                fileConfiguration.NextRearrangingIndex = DateTime.Now.AddDays(7);
                fileConfiguration.Save();
            }
            catch (SqlException e)
            {
                // Any failure turns off re-indexing in the saved configuration until it is
                // re-enabled.
                RearrangingIndex_Disable(fileConfiguration);

                // Each SqlError in the exception becomes its own event-log entry, numbered by its
                // position in the collection.
                for (var i = 0; i < e.Errors.Count; i++)
                {
                    Events.EvtLog.WriteEntry("RearrangingIndex: Index #" + i + "\n" +
                                             "Message: " + e.Errors[i].Message + "\n" +
                                             "LineNumber: " + e.Errors[i].LineNumber + "\n" +
                                             "Source: " + e.Errors[i].Source + "\n" +
                                             "Procedure: " + e.Errors[i].Procedure, EventLogEntryType.Error);
                }
            }
            catch (Exception e)
            {
                RearrangingIndex_Disable(fileConfiguration);

                Events.EvtLog.WriteEntry("RearrangingIndex: " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The first database that throws ends the loop, so the databases listed after it are not
        /// shrunk in that call.
        /// </summary>
        public void ShrinkDB(FileConfiguration fileConfiguration)
        {
            try
            {
                // Empty segments are dropped, e.g. "A;;B;" yields only A and B.
                var listDataBases = fileConfiguration.FileDatabase.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var db in listDataBases)
                {
                    ShrinkDB_Execute(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase, db);
                }
            }
            catch (Exception e)
            {
                Events.EvtLog.WriteEntry("ShrinkDB 1: " + e.Message + "\n\nStackTrace: " + e.StackTrace, EventLogEntryType.Error);
            }
        }

        public void ShrinkDB(string dbName, BackupBase backup)
        {
            // Does nothing unless shrinking is enabled; a null ActiveShrink counts as disabled.
            if (backup.fileConfiguration.ActiveShrink != true) return;

            try
            {
                // The step is recorded only when shrinking is enabled, because the method returns
                // before this otherwise.
                backup.PositionBackup = BackupBase.backupStepEnum.RealizandoShrink;
                ShrinkDB_Execute(backup.fileConfiguration.ServerDatabase, backup.fileConfiguration.UserDatabase, backup.fileConfiguration.PassDatabase, dbName);
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("ShrinkDB 2: " + ex.Message + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        private StringBuilder CheckDataBase_Execute(Database database, RepairType repairType = RepairType.None)
        {
            var errorBuilder = new StringBuilder();
            // CheckAllocations and CheckTables get the repair type; the catalog and identity
            // checks never repair.
            var checkAlloc = database.CheckAllocations(repairType);
            var checkTables = database.CheckTables(repairType);
            var checkCatalog = database.CheckCatalog();
            // The identity check result is not kept, and Checkpoint writes dirty pages to disk
            // before the reports are assembled.
            database.CheckIdentityValues();
            database.Checkpoint();

            // The report lists allocation, table and catalog results in that order, each line
            // prefixed with the check and the database name.
            foreach (var st in checkAlloc)
            {
                errorBuilder.AppendLine("Check Alloc " + database.Name + ": " + st);
            }

            foreach (var st in checkTables)
            {
                errorBuilder.AppendLine("Check Table " + database.Name + ": " + st);
            }

            foreach (var st in checkCatalog)
            {
                errorBuilder.AppendLine("Check Catalog " + database.Name + ": " + st);
            }

            return errorBuilder;
        }

        private void RearrangingIndex_Disable(FileConfiguration fileConfiguration)
        {
            // The flag is saved at once, so later runs see re-indexing as disabled.
            fileConfiguration.DoRearrangingIndex = false;
            fileConfiguration.Save();
        }

        private void ShrinkDB_Execute(string server, string user, string pass, string dbName)
        {
            Events.EvtLog.WriteEntry("Aguarde, executando Shrink no BD: " + dbName + "!", EventLogEntryType.Information);
            // Each call opens a new Server, so shrinking several databases builds one connection
            // per database.
            var db = GetServer(server, user, pass).Databases[dbName];
            // A target of 0 percent free space shrinks as far as SQL Server allows.
            db.Shrink(0, ShrinkMethod.Default);
        }
    }
}
