/*
 * Runs a background update client. Timers periodically report local database, service and
 * equipment details to a REST server. Every twenty minutes the client asks that server for new
 * releases, keeps their metadata in an Entity Framework context, downloads each attachment in
 * fixed-size chunks, then joins and MD5-checks them. Initialize must run before StartTask, because
 * it sets the database initializer and builds the self-update helper that StartTask starts. The
 * client identifier sent to the server comes from UpdateServiceConnectionString, which validates
 * each configured database's company with the server and writes the outcome back into its Empresa
 * table. A static lock makes overlapping update ticks skip instead of running side by side.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Helpers;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.UpdateService;
using FenteDex.Update.Client.Model;
using Timer = System.Threading.Timer;

#endregion

namespace FenteDex.Update.Client.ViewModel
{
    /// <summary>
    /// dbContext, Settings, ConnectionString and LogEventos are used here but not declared in this
    /// class, so they come through BaseController. State declared here is the static lock, the
    /// three static timers and the per-instance self-update helper.
    /// </summary>
    public class UpdateScheduler : BaseController
    {
        #region Constructors

        public UpdateScheduler()
        {
            // The event source is registered under LOG_NAME only when that log is absent, so every
            // later WriteEntry call has a source to write under.
            if (!EventLog.Exists(LOG_NAME)) EventLog.CreateEventSource(new EventSourceCreationData(LOG_SOURCE, LOG_NAME));

            // The log is opened on the local machine and bound to LOG_SOURCE; all progress and
            // error messages in this class go through this one instance.
            LogEventos = new EventLog(LOG_NAME, Environment.MachineName, LOG_SOURCE);
            // Mono's event log has no overflow policy and throws NotSupportedException.
            try { LogEventos.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
            LogEventos.Source = LOG_SOURCE;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each timer has a zero due time, so all three callbacks fire at once on their own pool
        /// threads and then repeat: the daily report, the per-minute service report and the
        /// 20-minute update check. The self-update helper starts only if Initialize has already
        /// built it; otherwise the null-conditional call does nothing.
        /// </summary>
        public void StartTask()
        {
            // The timer is kept in a static field because a System.Threading.Timer that is no
            // longer referenced can be garbage-collected and stop firing.
            _updateInfoTimer = new Timer(UpdateInfoToFenteDex, null, TimeSpan.FromMinutes(0), TimeSpan.FromDays(1));
            _updateInfoServiceTimer = new Timer(UpdateInfoServices, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(1));
            _threadingTimer = new Timer(DoWork, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(20));
            LogEventos.WriteEntry("Serviço inicializado!");
            _selfUpdate?.StartTask();
        }

        /// <summary>
        /// Both fields are set only by StartTask, so calling this first throws
        /// NullReferenceException. Setting them to null lets StartTask create fresh timers later.
        /// </summary>
        public void StopTask()
        {
            _updateInfoTimer.Dispose();
            _updateInfoTimer = null;
            _threadingTimer.Dispose();
            _threadingTimer = null;
        }

        /// <summary>
        /// The base initialization runs first. The initializer then drops and recreates the local
        /// database whenever the entity model changes. The throwaway Any() query makes that check
        /// happen now rather than on the first query inside DoWork.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Database.SetInitializer(new DropCreateDatabaseIfModelChanges<DbModel>());
            dbContext.S001_Releases.Any();
            try
            {
                // The stored password is decrypted with Cripto and then encrypted again with
                // TsCripto. The self-update connection string therefore carries the TsCripto form,
                // the same one UpdateServiceConnectionString builds.
                var tsEncryptedPwd = TsCripto.Encriptar(Cripto.DoDecryption(Settings.Pwd));
                var updateconnString = "Data Source=" + Settings.ServerName + ";User ID=" + Settings.UserId + ";Password=" +
                                       tsEncryptedPwd;

                _selfUpdate = new SelftUpdate("US", LOG_NAME, updateconnString, CONST_CurrentServiceBuild);
            }
            catch (WrongSGVersionException versionException)
            {
                // Only the message survives the rethrow; the specific exception type and its stack
                // are lost to the caller of Initialize.
                throw new Exception(versionException.Message);
            }
        }

        /// <summary>
        /// Checks the server for releases, then stores, downloads and verifies them. Web failures
        /// are retried, and any other exception is logged rather than passed to the timer thread.
        /// </summary>
        public void DoWork(object stateObj)
        {
            // TryEnter does not block. If an earlier tick still holds the lock, for example during
            // a long download or a retry sleep, this tick returns at once. Because the early
            // return sits before the try, it never reaches the Monitor.Exit in finally.
            if (!Monitor.TryEnter(Locker))
                return;

            // Counts WebException failures. It is reset to 1 after each update finishes, so the
            // ten-attempt budget applies to each update rather than to the whole run.
            var itr = 1;
            var evalTimeChrono = DateTime.MinValue;
            try
            {
                // Ends only through a break (success, a null update list, or a restart) or through
                // an exception.
                do
                {
                    try
                    {
                        var restart = false;
                        // SQL errors inside UpdateInfo's queries are not caught there. They reach
                        // the outer catch here, which logs them and ends this run before the
                        // server is contacted.
                        UpdateInfo();
                        Console.WriteLine("Execução de trabalho: " + DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"));
                        LogEventos.WriteEntry("Iniciando a busca por novas atualizações!", EventLogEntryType.Information);
                        var updateStart = DateTime.Now;

                        LogEventos.WriteEntry("Conectando-se ao servidor da FenteDex!", EventLogEntryType.Information);
                        // The result is a semicolon-joined list of the client identifiers the
                        // server accepted. It is empty when none were accepted, and it is still
                        // passed to the server as-is.
                        var updateConnectionString = UpdateServiceConnectionString();
                        var newUpdates = RestHelper.GetResponse<List<NewUpdateInfo>>(Settings.ServerUri, "hasnewupdate/",
                            updateConnectionString);

                        // A null response ends the run without the closing UpdateInfo call or the
                        // elapsed-time entry.
                        if (newUpdates == null)
                            break;

                        if (newUpdates.Any())
                        {
                            LogEventos.WriteEntry($"{newUpdates.Count} atualização(ões) encontrada(s)!", EventLogEntryType.Information);

                            foreach (var nUpdate in newUpdates)
                            {
                                LogEventos.WriteEntry($"Verificando atualização com id: {nUpdate.UpdateId}...", EventLogEntryType.Information);
                                // If the release is already stored locally, fetching its metadata
                                // is skipped and the code goes straight to resuming the chunk
                                // download.
                                var release = dbContext.S001_Releases.FirstOrDefault(r => r.S001_Id.Equals(nUpdate.UpdateId));

                                // First, other stored releases of the announced product are
                                // removed and saved. After the full update arrives, every stored
                                // release of upd.ProductId is also queued for removal, since that
                                // id can differ from nUpdate.ProductId. That second removal is
                                // committed together with the new release.
                                if (release == null)
                                {
                                    //remove old lower updates for same product
                                    dbContext.S001_Releases.RemoveRange(dbContext.S001_Releases.Where(r =>
                                        r.S001_ProductId.Equals(nUpdate.ProductId) && r.S001_Id != nUpdate.UpdateId));
                                    dbContext.SaveChanges();

                                    LogEventos.WriteEntry($"Obtendo dados da atualização com id: {nUpdate.UpdateId}...", EventLogEntryType.Information);
                                    var upd = RestHelper.GetResponse<UpdateInfo>(Settings.ServerUri, "getupdate",
                                        $"?clientid={updateConnectionString}&updateid={nUpdate.UpdateId}");

                                    dbContext.S001_Releases.RemoveRange(
                                        dbContext.S001_Releases.Where(e => e.S001_ProductId.Equals(upd.ProductId)));

                                    // DeliveryDate records the local time at which the metadata
                                    // was saved, not a value from the server.
                                    release = new S001_Release
                                    {
                                        S001_Id = upd.Id,
                                        S001_Build = upd.Build,
                                        S001_Version = upd.Version,
                                        S001_DeliveryDate = DateTime.Now,
                                        S001_ProductId = upd.ProductId
                                    };

                                    // For Build Version (Convert 'Tech Service' to 'Tech POS')
                                    if (upd.ProductId == Guid.Parse("F71400C8-6A16-407A-9ACA-163668A40FE1"))
                                        release.S001_ProductId = Guid.Parse("F71400C8-6A16-407A-9ACA-163668A40999");

                                    // Each server attachment becomes a local row. Its MD5 and size
                                    // are kept so chunk downloads can be resumed and checked
                                    // later.
                                    foreach (var attach in upd.UpdateAttachments)
                                    {
                                        var att = new S002_ReleasesAttachment
                                        {
                                            S001_Id = upd.Id,
                                            S002_Id = attach.Id,
                                            S002_Name = attach.FileName,
                                            S002_IsExecutable = attach.IsExecutable,
                                            S002_Ziped = attach.Ziped,
                                            S002_AttachmentMD5 = attach.Md5,
                                            S002_CommandLine = attach.Parameters,
                                            S002_Size = attach.Size
                                        };

                                        // If the server sent no stream, or an empty one,
                                        // S002_Attachment stays unset here. It is filled after the
                                        // chunks are joined and pass the MD5 check.
                                        if (attach.File?.Length > 0)
                                            att.S002_Attachment = attach.File.ReadToEnd();

                                        release.S002_Releases_Attachments.Add(att);
                                    }

                                    dbContext.S001_Releases.Add(release);
                                    LogEventos.WriteEntry($"Dados da atualização com id: {nUpdate.UpdateId} obtidos com sucesso!",
                                        EventLogEntryType.Information);
                                    // One SaveChanges commits the queued removals and the new
                                    // release together with its attachments.
                                    dbContext.SaveChanges();
                                }

                                LogEventos.WriteEntry($"Iniciando o download dos anexos da atualização com id: {nUpdate.UpdateId}...");
                                foreach (var attach in release.S002_Releases_Attachments)
                                {
                                    // The starting offset stays 0 unless an earlier run left
                                    // chunks for this attachment.
                                    long pos = 0;
                                    // Size is shown in megabytes with three decimals; for example,
                                    // 3,145,728 bytes gives 3.000, with separators set by the
                                    // current culture.
                                    var size = ((double) attach.S002_Size / BytesToMegaBytes).ToString("#,##0.000");

                                    LogEventos.WriteEntry("Verificando se existem partes para o anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size + "...",
                                        EventLogEntryType.Information);
                                    // Finds the stored chunk with the highest position for this
                                    // attachment. That position tells how far an earlier run got.
                                    var lastChunk =
                                        dbContext.S003_ReleaseChuncks.OrderByDescending(c => c.S003_Position).FirstOrDefault(c => c.S002_Id == attach.S002_Id);

                                    // With a stored chunk below the total size, the download
                                    // resumes from its position. At or above the total size,
                                    // nothing is fetched. With no chunk at all, a blank chunk with
                                    // position 0 makes the check below start from the beginning.
                                    if (lastChunk != null)
                                    {
                                        if (lastChunk.S003_Position < attach.S002_Size)
                                        {
                                            pos = lastChunk.S003_Position;
                                            LogEventos.WriteEntry(
                                                $"Partes para o anexo: {attach.S002_Name}, tamanho total (Mb):{size} encontradas, buscando a partir da posição {pos}...",
                                                EventLogEntryType.Information);
                                        }
                                        else
                                        {
                                            LogEventos.WriteEntry(
                                                "Todas as partes para o anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size +
                                                " estão disponíveis...",
                                                EventLogEntryType.Information);
                                        }
                                    }
                                    else
                                    {
                                        lastChunk = new S003_ReleaseChuncks();
                                    }

                                    if (lastChunk.S003_Position < attach.S002_Size)
                                    {
                                        LogEventos.WriteEntry("Iniciando o download das partes do anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size + "...",
                                            EventLogEntryType.Information);
                                        // The offset is advanced and clamped before each request,
                                        // so the position sent is the end of the wanted chunk.
                                        // Example: size 150,000 and BufferSize 65,536 give
                                        // requests at 65,536, 131,072 and 150,000.
                                        while (pos < attach.S002_Size)
                                        {
                                            pos += BufferSize;
                                            if (pos > attach.S002_Size)
                                                pos = attach.S002_Size;

                                            LogEventos.WriteEntry(
                                                "Baixando partes do anexo: " + attach.S002_Name + ", " + ((double) pos / BytesToMegaBytes).ToString("#,##0.000") +
                                                " de " +
                                                size + " Mb...",
                                                EventLogEntryType.Information);

                                            // Marks the start of this single chunk request; it is
                                            // used only for the elapsed-seconds log entry below.
                                            evalTimeChrono = DateTime.Now;

                                            var att = RestHelper.GetResponse<AttachChunck>(Settings.ServerUri, "getupdatechunck",
                                                $"?clientid={updateConnectionString}&attachid={attach.S002_Id}&chunckposition={pos}");

                                            LogEventos.WriteEntry(
                                                "Baixado partes do anexo: " + attach.S002_Name + ", " + ((double) pos / BytesToMegaBytes).ToString("#,##0.000") +
                                                " de " + size + " Mb...\n" +
                                                $"\nTempo total em segundos:{DateTime.Now.Subtract(evalTimeChrono).TotalSeconds}", EventLogEntryType.Information);

                                            // A null chunk sets restart and leaves the chunk loop.
                                            // The restart flag then breaks the attachment, update
                                            // and retry loops in turn. The next tick resumes from
                                            // the chunks already saved.
                                            if (att != null)
                                            {
                                                attach.S003_ReleaseChuncks.Add(new S003_ReleaseChuncks
                                                {
                                                    S002_Id = att.AttachId,
                                                    S003_Id = att.Id,
                                                    S003_Data = att.Data,
                                                    S003_Position = att.Position
                                                });
                                                // Saving after every chunk keeps progress in the
                                                // database, so an interrupted download resumes from
                                                // the last stored position.
                                                dbContext.SaveChanges();
                                            }
                                            else
                                            {
                                                restart = true;
                                                break;
                                            }
                                        }

                                        if (restart)
                                            break;

                                        LogEventos.WriteEntry("Download do anexo " + attach.S002_Name + " concluído com sucesso!", EventLogEntryType.Information);
                                    }

                                    LogEventos.WriteEntry("Iniciando a validação das partes para o anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size + "!",
                                        EventLogEntryType.Information);
                                    // Chunks are joined in position order, no matter which run
                                    // downloaded them, before the whole attachment is hashed.
                                    using (var attachmentStream = new MemoryStream())
                                    {
                                        pos = 0;

                                        foreach (var chunck in attach.S003_ReleaseChuncks
                                                     .OrderBy(c => c.S003_Position))
                                        {
                                            attachmentStream.Write(chunck.S003_Data, 0, chunck.S003_Data.Length);
                                        }

                                        var attachmentData = attachmentStream.ReadToEnd();
                                        // The hash is written as lower-case hex with no hyphens.
                                        // The comparison below is an exact string match, so the
                                        // stored MD5 must use the same form.
                                        var dataMd5 = BitConverter.ToString(MD5.Create().ComputeHash(attachmentData)).Replace("-", "").ToLower();

                                        if (attach.S002_AttachmentMD5 == dataMd5)
                                        {
                                            // On a match, the joined bytes become the attachment
                                            // content, and the product id substituted during the
                                            // metadata fetch is swapped back to the original
                                            // value.
                                            attach.S002_Attachment = attachmentData;

                                            if (attach.S001_Release.S001_ProductId == new Guid("F71400C8-6A16-407A-9ACA-163668A40999"))
                                                attach.S001_Release.S001_ProductId = new Guid("F71400C8-6A16-407A-9ACA-163668A40FE1");

                                            dbContext.SaveChanges();

                                            LogEventos.WriteEntry(
                                                "Validação das partes para o anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size +
                                                " feita com SUCESSO\n" +
                                                "Arquivo disponibilizado para distribuição!", EventLogEntryType.Information);
                                        }
                                        else
                                        {
                                            // On a mismatch, the whole release is removed and the
                                            // remaining attachments are skipped. Restart is not
                                            // set, so the loop goes on to the next update. Because
                                            // the release is no longer stored, a later run fetches
                                            // it again from scratch.
                                            dbContext.S001_Releases.Remove(release);
                                            dbContext.SaveChanges();
                                            LogEventos.WriteEntry(
                                                "Validação das partes para o anexo: " + attach.S002_Name + ", tamanho total (Mb):" + size +
                                                " NÃO OBTEVE SUCESSO\n" +
                                                "Todas as partes foram removidas!", EventLogEntryType.Information);
                                            break;
                                        }
                                    }
                                }

                                if (restart)
                                    break;

                                LogEventos.WriteEntry($"Download dos anexos da atualização com id: {nUpdate.UpdateId} concluído com sucesso!",
                                    EventLogEntryType.Information);
                                // A completed update restores the full retry budget for the next
                                // one.
                                itr = 1;
                            }
                        }

                        if (restart)
                            break;

                        // Builds the elapsed time from its non-zero parts. For example, 1 hour, 0
                        // minutes and 5 seconds gives "1 hora(s) e 5 segundo(s) ". Under one
                        // second, the text is empty.
                        var totalTime = DateTime.Now.Subtract(updateStart);
                        var sbl = new StringBuilder();
                        if (totalTime.Days > 0) sbl.Append($"{totalTime.Days} dia(s) ");
                        if (totalTime.Hours > 0) sbl.Append($"{totalTime.Hours} hora(s) ");
                        if (totalTime.Minutes > 0) sbl.Append($"{totalTime.Minutes} minuto(s) ");
                        if (totalTime.Seconds > 0) sbl.Append($"{(sbl.Length > 0 ? "e" : string.Empty)} {totalTime.Seconds} segundo(s) ");

                        if (sbl.Length > 0)
                            LogEventos.WriteEntry($"Processo de busca de atualização(ões) concluído com sucesso! \nTempo total :{sbl}",
                                EventLogEntryType.Information);
                        else
                            LogEventos.WriteEntry($"Processo de busca de atualização(ões) concluído com sucesso! \nTempo total :{sbl}",
                                EventLogEntryType.Information);

                        //Esse método tem que ser chamado por último, pois se o Dba estiver com a opção "Recliclar o pool de aplicações quando o agendador do IIS for iniciado" habilitado, o processo não terá sequência.
                        UpdateInfo();
                        // Success ends the retry loop.
                        break;
                    }
                    catch (WebException webex)
                    {
                        // The counter is raised before the check, so the first failure logs 2/10.
                        // Failures 1 to 9 each sleep 10 seconds and loop again, and the tenth
                        // throws. The sleep holds the lock, so timer ticks during that time are
                        // skipped.
                        itr++;
                        if (itr <= 10)
                        {
                            LogEventos.WriteEntry($"Erro ao tentar obter atualizações!\nIteração: {itr}/10\n\n{webex.FullMessage()}",
                                EventLogEntryType.Error);
                            Thread.Sleep(1000 * 10);
                        }
                        else
                        {
                            // The wrapped exception is caught by the outer handler just below and
                            // logged, so it never reaches the timer thread.
                            throw new Exception("Erro ao tentar obter atualizações!", webex);
                        }
                    }
                } while (true);
            }
            catch (Exception ex)
            {
                LogEventos.WriteEntry("Ocorreu um erro ao tentar obter atualizações!\n\n" + ex.FullMessage(), EventLogEntryType.Error);
            }
            finally
            {
                // Runs on every path after TryEnter succeeded, so the lock is released even when
                // the run ends with an error.
                Monitor.Exit(Locker);
            }
        }

        /// <summary>
        /// The per-minute callback only passes the work on; the timer state argument is ignored.
        /// </summary>
        public void UpdateInfoServices(object obj)
        {
            ServiceInfo.AtualizaInformacoesServico();
        }

        /// <summary>
        /// Each call handles its own exceptions, so a failure in the SQL Server report does not
        /// stop the equipment report.
        /// </summary>
        public void UpdateInfoToFenteDex(object obj)
        {
            UpdateInfoSqlServer();
            UpdateInfoConcentrator();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Once for each configured database, sends the first Empresa row together with one module
        /// describing the SQL Server instance itself. The row values go to the same endpoint
        /// UpdateInfo uses. If the table has no rows, a SystemInfo with default values is still
        /// posted.
        /// </summary>
        private void UpdateInfoSqlServer()
        {
            try
            {
                foreach (var connString in ConnectionString)
                {
                    var systemInfo = new SystemInfo();
                    using (var conn = new SqlConnection(connString))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT TOP(1) CNPJ, LastUpdate_ID, VersaoConveniencia, CRT FROM Empresa";
                            var dbReader = cmd.ExecuteReader();
                            if (dbReader.Read())
                            {
                                systemInfo.Clientid = dbReader["CNPJ"].ToString().RemoveIlegalChars();
                                systemInfo.Build = Convert.ToInt32(dbReader["LastUpdate_ID"]);
                                // A bit column's ToString gives "True" or "False". A NULL gives an
                                // empty string, which makes bool.Parse throw; the outer catch then
                                // stops the remaining databases.
                                systemInfo.IsConveniencia = bool.Parse(dbReader["VersaoConveniencia"].ToString());
                                systemInfo.ProductId = "F71400C8-6A16-407A-9ACA-163668A40FE1";
                                systemInfo.ClientCrt = Convert.ToInt32(dbReader["CRT"]);
                            }
                        }

                        // The major version is the text before the first dot: "10.50.4000.0" gives
                        // index 2, then "10", then 10. A null ServerVersion falls back to "0",
                        // which maps to the generic name.
                        var indexOf = conn.ServerVersion?.IndexOf(".") ?? 0;
                        var majorVersion = int.Parse((conn.ServerVersion?.Substring(0, indexOf)) ?? "0");

                        systemInfo.Modules.Add(new ModuleInfo
                        {
                            Name = GetSqlVersion(majorVersion),
                            Version = conn.ServerVersion,
                            MachineName = Environment.MachineName,
                            IsDisabled = false,
                            GuidProduct = null
                        });

                        try
                        {
                            LogEventos.WriteEntry(JsonConvert.SerializeObject(systemInfo));
                            LogEventos.WriteEntry("Conectando-se ao servidor da FenteDex para atualização as informações de modulos!",
                                EventLogEntryType.Information);

                            // The summary is logged only when the server returns true; false is
                            // not logged.
                            if (RestHelper.PostResponse<bool>(Settings.ServerUri, "updateclientmodulesinfo", systemInfo))
                            {
                                var sb = new StringBuilder();
                                sb.AppendLine("Informações dos Modulos atualizadas com sucesso!");
                                sb.AppendLine();
                                sb.AppendLine(new string('=', 49));

                                foreach (var info in systemInfo.Modules)
                                {
                                    sb.AppendFormat(
                                        "Nome...............: {0}\nVersão.............: {1}\nEstação............: {2}\nDesativado?.........: {3}\n",
                                        info.Name,
                                        info.Version,
                                        info.MachineName,
                                        info.IsDisabled ? "Sim" : "Não");
                                    sb.AppendLine(new string('=', 49));
                                }

                                sb.AppendFormat("Build do BeltaDex: {0}", systemInfo.Build);

                                LogEventos.WriteEntry(sb.ToString(), EventLogEntryType.Information);
                            }
                        }
                        catch (FaultException ex)
                        {
                            LogEventos.WriteEntry(ex.Reason.ToString(), EventLogEntryType.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogEventos.WriteEntry("Não foi possível atualizar as informações sobre o sql server. \n" + ex.FullMessage(),
                    EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Once for each database, sends one Concentrator per C027_Automacoes row, each carrying
        /// the company CNPJ from a subquery. The subquery must return a single row, or the query
        /// fails. The list is posted even when it is empty.
        /// </summary>
        private void UpdateInfoConcentrator()
        {
            try
            {
                foreach (var connString in ConnectionString)
                {
                    var concentratorList = new List<Concentrator>();
                    using (var conn = new SqlConnection(connString))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            // C027_Firmware is selected as an empty literal, so every firmware
                            // version sent is an empty string.
                            cmd.CommandText = @"SELECT 
	                                                (SELECT CNPJ FROM Empresa) as CNPJ,
	                                                C027_IdTipoAutomacao, 
	                                                C027_IdModeloAutomacao, 
	                                                C027_IdTipoComunicacao,
                                                    C027_Desativado,
                                                    '' as C027_Firmware
                                                FROM
	                                                C027_Automacoes";

                            var dbReader = cmd.ExecuteReader();
                            while (dbReader.Read())
                            {
                                // These direct casts throw InvalidCastException on NULL columns.
                                // The outer catch then logs the error and skips the remaining
                                // databases.
                                var concentrator = new Concentrator
                                {
                                    ClientCnpj = dbReader["CNPJ"].ToString(),
                                    AutomationType = (int) dbReader["C027_IdTipoAutomacao"],
                                    AutomationCommunicationType = (int) dbReader["C027_IdTipoComunicacao"],
                                    AutomationModel = (int) dbReader["C027_IdModeloAutomacao"],
                                    IsDesativado = (bool) dbReader["C027_Desativado"],
                                    AutomationFirmwareVersion = dbReader["C027_Firmware"].ToString()
                                };
                                concentratorList.Add(concentrator);
                            }
                        }

                        try
                        {
                            LogEventos.WriteEntry("Conectando-se ao servidor da FenteDex para atualização as informações da concentradora!",
                                EventLogEntryType.Information);

                            LogEventos.WriteEntry(JsonConvert.SerializeObject(concentratorList));

                            if (RestHelper.PostResponse<bool>(Settings.ServerUri, "updateclientconcentrator", concentratorList))
                            {
                                LogEventos.WriteEntry("Informações de equipamentos atualizadas com sucesso!", EventLogEntryType.Information);
                            }
                            else
                            {
                                LogEventos.WriteEntry("Update equipamentos - Erro interno no servidor!", EventLogEntryType.Error);
                            }
                        }
                        catch (FaultException ex)
                        {
                            LogEventos.WriteEntry(ex.Reason.ToString(), EventLogEntryType.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogEventos.WriteEntry("Não foi possível atualizar as informações sobre a concentradora. \n" + ex.FullMessage(),
                    EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Like UpdateInfoSqlServer, but the modules are read from S043_Servicos instead of
        /// describing the server. The query steps have no try, so their errors reach DoWork.
        /// </summary>
        private void UpdateInfo()
        {
            foreach (var connString in ConnectionString)
            {
                var systemInfo = new SystemInfo();
                using (var conn = new SqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT TOP(1) CNPJ, LastUpdate_ID, VersaoConveniencia, CRT FROM Empresa";
                        var dbReader = cmd.ExecuteReader();
                        if (dbReader.Read())
                        {
                            systemInfo.Clientid = dbReader["CNPJ"].ToString().RemoveIlegalChars();
                            systemInfo.Build = Convert.ToInt32(dbReader["LastUpdate_ID"]);
                            systemInfo.IsConveniencia = bool.Parse(dbReader["VersaoConveniencia"].ToString());
                            systemInfo.ProductId = "F71400C8-6A16-407A-9ACA-163668A40FE1";
                            systemInfo.ClientCrt = Convert.ToInt32(dbReader["CRT"]);
                        }
                    }

                    using (var cmd = conn.CreateCommand())
                    {
                        var sb = new StringBuilder();
                        sb.Append("SELECT s.S043_Servico, s.S043_Versao, s.S043_Estacao, s.S043_IsDesativado, S043_ProductId ");
                        sb.Append("FROM S043_Servicos s");
                        cmd.CommandText = sb.ToString();
                        var dbReader = cmd.ExecuteReader();
                        while (dbReader.Read())
                        {
                            systemInfo.Modules.Add(new ModuleInfo
                            {
                                Name = dbReader["S043_Servico"].ToString(),
                                Version = dbReader["S043_Versao"].ToString(),
                                MachineName = dbReader["S043_Estacao"].ToString(),
                                IsDisabled = bool.Parse(dbReader["S043_IsDesativado"].ToString()),
                                GuidProduct = dbReader["S043_ProductId"].ToString()
                            });
                        }
                    }

                    // Databases with no service rows are skipped without contacting the server.
                    if (systemInfo.Modules.Count <= 0) continue;
                    try
                    {
                        LogEventos.WriteEntry(JsonConvert.SerializeObject(systemInfo));
                        LogEventos.WriteEntry("Conectando-se ao servidor da FenteDex para atualização as informações de modulos!",
                            EventLogEntryType.Information);
                        if (RestHelper.PostResponse<bool>(Settings.ServerUri, "updateclientmodulesinfo", systemInfo, "", false, "", "", "", true))
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine("Informações dos Modulos atualizadas com sucesso!");
                            sb.AppendLine();
                            sb.AppendLine(new string('=', 49));

                            foreach (var info in systemInfo.Modules)
                            {
                                sb.AppendFormat(
                                    "Nome...............: {0}\nVersão.............: {1}\nEstação............: {2}\nDesativado?.........: {3}\n",
                                    info.Name,
                                    info.Version,
                                    info.MachineName,
                                    info.IsDisabled ? "Sim" : "Não");
                                sb.AppendLine(new string('=', 49));
                            }

                            sb.AppendFormat("Build do BeltaDex: {0}", systemInfo.Build);

                            LogEventos.WriteEntry(sb.ToString(), EventLogEntryType.Information);
                        }
                    }
                    catch (FaultException ex)
                    {
                        LogEventos.WriteEntry(ex.Reason.ToString(), EventLogEntryType.Error);
                    }
                    catch (Exception ex)
                    {
                        LogEventos.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                    }
                }
            }
        }


        /// <summary>
        /// Builds the client-id string used by every update request. For each database it reads the
        /// company CNPJ and asks the server to validate it. Results -5 to 0 mark the company as
        /// expired. A result of 1 adds the CNPJ once, and any other result only updates the stored
        /// connection. Two accepted CNPJs give "111;222", and none give an empty string.
        /// </summary>
        private string UpdateServiceConnectionString()
        {
            var aux = new List<string>();
            foreach (var connString in ConnectionString)
            {
                // Built from Settings alone, so it is the same for every database; the password is
                // again decrypted and encrypted with TsCripto.
                var updateConnString =
                    $"Provider=SQLNCLI.1;Password={TsCripto.Encriptar(Cripto.DoDecryption(Settings.Pwd))};Persist Security Info=False;User ID={Settings.UserId};Initial Catalog={Settings.InitialCatalog};Data Source={Settings.ServerName}";

                using (var conn = new SqlConnection(connString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT TOP(1) CNPJ, Data_Expiração FROM Empresa";
                        var dbReader = cmd.ExecuteReader();
                        // A database with no Empresa row is skipped; continue still disposes the
                        // command and the connection.
                        if (!dbReader.Read())
                            continue;

                        var clientId = dbReader["CNPJ"].ToString().RemoveIlegalChars();

                        // The reader is closed before the same command runs updates, since the
                        // connection cannot run another command while a reader is open on it.
                        if (!dbReader.IsClosed)
                            dbReader.Close();

                        LogEventos.WriteEntry("Validando o cliente!", EventLogEntryType.Information);
                        var validateResult = RestHelper.GetResponse<int>(Settings.ServerUri, "validateclient/", clientId, "", "", "", "", true);
                        switch (validateResult)
                        {
                            case -5:
                            case -4:
                            case -3:
                            case -2:
                            case -1:
                            case 0:
                                cmd.CommandText = "UPDATE Empresa SET Data_Expiração = '', Expirou = 1 WHERE CNPJ = @cnpj";
                                cmd.Parameters.Clear();
                                // If ToCpfCnpj returns null, the WHERE compares against an empty
                                // string.
                                cmd.Parameters.AddWithValue("@cnpj", clientId.ToCpfCnpj() ?? string.Empty);
                                cmd.ExecuteNonQuery();
                                LogEventos.WriteEntry($"O processo de validação não foi bem sucedido! \nCódigo de retorno ({validateResult})",
                                    EventLogEntryType.Warning);
                                break;
                            case 1:
                                // Keeps the list free of repeats when several databases share a
                                // CNPJ.
                                if (!aux.Contains(clientId))
                                    aux.Add(clientId);
                                break;
                        }

                        // Runs whatever the validation result, so every company row gets the
                        // current update connection string.
                        cmd.CommandText = "UPDATE Empresa SET tsus_connection = @connection WHERE CNPJ = @cnpj";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@connection", updateConnString);
                        cmd.Parameters.AddWithValue("@cnpj", clientId.ToCpfCnpj() ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            return string.Join(";", aux.ToArray());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the major version parsed from ServerVersion to a display name for the module
        /// report; unknown values, including 0, give the generic name.
        /// </summary>
        private static string GetSqlVersion(int majorVersion)
        {
            switch (majorVersion)
            {
                case 9: return "SQL Server 2005";
                case 10: return "SQL Server 2008 (R2)";
                case 11: return "SQL Server 2012";
                case 12: return "SQL Server 2014";
                case 13: return "SQL Server 2016";
                case 14: return "SQL Server 2017";
                case 15: return "SQL Server 2019";
                default: return "SQL Server";
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so the skip-if-busy guard in DoWork covers every instance in the process, not
        /// just one.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Bytes added to the offset per chunk request (65,536).
        /// </summary>
        private const int BufferSize = 1024 * 64;
        /// <summary>
        /// Divisor for the megabyte figures in log messages (1,048,576).
        /// </summary>
        private const int BytesToMegaBytes = 1024 * 1024;
        private static Timer _threadingTimer;
        private static Timer _updateInfoTimer;
        private static Timer _updateInfoServiceTimer;
        /// <summary>
        /// Null until Initialize succeeds; StartTask relies on the null-conditional call to handle
        /// that.
        /// </summary>
        private SelftUpdate _selfUpdate;

        #endregion
    }
}
