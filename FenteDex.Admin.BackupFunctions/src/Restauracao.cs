/*
 * Restores customer database backups that arrive as numbered chunk files. For each CNPJ-named
 * folder, a .txt manifest and its .chunck files are counted and joined into one archive, which is
 * then decompressed. The master backup, plus the newest differential when one exists, is restored
 * through SMO into a SQL Server database named from a fixed prefix and the CNPJ. Tasks on the same
 * machine claim a CNPJ by inserting an S005_Processando row in the local database, and servers
 * mark the customer's first L001 log row with their machine name and a start time. Progress goes
 * out as customer status through SaveCustomerLOG and to the event log. The other public methods
 * are housekeeping on the main database: authorization flags, ALERTA status by log age, download
 * percentages, chunk assembly in a fixed support folder, and download requests.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Database = Microsoft.SqlServer.Management.Smo.Database;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.BackupFunctions
{
    /// <summary>
    /// ListFiles, ListMasterFiles, BckInfo and IsProcessRunning are each written by one step and
    /// read by a later one, so the restore steps depend on running in the order
    /// RestoreDB_SrvCloud_Exec_Process and its callees use.
    /// </summary>
    public class Restauracao : BaseRestauracao
    {
        /// <summary>
        /// File-name suffix that marks a differential backup. FillListFilesStructure skips names
        /// ending with it when picking a master, and IsHasDiff and RestoreDiff look for it among
        /// the .bak files.
        /// </summary>
        private const string CONST_ARQDIF = "Diferencial.bak";

        /// <summary>
        /// Names from the latest FillListFilesStructure call with isMaster false. It is replaced on
        /// each such call for an existing folder, and UnZip and FindMaster read it right after
        /// filling it.
        /// </summary>
        private List<string> _listFiles;
        /// <summary>
        /// Holds at most one name: the first non-differential file when the folder's matches are
        /// sorted by name in descending order. It is an empty list when the folder is missing.
        /// </summary>
        private List<string> _listMasterFiles;
        /// <summary>
        /// Manifest data of the chunk set most recently joined by UnifyChuncksFiles on this
        /// instance. Finalize copies its Hash and DataUltimoMestre into the customer's log row. It
        /// is null when no manifest could be opened.
        /// </summary>
        private BackupInfo _bckInfo;

        private TreatmentsEmail _treatmentsEmail;
        private TreatmentsFiles _treatmentsFiles;
        private TreatmentsOthers _treatmentsOthers;
        private TreatmentsZip _treatmentsZip;
        private BackupInfo BckInfo
        {
            get => _bckInfo;
            set => _bckInfo = value;
        }
        /// <summary>
        /// Set only around the chunk join and restore in Exec_Process. While it is true the Exec
        /// loop skips the download check, and Exec's finally block resets it even when Exec_Process
        /// throws midway.
        /// </summary>
        private bool IsProcessRunning { get; set; }
        private List<string> ListFiles
        {
            get => _listFiles;
            set => _listFiles = value;
        }
        private List<string> ListMasterFiles
        {
            get => _listMasterFiles;
            set => _listMasterFiles = value;
        }
        /// <summary>
        /// The four helpers are created on first access and then reused for the life of this
        /// instance.
        /// </summary>
        private TreatmentsEmail treatmentsEmail => _treatmentsEmail ?? (_treatmentsEmail = new TreatmentsEmail());
        private TreatmentsFiles treatmentsFiles => _treatmentsFiles ?? (_treatmentsFiles = new TreatmentsFiles());
        private TreatmentsOthers treatmentsOthers => _treatmentsOthers ?? (_treatmentsOthers = new TreatmentsOthers());
        private TreatmentsZip treatmentsZip => _treatmentsZip ?? (_treatmentsZip = new TreatmentsZip());

        /// <summary>
        /// Runs only on the host that IsMainServer matches. Each active customer first gets its
        /// authorization flag recomputed and saved, then the delete check reads that fresh flag.
        /// </summary>
        public void CheckCustomersCanSendToCloud()
        {
            try
            {
                if (!IsMainServer())
                {
                    return;
                }

                using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                {
                    // Materialized so the loop can save and remove entities through the same
                    // context while iterating.
                    var cust = ctx.C001_Clientes.Where(c => c.C001_Desativado == false).ToList();
                    foreach (var c001 in cust)
                    {
                        CheckCustomersCanSendToCloud_PersistInfo(ctx, c001);
                        CheckCustomersCanSendToCloud_Delete(ctx, c001);
                    }
                }
            }
            catch (Exception exErro)
            {
                // PersistInfo catches its own errors, but an exception from the delete check lands
                // here and ends the loop for the customers not yet visited.
                Events.EvtLog.WriteEntry("CheckCustomersCanSendToCloud:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Main-server only. The first pass turns log rows older than 25 hours, whose status is
        /// neither ALERTA nor ERRO, into ALERTA, except rows still showing an in-progress text
        /// under 30 hours. The second pass resets recent ALERTA rows to OK; both are saved together
        /// before statistics are refreshed.
        /// </summary>
        public void CheckLastCustomersCommunications()
        {
            try
            {
                if (!IsMainServer())
                {
                    return;
                }

                using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                {
                    // SqlFunctions.DateDiff with "hh" runs as SQL Server DATEDIFF, which counts
                    // hour boundaries crossed between the two times. The status list is translated
                    // into an IN test in the query.
                    var logs = ctx.L001_Log_Restauracao.Where(a => SqlFunctions.DateDiff("hh", a.L001_Data_Hora, DateTime.Now) > 25 && !(new List<string> { "ALERTA", "ERRO" }).Contains(a.L001_Mensagem)).AsNoTracking();
                    foreach (var log in logs)
                    {
                        // Hours are measured again on the client and rounded. For example, a row
                        // 27 hours old whose information contains "Downloading" is skipped as
                        // still in progress, while one 31 hours old is alerted whatever its text
                        // says.
                        var hours = Math.Round(log.L001_Data_Hora.DateDiff(datetime.DateInterval.Hour, DateTime.Now), 0);
                        if (hours < 30)
                        {
                            // These substrings are the same words used in the progress statuses
                            // this class writes, such as "Downloading (...)", "Montando ZIP (...)"
                            // and "Restaurando mestre...".
                            if (log.L001_Informacao.Contains("Downloading") || log.L001_Informacao.Contains("Aguardando") || log.L001_Informacao.Contains("Restaurando") || log.L001_Informacao.Contains("Preparando") || log.L001_Informacao.Contains("Descompactando") || log.L001_Informacao.Contains("Montando ZIP"))
                            {
                                Console.Write("Em processo de atualização, aguarda mais 6 horas!");
                                continue;
                            }
                        }

                        Events.EvtLog.WriteEntry("Cliente: " + log.C001_Clientes.C001_Cnpj + " - " + log.C001_Clientes.C001_Nome + "\nStatus atual: " + log.L001_Mensagem + " " + (string.IsNullOrEmpty(log.L001_Informacao) ? string.Empty : "(" + log.L001_Informacao + ")") + "\n" + $"Data Ult. Restauração: {log.L001_Data_Hora}\n\n" + $"Novo Status: ALERTA ({hours} horas sem restauração)", EventLogEntryType.Warning);

                        // Records ALERTA for the customer; the SaveChanges after the second pass
                        // commits what is still pending on ctx.
                        treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, log.C001_Clientes.C001_Cnpj, "ALERTA", "");
                    }

                    // Customers whose log row was updated within the last 24 hours but still
                    // carries ALERTA are treated as communicating again and reset to OK.
                    var logsAlert = ctx.L001_Log_Restauracao.Where(a => SqlFunctions.DateDiff("hh", a.L001_Data_Hora, DateTime.Now) < 24 && (new List<string> { "ALERTA" }).Contains(a.L001_Mensagem)).AsNoTracking();
                    foreach (var logAlert in logsAlert)
                    {
                        treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, logAlert.C001_Clientes.C001_Cnpj, "OK", "");
                    }

                    ctx.SaveChanges();

                    treatmentsOthers.SavePortalStatistics(ctx);
                }
            }
            catch (Exception exErro)
            {
                Events.EvtLog.WriteEntry("CheckLastCustomersCommunications:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unlike the other housekeeping methods this one has no main-server check. Each subfolder
        /// of the restore path goes to CheckChunckDownload in its default mode, which writes a
        /// "Downloading (n %)" status; the completion result is not used here.
        /// </summary>
        public void RefreshDownloadProgress()
        {
            try
            {
                using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                {
                    // Without a filter, the first parameter row returned by the main database
                    // supplies the restore path.
                    var s001 = ctx.S001_Parametros.FirstOrDefault();
                    if (s001 == null)
                    {
                        Events.EvtLog.WriteEntry("RefreshDownloadProgress: Parâmetros do sistema não configurados.", EventLogEntryType.Warning);

                        return;
                    }

                    if (!Directory.Exists(s001.S001_Caminho_Restauracao))
                    {
                        Events.EvtLog.WriteEntry("RefreshDownloadProgress: Diretório não encontrado " + s001.S001_Caminho_Restauracao, EventLogEntryType.Warning);

                        return;
                    }

                    var dirInfo = new DirectoryInfo(s001.S001_Caminho_Restauracao);
                    var dirs = dirInfo.GetDirectories();
                    foreach (var dir in dirs)
                    {
                        CheckChunckDownload(ctx, s001.S001_Caminho_Restauracao, dir.Name);
                    }

                    treatmentsOthers.SavePortalStatistics(ctx);
                }
            }
            catch (Exception exErro)
            {
                Events.EvtLog.WriteEntry("RefreshDownloadProgress:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Reads this task's parameter row from the local database (S001_ID equals taskId) and does
        /// nothing before S001_Proxima_Execucao. Otherwise it runs the restore loop against the
        /// main database.
        /// </summary>
        public void RestoreDB_SrvCloud(int taskId)
        {
            try
            {
                using (var ctxLocalDB = new DBModel_Backup())
                {
                    var s001 = ctxLocalDB.S001_Parametros.FirstOrDefault(a => a.S001_ID == taskId);
                    if (s001 == null)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud: Parâmetros do sistema não configurados.", EventLogEntryType.Warning);
                        return;
                    }

                    if (DateTime.Now < s001.S001_Proxima_Execucao)
                    {
                        return;
                    }

                    using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                    {
                        RestoreDB_SrvCloud_Exec(ctx, s001, ctxLocalDB, taskId);
                    }

                    // Persists the next run time that Exec's finally block set on s001. It is
                    // skipped when an exception escapes Exec.
                    ctxLocalDB.SaveChanges();
                }
            }
            catch (DbEntityValidationException exValidacao)
            {
                // Each property-level validation error becomes its own event-log entry, prefixed
                // with the entity type and its state.
                foreach (var eve in exValidacao.EntityValidationErrors)
                {
                    var exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud: " + exMessage + "\n\nPropriedade: " + ve.PropertyName + "\n\nErro: " + ve.ErrorMessage, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception exErro)
            {
                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Assembles chunk sets in a fixed support folder without restoring anything. For each
        /// numeric CNPJ folder, chunks under chuncks\mestre and then chuncks\diferencial are joined
        /// into an archive once all announced chunks are present. isFenteDex true suppresses
        /// per-chunk progress status.
        /// </summary>
        public void RestoreDB_SrvTS()
        {
            try
            {
                // Verifica se existe o diretório para download dos arquivos Enviados
                DirectoryInfo dirPhysicalFiles = new DirectoryInfo("D:\\TS - Suporte\\BANCO DE DADOS DE CLIENTES NUVEM");
                // Created on first run so GetDirectories has a folder to enumerate.
                if (!dirPhysicalFiles.Exists)
                {
                    dirPhysicalFiles.Create();
                }

                using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                {
                    var directories = dirPhysicalFiles.GetDirectories()
                        .Where(a => a.Name.IsNumeric() && a.Name.IsCnpj());
                    foreach (var dir in directories)
                    {
                        // isMaster true points the check at chuncks\mestre. It returns true only
                        // when the chunk count equals the total announced by the manifest name.
                        if (CheckChunckDownload(ctx, dirPhysicalFiles.ToString(), dir.Name, true, true))
                        {
                            UnifyChuncksFiles(ctx, dir.Name, dir.FullName, true, typeBackupSolicitation.Master);
                        }

                        if (CheckChunckDownload(ctx, dirPhysicalFiles.ToString(), dir.Name, true))
                        {
                            UnifyChuncksFiles(ctx, dir.Name, dir.FullName, true, typeBackupSolicitation.Differential);
                        }
                    }
                }
            }
            catch (DbEntityValidationException exValidacao)
            {
                foreach (var eve in exValidacao.EntityValidationErrors)
                {
                    var exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Events.EvtLog.WriteEntry("RestoreDB_SrvTS: " + exMessage + "\n\nPropriedade: " + ve.PropertyName + "\n\nErro: " + ve.ErrorMessage, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception exErro)
            {
                Events.EvtLog.WriteEntry("RestoreDB_SrvTS:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Delegates to DownloadToTS with the archive extensions TreatmentsZip recognizes. This
        /// method supplies only the main-database context and the error logging.
        /// </summary>
        public void UploadBackupFileToTS()
        {
            try
            {
                using (var ctx = new DBModel_Backup(GetMainServerIP(), "TS_BackupRestore2", "beltadex", "<DB_PASSWORD>"))
                {
                    var dlTS = new DownloadToTS();
                    dlTS.CheckForDownloadSolicitations(ctx, treatmentsZip.Extensions);
                }
            }
            catch (DbEntityValidationException exValidacao)
            {
                foreach (var eve in exValidacao.EntityValidationErrors)
                {
                    var exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Events.EvtLog.WriteEntry("UploadBackupFileToTS: " + exMessage + "\n\nPropriedade: " + ve.PropertyName + "\n\nErro: " + ve.ErrorMessage, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception exErro)
            {
                Events.EvtLog.WriteEntry("UploadBackupFileToTS:\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns true when every chunk the manifest announces is present. The folder is
        /// pathMain\cnpj\chuncks, plus mestre or diferencial with isFenteDex. In the first .txt by
        /// name, the first 14 characters identify the set, and the text from position 42 up to
        /// ".txt" is the expected total. Example: 12 matching chunks of 37 give Math.Round(32.43) =
        /// 32, so the status is "Downloading (32 %) 12 de 37" and the result is false.
        /// </summary>
        private bool CheckChunckDownload(DBModel_Backup ctx, string pathMain, string cnpj, bool isFenteDex = false, bool isMaster = false)
        {
            var conclude = false;
            var diretorio = Path.Combine(pathMain, cnpj, "chuncks", isFenteDex ? isMaster ? "mestre" : "diferencial" : "");
            if (Directory.Exists(diretorio))
            {
                var dirChucks = new DirectoryInfo(diretorio);
                // With no manifest or no chunks, as before an upload starts or after
                // UnifyChuncksFiles has emptied the folder, the result stays false and no status
                // is written.
                if (dirChucks.GetFiles("*.txt").Any() && dirChucks.GetFiles("*.chunck").Any())
                {
                    var fileTxt = dirChucks.GetFiles("*.txt").OrderBy(a => a.Name).FirstOrDefault();
                    if (fileTxt != null)
                    {
                        var totChuncks = dirChucks.GetFiles("*.chunck").Count(a => a.Name.Contains(fileTxt.Name.Substring(0, 14)));
                        // A manifest name shorter than 42 characters makes Substring throw
                        // ArgumentOutOfRangeException, and a non-numeric tail makes
                        // Convert.ToInt32 throw; both reach the caller's handler.
                        var totChuncksDest = Convert.ToInt32(fileTxt.Name.Substring(42, fileTxt.Name.Replace(".txt", "").Length - 42));
                        if (!isFenteDex)
                        {
                            // Only the default mode (isFenteDex false) reports progress. The
                            // completion flag passed along is true when the counts match.
                            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, $"Downloading ({Math.Round(((double)totChuncks / totChuncksDest) * 100)} %) {totChuncks} de {totChuncksDest}", "", totChuncksDest == totChuncks, true);
                        }

                        conclude = (totChuncksDest == totChuncks);
                    }
                }
            }

            return conclude;
        }

        /// <summary>
        /// Unauthorized customers get the NÃO AUTORIZADO status on every run. When the date on
        /// their first log row is more than five days old, their download requests, log rows and
        /// the customer itself are removed and saved at once. First() throws when the customer has
        /// no log row, and that exception reaches the caller's handler.
        /// </summary>
        private void CheckCustomersCanSendToCloud_Delete(DBModel_Backup ctx, C001_Clientes c001)
        {
            if (!c001.C001_Autorizado)
            {
                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, c001.C001_Cnpj, "NÃO AUTORIZADO", "", false, true);

                if (c001.L001_Log_Restauracao.First().L001_Data_Hora.AddDays(5) < DateTime.Now)
                {
                    // Dependent rows are removed before the customer so none still reference it
                    // when it is deleted.
                    ctx.L004_Solicitacoes_Download.RemoveRange(c001.L004_Solicitacoes_Download);
                    ctx.L001_Log_Restauracao.RemoveRange(c001.L001_Log_Restauracao);
                    ctx.C001_Clientes.Remove(c001);
                    ctx.SaveChanges();

                    // The removed entity's properties remain readable in memory, so the warning
                    // can be built after the save.
                    Events.EvtLog.WriteEntry("VerificarAutorizacaoBckCloud_ExcluirCad:\n\nCliente: " + c001.C001_Cnpj + "-" + c001.C001_Nome + "\nCidade: " + c001.C001_Cidade + "/" + c001.C001_UF + "\n\nFoi removido do portal o backup do cliente acima identificado por não estar autorizado ao backup cloud por mais de 5 dias.", EventLogEntryType.Warning);
                }
            }
        }
        /// <summary>
        /// Recomputes the authorization flag from the CNPJ and saves it at once, one customer at a
        /// time, so a failure affects only that customer. The error log formats the CNPJ through a
        /// numeric mask: 11222333444455 becomes 11.222.333/4444-55.
        /// </summary>
        private void CheckCustomersCanSendToCloud_PersistInfo(DBModel_Backup ctx, C001_Clientes c001)
        {
            try
            {
                c001.C001_Autorizado = IsCanSendToCloud(c001.C001_Cnpj);
                ctx.Entry(c001).State = EntityState.Modified;
                ctx.SaveChanges();
            }
            catch (Exception exErro)
            {
                Events.EvtLog.WriteEntry("UpdateCustomersFlagCanSendToCloud_PersistInfo:\n\nCnpj: " + Convert.ToUInt64(c001.C001_Cnpj).ToString(@"00\.000\.000\/0000\-00") + "\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Fills ListFiles with all matches, or ListMasterFiles with one name. Zip mode filters on
        /// treatmentsZip.Extensions, otherwise only ".bak", by exact case-sensitive comparison with
        /// FileInfo.Extension. For a missing folder ListMasterFiles is reset to empty, while
        /// ListFiles keeps what the previous call left.
        /// </summary>
        private void FillListFilesStructure(string path, bool isMaster = false, bool isZip = false)
        {
            if (Directory.Exists(path))
            {
                var di = new DirectoryInfo(path);
                string[] extensions = isZip ? treatmentsZip.Extensions : new string[] { ".bak" };
                var fi = di.GetFiles("*.*").Where(a => extensions.Contains(a.Extension));

                if (isMaster)
                {
                    ListMasterFiles = new List<string>();
                    // Descending name order makes the first non-differential entry the one with
                    // the greatest name, and only that one is kept.
                    foreach (var file in fi.OrderByDescending(a => a.Name))
                    {
                        if (!file.Name.EndsWith(CONST_ARQDIF))
                        {
                            ListMasterFiles.Add(file.Name);
                            break;
                        }
                    }
                }
                else
                {
                    ListFiles = new List<string>();
                    // The order here is whatever the file system returns.
                    foreach (var file in fi)
                    {
                        ListFiles.Add(file.Name);
                    }
                }
            }
            else if (isMaster)
            {
                ListMasterFiles = new List<string>();
            }
        }
        /// <summary>
        /// Treats this host as the main server when the main server address string begins with the
        /// upper-case host name or the host's first IPv4 address. This is a prefix test, not
        /// equality. When the host has no IPv4 address and the name test fails, StartsWith receives
        /// null and throws, which the public callers catch and log.
        /// </summary>
        private bool IsMainServer()
        {
            var dbIp = GetMainServerIP();
            string ipAddressA = Dns.GetHostEntry(Dns.GetHostName()).AddressList?.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            string ipAddressM = Dns.GetHostName().ToUpper();
            return dbIp.StartsWith(ipAddressM) || dbIp.StartsWith(ipAddressA);
        }

        /// <summary>
        /// Processes the CNPJ folders of the restore path for one task, oldest write time first. A
        /// folder is restored only when this task claims it, its download is complete, the customer
        /// is authorized and active, and no other server has marked its log row. Any exception ends
        /// the whole loop and removes the downloaded files of every folder claimed so far. It also
        /// writes ERRO for the last claimed CNPJ.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec(DBModel_Backup ctx, S001_Parametros s001, DBModel_Backup ctxLocalDB, int taskId)
        {
            string cnpj = "";
            var downloadsToClear = new List<string>();

            // Claims this task left from an earlier run are cleared first so those CNPJs can be
            // claimed again.
            try
            {
                // Remove bloqueios de processo
                RestoreDB_SrvCloud_Exec_DeleteCNPJFromProcessList(taskId);

                if (!Directory.Exists(s001.S001_Caminho_Restauracao))
                {
                    Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec: diretório não encontrado.\n\nDiretório: " + s001.S001_Caminho_Restauracao, EventLogEntryType.Warning);

                    return;
                }

                var dirInfo = new DirectoryInfo(s001.S001_Caminho_Restauracao);
                var dirs = dirInfo.GetDirectories()
                    .Where(a => a.Name.IsNumeric() && a.Name.IsCnpj())
                    .OrderBy(a => a.LastWriteTime);

                var dbName = "";

                // Drop DB dos clientes que estão em processamento por esta task
                RestoreDB_SrvCloud_Exec_DropDB(ctxLocalDB, taskId);

                foreach (var dir in dirs)
                {
                    // Recarrega a informação de desabilitar a task
                    ctxLocalDB.Entry(s001).Reload();

                    // s001 was reloaded just above, so a deactivation set in the database while
                    // the loop runs stops it before the next customer.
                    if (s001.S001_Desativado)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry($"RestoreDB_SrvCloud: Task [{taskId}] desativada pelo banco de dados.", EventLogEntryType.Warning);
                        break;
                    }

                    // The claim fails when its row cannot be saved, and the folder is then
                    // skipped.
                    if (!RestoreDB_SrvCloud_Exec_IsCanProcess(dir.Name, taskId))
                    {
                        continue;
                    }

                    // cnpj keeps the last claimed folder name. The catch blocks use it for the
                    // ERRO status, and it is empty if nothing was claimed yet.
                    cnpj = dir.Name;

                    // Recorded so the catch blocks can remove the downloaded files of every folder
                    // claimed in this run.
                    downloadsToClear.Add(dir.FullName);

                    dbName = "DBBeltaDex_VB_" + cnpj;

                    treatmentsOthers.CustomerAddOrUpdate(ctx, cnpj, treatmentsFiles);

                    // A vanished folder is only logged. The chunk check runs only while no restore
                    // is running on this instance.
                    if (!dir.Exists)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec: diretório não encontrado.\n\nDiretório: " + dir.FullName, EventLogEntryType.Warning);
                    }
                    else if (!IsProcessRunning && CheckChunckDownload(ctx, dirInfo.FullName, cnpj))
                    {
                        var customerCheck = ctx.C001_Clientes.FirstOrDefault(c => c.C001_Cnpj == cnpj);
                        if (customerCheck == null)
                        {
                            // continue skips the per-CNPJ claim release at the end of the loop;
                            // the finally block's task-wide release removes that claim.
                            continue;
                        }

                        if (customerCheck?.C001_Autorizado != true || customerCheck.C001_Desativado)
                        {
                            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, "NÃO AUTORIZADO", "", false, true);
                        }
                        else
                        {
                            var l001 = customerCheck.L001_Log_Restauracao.First();

                            // Clears every mark this machine holds. ctx tracks the same L001
                            // instances, so if l001 was marked by this machine its start time is
                            // now null too; only another server's mark reaches the warning branch.
                            RestoreDB_SrvCloud_Exec_Mark_Remove(ctx);

                            if (l001.L001_Data_Inicio_Restauracao != null)
                            {
                                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec: o BD do cliente " + cnpj + " já está sendo restaurado pelo servidor " + l001.L001_Nome_Servidor_Restauracao + ".", EventLogEntryType.Warning);
                            }
                            else
                            {
                                RestoreDB_SrvCloud_Exec_Mark_Set(ctx, l001);
                                // Loose files from an earlier run are removed first, so the
                                // archives and .bak files found later come from this run's chunk
                                // join. Subfolders such as chuncks and ArquivoMorto are kept.
                                RestoreDB_SrvCloud_Exec_DeleteAll(dir);
                                RestoreDB_SrvCloud_Exec_Process(ctx, ctxLocalDB, l001, s001, dir, dbName, taskId);
                                // Persists the mark, the restore time and the cleared mark fields
                                // set by Exec_Process.
                                ctx.SaveChanges();

                                treatmentsFiles.DeleteOldFiles(dir.FullName, taskId);
                                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec: limpando a pasta.\n\nDiretório: " + dir.FullName, EventLogEntryType.Information);

                                RestoreDB_SrvCloud_Exec_DropDB(ctxLocalDB, taskId);
                            }
                        }
                    }

                    // Releases this CNPJ's claim so other tasks can take it on a later run.
                    RestoreDB_SrvCloud_Exec_DeleteCNPJFromProcessList(taskId, cnpj);
                }
            }
            catch (DbEntityValidationException exValidacao)
            {
                // On any failure, the downloaded files of every folder claimed in this run are
                // removed.
                foreach (string file in downloadsToClear)
                    treatmentsFiles.DeleteOldFiles(file, taskId, true);

                foreach (var eve in exValidacao.EntityValidationErrors)
                {
                    var exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec (DbEntityValidationException): " + exMessage + "\n\nPropriedade: " + ve.PropertyName + "\n\nErro: " + ve.ErrorMessage, EventLogEntryType.Error);
                        // The ERRO status goes to the last claimed CNPJ, which may not be the
                        // customer whose entity failed validation.
                        treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, "ERRO", "Erro na gravação de dados => Erro: " + exMessage + " - Propriedade " + ve.PropertyName + ", Erro " + ve.ErrorMessage, false, true);
                    }
                }
            }
            catch (NullReferenceException exErro)
            {
                foreach (string file in downloadsToClear)
                    treatmentsFiles.DeleteOldFiles(file, taskId, true);

                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec (NullReferenceException):\n\nCliente: " + cnpj + "\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, "ERRO", exErro.FullMessage(), false, true);
            }
            catch (Exception exErro)
            {
                foreach (string file in downloadsToClear)
                    treatmentsFiles.DeleteOldFiles(file, taskId, true);

                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec (Exception):\n\nCliente: " + cnpj + "\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);
                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, "ERRO", exErro.FullMessage(), false, true);
            }
            finally
            {
                // Runs on every exit, including the early return for a missing restore folder. It
                // resets the running flag, clears this machine's marks, sets the next run time on
                // s001 for the caller to save, and releases all of this task's claims.
                IsProcessRunning = false;
                RestoreDB_SrvCloud_Exec_Mark_Remove(ctx);
                RestoreDB_SrvCloud_Exec_SetNewSchedule(s001);
                RestoreDB_SrvCloud_Exec_DeleteCNPJFromProcessList(taskId);
            }
        }
        /// <summary>
        /// Deletes only the top-level files of the folder; subfolders and their contents stay.
        /// </summary>
        private static void RestoreDB_SrvCloud_Exec_DeleteAll(DirectoryInfo dir)
        {
            foreach (var file in dir.GetFiles())
            {
                File.Delete(file.FullName);
            }
        }
        // Deletes CNPJ clients or if CNPJ is empty deletes all cnpjs processing by the current task
        private void RestoreDB_SrvCloud_Exec_DeleteCNPJFromProcessList(int taskId, string cnpj = "")
        {
            // Uses its own local-database context, so the release does not depend on pending
            // changes in the caller's contexts. Every exception is swallowed, so a failed release
            // never interrupts the caller, including Exec's finally block.
            try
            {
                using (var ctx = new DBModel_Backup())
                {
                    List<S005_Processando> inProcess = null;

                    if (string.IsNullOrEmpty(cnpj))
                    {
                        inProcess = ctx.S005_Processando.Where(a => a.S005_TaskID == taskId).ToList();
                    }
                    else
                    {
                        inProcess = ctx.S005_Processando.Where(a => a.S005_ClienteID == cnpj && a.S005_TaskID == taskId).ToList();
                    }

                    if (inProcess != null && inProcess.Any())
                    {
                        ctx.S005_Processando.RemoveRange(inProcess);

                        ctx.SaveChanges();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Claims a CNPJ for this task by inserting a row with the start time into the local
        /// database. The result is true only when SaveChanges succeeds; any exception yields false
        /// with nothing claimed.
        /// </summary>
        private bool RestoreDB_SrvCloud_Exec_IsCanProcess(string cnpj, int taskId)
        {
            var proceed = false;

            try
            {
                using (var ctx = new DBModel_Backup())
                {
                    var processInfo = new S005_Processando
                    {
                        S005_ClienteID = cnpj,
                        S005_TaskID = taskId,
                        S005_DataInicio = DateTime.Now
                    };

                    ctx.S005_Processando.Add(processInfo);
                    ctx.SaveChanges();

                    proceed = true;
                }
            }
            catch { }

            return proceed;
        }
        /// <summary>
        /// Joins this customer's chunks into its folder (type None, so the chunk folder is
        /// dir\chuncks), then decompresses and restores. Elapsed time is stored from the Hours,
        /// Minutes and Seconds parts only, so 1 day 2 h 5 min 9 s shows as 02:05:09. The mark
        /// fields are cleared in memory and saved by the caller.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process(DBModel_Backup ctx, DBModel_Backup ctxLocalDB, L001_Log_Restauracao l001, S001_Parametros s001, DirectoryInfo dir, string dbName, int taskId)
        {
            var exeTime = Stopwatch.StartNew();
            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process: Inicializando restauração do cliente: " + dir.Name, EventLogEntryType.Information);

            IsProcessRunning = true;
            UnifyChuncksFiles(ctx, dir.Name, dir.FullName, false, typeBackupSolicitation.None, taskId);
            RestoreDB_SrvCloud_Exec_Process_Do(ctx, ctxLocalDB, l001, s001, dir, dbName, taskId);
            IsProcessRunning = false;

            exeTime.Stop();
            l001.L001_Tempo_Ultima_Restauracao = $"{exeTime.Elapsed.Hours:00}:{exeTime.Elapsed.Minutes:00}:{exeTime.Elapsed.Seconds:00}";
            l001.L001_Data_Inicio_Restauracao = null;
            l001.L001_Nome_Servidor_Restauracao = null;
        }

        /// <summary>
        /// Decompresses every archive, keeps only the newest .bak, detects a differential, and
        /// locates the master. It then restores master and differential over one SMO connection and
        /// finalizes. A missing archive writes ALERTA and returns, and a missing master returns
        /// after FindMaster's ERRO. Any other exception writes ERRO and sends an email with the
        /// error text.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process_Do(DBModel_Backup ctx, DBModel_Backup ctxLocalDB, L001_Log_Restauracao l001, S001_Parametros s001, DirectoryInfo dir, string dbName, int taskId)
        {
            try
            {
                if (!RestoreDB_SrvCloud_Exec_Process_Do_UnZip(ctx, dir, taskId))
                {
                    Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do: arquivo compactado não localizado para o cliente: " + dir.Name, EventLogEntryType.Warning);
                    treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "ALERTA", "Arquivo Zip não localizado.", false, true);

                    return;
                }

                RestoreDB_SrvCloud_Exec_Process_Do_DeleteTrash(dir);

                // The differential flag becomes NoRecovery, so the master restore leaves the
                // database in the restoring state that the differential restore needs.
                var hasDif = RestoreDB_SrvCloud_Exec_Process_Do_IsHasDiff(dir);

                var restoreInfo = new Restore
                {
                    Action = RestoreActionType.Database,
                    NoRecovery = hasDif,
                    ReplaceDatabase = s001.S001_Substituir_Banco,
                    Database = dbName,
                    Checksum = true
                };

                if (!RestoreDB_SrvCloud_Exec_Process_Do_FindMaster(ctx, restoreInfo, dir, taskId))
                {
                    return;
                }

                // The target server is the data source of the local database connection, logged in
                // with the user and decrypted password from the parameter row.
                var conn = new ServerConnection(ctxLocalDB.Database.Connection.DataSource, s001.S001_Usuario_Banco, FenteDex.Framework.InfraStandard.Commons.Cryptography.Cripto.DoDecryption(s001.S001_Senha_Banco))
                {
                    // 0: no limit (int.MaxValue seconds overflows the unix client's millisecond timer and it never logs in).
                    ConnectTimeout = 0,
                    StatementTimeout = int.MaxValue
                };

                var srv = new Server(conn);

                // Master first, differential second; RestoreDiff returns at once when no
                // differential was found.
                RestoreDB_SrvCloud_Exec_Process_Do_RestoreMaster(srv, ctx, restoreInfo, dir, taskId);
                RestoreDB_SrvCloud_Exec_Process_Do_RestoreDiff(ctx, srv, restoreInfo, dir, taskId);

                srv.ConnectionContext.Disconnect();

                RestoreDB_SrvCloud_Exec_Process_Do_Finalize(ctx, l001, restoreInfo, dir, taskId);
            }
            catch (DbEntityValidationException exValidacao)
            {
                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "ERRO", exValidacao.FullMessage(), false, true);
                foreach (var eve in exValidacao.EntityValidationErrors)
                {
                    var exMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do: " + exMessage + "\n\nPropriedade: " + ve.PropertyName + "\n\nErro: " + ve.ErrorMessage, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception exErro)
            {
                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do: erro na tentativa de RESTAURAÇÃO DE BD\n\nCliente: " + dir.Name + "\n\nErro: " + exErro.FullMessage() + "\n\nStackTrace: " + exErro.StackTrace, EventLogEntryType.Error);

                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "ERRO", exErro.FullMessage(), false, true);

                treatmentsEmail.SendMail(dbName, "Cliente: " + dir.Name + ".\n Erro: " + exErro.FullMessage() + ";" + exErro.StackTrace + ";");
            }
        }

        /// <summary>
        /// Deletes .bak files oldest first until one remains, re-reading the count on each pass.
        /// With files written at t1 &lt; t2 &lt; t3, t1 and t2 are deleted and the loop stops at
        /// t3; a lone file is left alone.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process_Do_DeleteTrash(DirectoryInfo dir)
        {
            foreach (var file in dir.GetFiles("*.bak").OrderBy(a => a.LastWriteTime))
            {
                if (dir.GetFiles("*.bak").Count() == 1)
                {
                    break;
                }

                File.Delete(file.FullName);
            }
        }

        /// <summary>
        /// Moves the folder's files to the dead-file archive and records OK. It copies the manifest
        /// hash and last-master date into the log row, using the current time when no backup info
        /// exists. Then it sends the notification email with an empty error text.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process_Do_Finalize(DBModel_Backup ctx, L001_Log_Restauracao l001, Restore restoreInfo, DirectoryInfo dir, int taskId)
        {
            treatmentsFiles.MoveToDeadFile(dir.FullName, taskId, treatmentsZip.Extensions);

            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "OK", "", false, true);

            l001.L001_MD5_Ultima_Compressao = BckInfo.Hash;
            l001.L001_Data_Ultimo_Mestre = BckInfo?.DataUltimoMestre ?? DateTime.Now;

            treatmentsEmail.SendMail(restoreInfo.Database, "");

            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_Finalize: todo o processo de restauração foi concluído com sucesso do cliente: " + dir.Name + ".", EventLogEntryType.Information);
        }

        /// <summary>
        /// Adds the master backup device to restoreInfo and returns false only when a differential
        /// exists but no master archive does. Without a differential, ListFiles[0] is the single
        /// .bak left by DeleteTrash. Otherwise the greatest-named non-differential archive in
        /// ArquivoMorto\BkpMestre is decompressed into the customer folder, and the list is
        /// refilled so the device points at the extracted master.
        /// </summary>
        private bool RestoreDB_SrvCloud_Exec_Process_Do_FindMaster(DBModel_Backup ctx, Restore restoreInfo, DirectoryInfo dir, int taskId)
        {
            var proceed = true;

            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "Preparando...", "", false, true);

            FillListFilesStructure(dir.FullName);
            // NoRecovery doubles here as the has-differential flag set in Process_Do.
            if (!restoreInfo.NoRecovery)
            {
                // Sem diferencial
                restoreInfo.Devices.AddDevice(Path.Combine(dir.FullName, ListFiles[0]), DeviceType.File);
            }
            else
            {
                // Verifica se existe o mestre dentro do ZIP do cliente
                var dirMaster = Path.Combine(dir.FullName, "ArquivoMorto", "BkpMestre");

                FillListFilesStructure(dirMaster, true, true);

                // The restore of this customer stops here; only the status and event log record
                // the missing master.
                if (ListMasterFiles == null || !ListMasterFiles.Any())
                {
                    Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_FindMaster: banco de dados mestre não localizado.\n\nCliente: " + dir.Name, EventLogEntryType.Warning);
                    treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "ERRO", "Backup Mestre não localizado. Novo mestre será gerado.", false, true);

                    proceed = false;
                }
                else
                {
                    // Descompacta e restaura o backup mestre do sedex
                    Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_FindMaster: descompactando o backup mestre do cliente " + dir.Name + ".", EventLogEntryType.Information);

                    treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "Descompactando mestre...", "", false, true);

                    treatmentsZip.DecompressFile(dirMaster, ListMasterFiles[0], dir.FullName, treatmentsFiles);

                    // Refaz o backup do diferencial para o dispositivo
                    FillListFilesStructure(dir.FullName, true);
                    restoreInfo.Devices.AddDevice(Path.Combine(dir.FullName, ListMasterFiles[0]), DeviceType.File);
                }
            }

            return proceed;
        }

        /// <summary>
        /// True when any .bak in the folder ends with the differential suffix.
        /// </summary>
        private bool RestoreDB_SrvCloud_Exec_Process_Do_IsHasDiff(DirectoryInfo dir)
        {
            var hasDif = false;
            var allFiles = dir.GetFiles("*.bak");
            foreach (var file in allFiles)
            {
                if (file.Name.EndsWith(CONST_ARQDIF))
                {
                    // Achado o diferencial
                    hasDif = true;
                    break;
                }
            }

            return hasDif;
        }
        /// <summary>
        /// Restores the newest differential over a master restored with NoRecovery. A new Restore
        /// with NoRecovery false brings the database online afterwards. Only the first file in
        /// descending write-time order is added. The first row of ReadFileList goes to the same
        /// Database\&lt;name&gt;.mdf path the master used, and the second row to the .ldf path.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process_Do_RestoreDiff(DBModel_Backup ctx, Server srv, Restore masterRestoreInfo, DirectoryInfo dir, int taskId)
        {
            if (!masterRestoreInfo.NoRecovery)
            {
                return;
            }

            var dbFilePath = Path.Combine(dir.FullName, "Database") + "\\" + masterRestoreInfo.Database + ".";

            var exeTime = Stopwatch.StartNew();

            var difRestore = new Restore
            {
                Action = RestoreActionType.Database,
                NoRecovery = false,
                ReplaceDatabase = masterRestoreInfo.ReplaceDatabase,
                Database = masterRestoreInfo.Database,
                Checksum = true
            };

            // Atualiza referência do arquivo, informando o arquivo diferencial mais recente para o arquivamento de backup
            var lstDif = dir.GetFiles("*.bak").Where(a => a.Name.EndsWith(CONST_ARQDIF)).OrderByDescending(a => a.LastWriteTime);
            foreach (FileInfo x in lstDif)
            {
                difRestore.Devices.AddDevice(x.FullName, DeviceType.File);
                break;
            }

            // ReadFileList asks the server for the logical file names inside the backup, so the
            // device must already be added.
            var dataTableDif = difRestore.ReadFileList(srv);

            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "Restaurando diferencial...", "", false, true);

            difRestore.RelocateFiles.Add(new RelocateFile(dataTableDif.Rows[0]["LogicalName"].ToString(), dbFilePath + "mdf"));
            difRestore.RelocateFiles.Add(new RelocateFile(dataTableDif.Rows[1]["LogicalName"].ToString(), dbFilePath + "ldf"));

            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_RestoreDiff: realizando a restauração do backup diferencial do cliente " + dir.Name + ".", EventLogEntryType.Information);
            difRestore.SqlRestore(srv);
            exeTime.Stop();
            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_RestoreDiff: finalizado a restauração do backup diferencial do cliente " + dir.Name + ".\n" + $"Tempo gasto: {exeTime.Elapsed.Hours:00}:{exeTime.Elapsed.Minutes:00}:{exeTime.Elapsed.Seconds:00}", EventLogEntryType.Information);
        }

        /// <summary>
        /// Reads the logical file names and creates the customer's Database folder, since
        /// relocation targets must exist. The first logical file is mapped to &lt;dbName&gt;.mdf
        /// there, the second to &lt;dbName&gt;.ldf. With NoRecovery set by Process_Do, the database
        /// stays restoring until RestoreDiff runs.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Process_Do_RestoreMaster(Server srv, DBModel_Backup ctx, Restore restoreInfo, DirectoryInfo dir, int taskId)
        {
            var dataTableMaster = restoreInfo.ReadFileList(srv);

            var dirCustDatabase = Path.Combine(dir.FullName, "Database");
            var dbFilePath = dirCustDatabase + "\\" + restoreInfo.Database + ".";

            var exeTime = Stopwatch.StartNew();

            if (!Directory.Exists(dirCustDatabase))
            {
                Directory.CreateDirectory(dirCustDatabase);
            }

            restoreInfo.RelocateFiles.Add(new RelocateFile(dataTableMaster.Rows[0]["LogicalName"].ToString(), dbFilePath + "mdf"));
            restoreInfo.RelocateFiles.Add(new RelocateFile(dataTableMaster.Rows[1]["LogicalName"].ToString(), dbFilePath + "ldf"));

            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_RestoreMaster: realizando a restauração do backup mestre do cliente: " + dir.Name + ".", EventLogEntryType.Information);

            treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "Restaurando mestre...", "", false, true);

            restoreInfo.SqlRestore(srv);
            exeTime.Stop();
            Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_RestoreMaster: restauração do backup mestre do cliente: " + dir.Name + " concluída.\n" + $"Tempo gasto: {exeTime.Elapsed.Hours:00}:{exeTime.Elapsed.Minutes:00}:{exeTime.Elapsed.Seconds:00}", EventLogEntryType.Information);
        }
        /// <summary>
        /// Decompresses every archive in the customer folder into the same folder and returns true
        /// when there was at least one. Names containing "Diferencial" are reported as
        /// differential, all others as master. Decompression errors are not caught here and reach
        /// Process_Do's handler.
        /// </summary>
        private bool RestoreDB_SrvCloud_Exec_Process_Do_UnZip(DBModel_Backup ctx, DirectoryInfo dir, int taskId)
        {
            var unzipSucc = false;

            FillListFilesStructure(dir.FullName, false, true);
            foreach (var zipFile in ListFiles)
            {
                var exeTime = Stopwatch.StartNew();

                var description = zipFile.Contains("Diferencial") ? "diferencial" : "mestre";
                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_UnZip: iniciando descompactação do backup " + description + " do cliente: " + dir.Name, EventLogEntryType.Information);

                treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, dir.Name, "Descompactando " + description + "...", "", false, true);

                treatmentsZip.DecompressFile(dir.FullName, zipFile, dir.FullName, treatmentsFiles);

                exeTime.Stop();
                Events.EventLogTaskId(taskId).WriteEntry("RestoreDB_SrvCloud_Exec_Process_Do_UnZip: finalizado a descompactação do backup " + description + " do cliente: " + dir.Name + "\n" + $"Tempo gasto: {exeTime.Elapsed.Hours:00}:{exeTime.Elapsed.Minutes:00}:{exeTime.Elapsed.Seconds:00}", EventLogEntryType.Information);
                unzipSucc = true;
            }

            return unzipSucc;
        }
        /// <summary>
        /// For each claim row of this task, databases named with the prefix plus the claimed CNPJ
        /// are dropped. Open sessions are killed first because SQL Server refuses to drop a
        /// database in use, and Refresh reloads its state before Drop. Nothing happens when the
        /// task has no claim rows.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_DropDB(DBModel_Backup ctx, int taskId)
        {
            // Drop DB dos clientes que estão em processo de descompressão e/ou restauração por esta task
            var lst = ctx.S005_Processando.Where(a => a.S005_TaskID == taskId).ToList();
            if (lst.Any())
            {
                var svr = new Server(new ServerConnection(new SqlConnection(ctx.Database.Connection.ConnectionString)));
                foreach (S005_Processando item in lst)
                {
                    // Databases are matched by the "DBBeltaDex_VB_" prefix plus the claimed CNPJ.
                    foreach (string dbName in svr.Databases.Cast<Database>().Where(db => db.Name.Equals("DBBeltaDex_VB_" + item.S005_ClienteID)).Select(db => db.Name).ToList())
                    {
                        var db = new Database(svr, dbName);
                        svr.KillAllProcesses(dbName);
                        db.Refresh();
                        db.Drop();
                    }
                }

                svr.ConnectionContext.Disconnect();
            }
        }

        /// <summary>
        /// Clears the start time and server name on every log row this machine marked and saves at
        /// once. Entities already loaded through ctx see the cleared values too.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Mark_Remove(DBModel_Backup ctx)
        {
            foreach (var item in ctx.L001_Log_Restauracao.Where(a => a.L001_Nome_Servidor_Restauracao == Environment.MachineName))
            {
                item.L001_Data_Inicio_Restauracao = null;
                item.L001_Nome_Servidor_Restauracao = null;
            }

            ctx.SaveChanges();
        }

        /// <summary>
        /// Marks the row in memory only; the next SaveChanges on ctx writes it.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_Mark_Set(DBModel_Backup ctx, L001_Log_Restauracao l001)
        {
            l001.L001_Data_Inicio_Restauracao = DateTime.Now;
            l001.L001_Nome_Servidor_Restauracao = Environment.MachineName;
        }

        /// <summary>
        /// TimeSpan.Parse throws FormatException for an interval text it cannot read. From Exec's
        /// finally block that exception reaches RestoreDB_SrvCloud's handler, which logs it and
        /// skips the local save.
        /// </summary>
        private void RestoreDB_SrvCloud_Exec_SetNewSchedule(S001_Parametros s001)
        {
            var nextExecution = TimeSpan.Parse(s001.S001_Intervalo_Restauracao);
            // Days, hours and minutes of the interval are used; for "1.02:30:00" the next run
            // is 1 day 2 h 30 min later, the seconds are dropped.
            s001.S001_Proxima_Execucao = DateTime.Now.AddDays(nextExecution.Days).AddHours(nextExecution.Hours).AddMinutes(nextExecution.Minutes);
        }

        /// <summary>
        /// Concatenates one chunk set into a single file in the customer folder, reads the manifest
        /// into BckInfo, and empties the chunk folder. With isFenteDex the chunks come from
        /// chuncks\mestre or chuncks\diferencial, otherwise from chuncks itself. First() throws
        /// when the folder has no .txt or no matching .chunck.
        /// </summary>
        private void UnifyChuncksFiles(DBModel_Backup ctx, string cnpj, string pathCustomer, bool isFenteDex = false, typeBackupSolicitation type = typeBackupSolicitation.None, int taskId = 0)
        {
            var descricao = type switch
            {
                typeBackupSolicitation.Master => "mestre",
                typeBackupSolicitation.Differential => "diferencial",
                _ => string.Empty
            };

            var pathChuncks = new DirectoryInfo(Path.Combine(pathCustomer, "chuncks", isFenteDex ? descricao : ""));
            if (!pathChuncks.Exists)
            {
                return;
            }

            var exeTime = Stopwatch.StartNew();

            // Obtém o ID dos chuncks baseado no nome do arquivo TXT
            var idChuncks = pathChuncks.GetFiles("*.txt").First().Name.Substring(0, 14);

            var nameFileUnique = pathChuncks.GetFiles("*.chunck").Where(a => a.Name.Contains(idChuncks)).First().Name;
            // The output name is the text after "_part_" with ".chunck" removed; a chunk named
            // "7_X_part_file.zip.chunck" is written into "file.zip".
            var prefixPartBck = nameFileUnique.IndexOf("_part_", StringComparison.Ordinal) + 6;
            var nameFileAssembled = Path.Combine(pathCustomer, nameFileUnique.Substring(prefixPartBck).Replace(".chunck", ""));

            // Chunks are joined by their numeric index, the number before the first underscore.
            var files = pathChuncks.GetFiles("*.chunck").Where(a => a.Name.Contains(idChuncks)).OrderBy(a => int.Parse(a.Name.Substring(0, a.Name.IndexOf("_", StringComparison.Ordinal))));

            Events.EventLogTaskId(taskId).WriteEntry("UnifyChuncksFiles: gerando arquivo ZIP com base nos arquivos CHUNCKS do cliente: " + cnpj, EventLogEntryType.Information);

            // FileMode.Create overwrites a file of the same name left by an earlier run.
            using (var destinationStream = new FileStream(nameFileAssembled, FileMode.Create))
            {
                foreach (var fileInfo in files)
                {
                    // Indices start at zero, so progress shows index + 1. For index 4 of 10 chunks
                    // the status is "Montando ZIP (50 %) 5 de 10", with Math.Truncate dropping
                    // fractions.
                    var numberChunck = int.Parse(fileInfo.Name.Substring(0, fileInfo.Name.IndexOf("_", StringComparison.Ordinal))) + 1;

                    var file = File.ReadAllBytes(fileInfo.FullName);
                    destinationStream.Write(file, 0, file.Length);

                    if (!isFenteDex)
                    {
                        treatmentsOthers.SaveCustomerLOG(ctx, treatmentsFiles, cnpj, $"Montando ZIP ({Math.Truncate((numberChunck / (double)files.Count()) * 100)} %) {numberChunck} de {files.Count()}", "", false, true);
                    }
                }
            }

            // The manifest is read before DeleteAllFiles clears the chunk folder, which would
            // remove it.
            BckInfo = UnifyChuncksFiles_GetBackupInfo(pathChuncks);

            treatmentsFiles.DeleteAllFiles(pathChuncks.FullName);

            exeTime.Stop();
            Events.EventLogTaskId(taskId).WriteEntry("UnifyChuncksFiles: arquivo ZIP gerado com sucesso do cliente: " + cnpj + "\n" + $"Tempo gasto: {exeTime.Elapsed.Hours:00}:{exeTime.Elapsed.Minutes:00}:{exeTime.Elapsed.Seconds:00}", EventLogEntryType.Information);
        }

        /// <summary>
        /// Parses the "tag: value" lines of the first .txt into a BackupInfo. Lines split on CRLF
        /// only, and each value is the second piece after splitting on ": ", so "Tempo de Backup:
        /// 00:05:10" keeps "00:05:10". Dates use pt-BR rules, day before month. With no .txt the
        /// result is null; a missing tag throws at its lookup, returning only the earlier tags
        /// filled.
        /// </summary>
        private BackupInfo UnifyChuncksFiles_GetBackupInfo(DirectoryInfo diretorio)
        {
            BackupInfo resultado = null;

            try
            {
                var fileInfo = diretorio.GetFiles("*.txt").First();
                if (fileInfo != null)
                {
                    resultado = new BackupInfo();
                    var linhas = File.ReadAllText(fileInfo.FullName).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    string[] tags = new string[] { "CNPJ do Cliente: ", "Fantasia: ", "Caminho Chuncks: ", "Tamanho do Chunk para Upload: ", "Data Ultimo Mestre: ", "Data Ultimo Backup: ", "Data Proximo Backup: ", "Quantidade Total de Chuncks: ", "Tempo de Backup: ", "Tempo de Compactaçãos: ", "Nome do Arquivo: ", "Hash SHA256: " };
                    for (int i = 0; i < tags.Length; i++)
                    {
                        string tag = tags[i];

                        var valor = linhas.FirstOrDefault(a => a.Contains(tag)).Split(new string[] { ": " }, StringSplitOptions.RemoveEmptyEntries)[1];
                        if (valor != null)
                        {
                            switch (tag)
                            {
                                case "CNPJ do Cliente: ":
                                    resultado.CnpjCliente = valor;
                                    break;

                                case "Fantasia: ":
                                    resultado.Fantasia = valor;
                                    break;

                                case "Caminho Chuncks: ":
                                    resultado.CaminhoChuncks = valor;
                                    break;

                                case "Tamanho do Chunk para Upload: ":
                                    resultado.TamanhoChuncks = valor;
                                    break;

                                case "Data Ultimo Mestre: ":
                                    resultado.DataUltimoMestre = DateTime.Parse(valor, CultureInfo.CreateSpecificCulture("pt-BR"));
                                    break;

                                case "Data Ultimo Backup: ":
                                    resultado.DataUltimoBackup = DateTime.Parse(valor, CultureInfo.CreateSpecificCulture("pt-BR"));
                                    break;

                                case "Data Proximo Backup: ":
                                    resultado.DataProximoBackup = DateTime.Parse(valor, CultureInfo.CreateSpecificCulture("pt-BR"));
                                    break;

                                case "Quantidade Total de Chuncks: ":
                                    resultado.QuantidadeChuncks = long.Parse(valor);
                                    break;

                                case "Tempo de Backup: ":
                                    resultado.TempoBackup = valor;
                                    break;

                                case "Tempo de Compactaçãos: ":
                                    resultado.TempoCompactacao = valor;
                                    break;

                                case "Nome do Arquivo: ":
                                    resultado.NomeArquivo = valor;
                                    break;

                                case "Hash SHA256: ":
                                    resultado.Hash = valor;
                                    break;
                            }
                        }
                    }
                }
            }
            catch { }

            return resultado;
        }
    }
}
