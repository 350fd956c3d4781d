/*
 * Drives SQL Server database backups through SMO. Each ScheduledBackup cycle runs seven steps in
 * order, and the schedule stored in SettingFileStatic decides when ScheduledBackupStart checks
 * prerequisites, backs up each configured database into a temp folder, verifies it, compresses it
 * and copies it to every destination folder. In cloud mode the compressed files are then split
 * into fixed-size chunk files plus a text summary, and each one is posted to the upload server.
 * Backup status goes to a separate service through ComunicateWS. State is shared through
 * SettingFileStatic, which most steps change and hand to SettingFile_Save, and through three
 * stopwatches and path properties that WorkDir must set first.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Cryptography;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy;
using ScheduleInfo = FenteDex.Framework.Infra.DataContracts.ScheduleInfo;

#endregion Usings

namespace FenteDex.Services.Backup.Communication
{
    using Backup = Microsoft.SqlServer.Management.Smo.Backup;

    /// <summary>
    /// Classe para Backup
    /// </summary>
    public class BackupBase : BaseController
    {
        #region CONSTRUTOR

        /// <summary>
        /// Construtor padrão de iniciacao da classe
        /// </summary>
        public BackupBase()
        {
            // SetInitialConfig already runs WorkDir through ScheduledBackup_Step01 and makes
            // Config_Bkp_DifferentialBackup follow cloud mode. The second WorkDir pass below finds
            // the folders present and the ACL and NTFS flags set, so it mainly derives the paths
            // again and removes the upload folder again.
            this.SetInitialConfig();
            //
            this.WorkDir();
        }

        #endregion CONSTRUTOR

        #region METODOS (PUBLIC)

        /// <summary>
        /// Execucao de backup avulso.
        /// </summary>
        /// <param name="bckFileFullName"></param>
        public void BackupByCmd(string bckFileFullName)
        {
            // Makes an ad hoc full backup of each database in Config_Bkp_FileDatabase into the
            // given target path, with Config_Bkp_Initialized raised while it runs. Any exception
            // is only logged and never reaches the caller, and the finally block lowers the flag
            // again whether the run worked or not.
            try
            {
                // The server object is obtained before the busy flag is raised. If GetServer
                // throws, the catch logs the error and the finally block still writes the flag as
                // false.
                var server = treatmentsDatabase.GetServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password);
                //
                SettingFileStatic.Config_Bkp_Initialized = true;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                //
                var tempFileDestination = Path.Combine(PathTmp, Path.GetFileNameWithoutExtension(bckFileFullName) + ".bak");

                // Database names are separated by semicolons, and empty entries are dropped, so
                // 'A;;B;' backs up A and then B.
                foreach (var dbName in SettingFileStatic.Config_Bkp_FileDatabase.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // The catch sits outside the loop, so a throw from CheckDataBase, ShrinkDB or
                    // any later step ends the run for every remaining database as well.
                    treatmentsDatabase.CheckDataBase(server.Databases[dbName], this);
                    //
                    treatmentsDatabase.ShrinkDB(dbName, this);

                    // copyOnly is true and diferencial is false, which gives a copy-only full
                    // backup. SQL Server does not treat a copy-only backup as a new differential
                    // base, so this ad hoc copy leaves the scheduled master and differential chain
                    // as it was.
                    this.BackupByCmd_Execute(server, dbName, true, false, tempFileDestination);

                    // The temp .bak is verified before compression. A failed verification throws,
                    // so nothing is compressed or moved for that database.
                    this.CheckBackupFilesIntegrity(server, tempFileDestination);

                    this.CompressDatabase(tempFileDestination);

                    // PositionBackup is updated before each file operation so that callers polling
                    // it can see which stage is running.
                    PositionBackup = backupStepEnum.ExcluindoArqTMP;

                    // Only the uncompressed .bak is removed here. The compressed file stays in
                    // PathTmp until the move below.
                    if (File.Exists(tempFileDestination))
                    {
                        File.Delete(tempFileDestination);
                    }

                    PositionBackup = backupStepEnum.CopiandoBckPastaDestino;

                    // File.Move throws when bckFileFullName already exists, so an existing target
                    // file sends the run to the catch.
                    File.Move(Path.Combine(PathTmp, Path.GetFileName(bckFileFullName)), bckFileFullName);

                    server.ConnectionContext.Disconnect();
                }
            }
            catch (Exception e)
            {
                // Because failures are only logged, a caller can tell success from failure only by
                // the log and by whether the target file exists.
                Utility_Events.SavePathLogs("BackupByCmd: Falha na tentativa de gerar backup por comando (avulso).\nMensagem de Erro: " + e.FullMessage() + "\n\n" + e.StackTrace, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "BackupByCmd");
            }
            finally
            {
                // Clearing Config_Bkp_Initialized here matters because
                // ScheduledBackup_Step02_CheckRequest skips polling while the flag is set.
                SettingFileStatic.Config_Bkp_Initialized = false;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }
        }

        /// <summary>
        /// Salva nas configurações do app o caminho do servidor do cliente onde será salvo os backups
        /// </summary>
        /// <param name="cnpj"></param>
        public void GetCloudServer(string cnpj)
        {
            // Posts the CNPJ to the 'servercloudplus' service at the UrlCloud.TechAdmin address
            // and stores the upload URL and fixed hour it returns. ComunicateWS turns any
            // exception into default(T), so a network failure appears here as a null result and
            // the 'no cloud server' log rather than reaching the catch.
            try
            {
                ServerCloud cloudServer = ComunicateWS<ServerCloud>(UrlCloud.TechAdmin, "servercloudplus", cnpj, true, true);
                //
                if (cloudServer == null)
                {
                    Utility_Events.SavePathLogs("GetCloudServer: Este cliente não possui servidor de Backup cloud configurado. Entre em contato com " + NameApp + ".", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "GetCloudServer");
                    return;
                }

                //
                SettingFileStatic.Config_Bkp_ServerWsCloud = cloudServer.Url;
                // Config_Bkp_HourFixSchedule holds an 'HH:mm' text that
                // SetNextBackupScheduleFixedOrInterval appends to a date. TypeSchedule 2 selects
                // the interval branch there, but cloud mode uses the fixed hour whatever
                // TypeSchedule holds.
                SettingFileStatic.Config_Bkp_HourFixSchedule = cloudServer.Horario;
                SettingFileStatic.Config_Bkp_TypeSchedule = 2;
                //
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                //
                Utility_Events.SavePathLogs("GetCloudServer: Configuração do Backup Cloud obtida com sucesso do servidor " + NameApp + ".\nURL: " + cloudServer.Url + "\nHorário: " + cloudServer.Horario, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, "GetCloudServer");
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("GetCloudServer: Falha ao comunicar com o servidor da " + NameApp + " para obter caminho do servidor. Verifique as configurações de Firewall ou Roteador." + Environment.NewLine + "Mensagem de Erro: " + e.FullMessage() + "\n\n " + e.StackTrace, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, "GetCloudServer");
            }
        }

        /// <summary>
        /// Inicia o backup programado
        /// </summary>
        public void ScheduledBackupStart()
        {
            // Nothing below runs unless the prerequisites pass, including the network unmapping at
            // the end. ScheduledBackupStart_CanExecute logs its own reasons for refusing, and
            // e-mails some of them.
            if (this.ScheduledBackupStart_CanExecute())
            {
                // Entries that start with a backslash are UNC shares. Each one is mapped with the
                // stored network user and password before any file work touches it.
                foreach (var SharedNetworkFolderBackup in SettingFileStatic.Config_Bkp_PathBackup.Split(@";").Where(item => !string.IsNullOrEmpty(item) && item.StartsWith(@"\")).ToList())
                {
                    treatmentsOthers.NetWorkMap(SettingFileStatic.Config_Bkp_UserNetwork, SettingFileStatic.Config_Bkp_PasswordNetwork, SharedNetworkFolderBackup, treatmentsFiles);
                }
                //
                foreach (var pathBackup in SettingFileStatic.Config_Bkp_PathBackup.Split(@";").Where(item => !string.IsNullOrEmpty(item)).ToList())
                {
                    // Every destination, whether local or a share, goes through MoveToDeadFile
                    // with the date of the last master backup. This happens before the old-backup
                    // cleanup and before the new backup.
                    treatmentsFiles.MoveToDeadFile(pathBackup, SettingFileStatic.Config_Bkp_LastBackupMaster, treatmentsZip);
                }
                //
                this.ScheduledBackupStart_CleanOldBackups();
                //
                if (this.ScheduledBackupExecute())
                {
                    // In cloud mode the upload follows a successful backup straight away, and
                    // SendFilesToCloud_Finish records the total time itself. The else branch
                    // stores the total only for local-only runs.
                    if (SettingFileStatic.Config_Bkp_ActiveCloud)
                    {
                        this.SendFilesToCloud();
                    }
                    else
                    {
                        var _totalTime = _tempoBackup.Elapsed.Add(_tempoCompactacao.Elapsed);
                        //
                        SettingFileStatic.Config_Bkp_TimeTotal = string.Format(@"{0:00}:{1:00}:{2:00}",
                                                                                _totalTime.Hours,
                                                                                _totalTime.Minutes,
                                                                                _totalTime.Seconds);
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    }
                    //
                    this.SendEmail(1);
                }
                //
                treatmentsOthers.NetWorkUnMap();
            }
        }

        /// <summary>
        /// Envia os arquivos para SV Cloud
        /// </summary>
        /// <param name="generateChuncks"></param>
        public void SendFilesToCloud(bool generateChuncks = true)
        {
            // Whichever catch runs fills these four texts, and the finally block reads them only
            // on the failure path. divergencia becomes the completed message, mensagem the log
            // entry, and instrucoes and erroWebDestino the e-mail text and detail.
            var divergencia = "";
            var mensagem = "";
            var instrucoes = "";
            var erroWebDestino = "";

            // error marks any caught failure. isException marks a generic Exception on a first
            // attempt, which the finally block turns into one retry instead of a failure report.
            var error = false;
            var isException = false;


            try
            {

                // SendFilesToCloud_Start returns false when cloud mode is off or no upload server
                // is set. In that case only the finally block runs: it clears TransferFiles and
                // still calls UpdateTechAdminDB.
                if (this.SendFilesToCloud_Start())
                {
                    // PathBackup is the first configured destination, and it is the only folder
                    // scanned for upload.
                    var diInfo = new DirectoryInfo(this.PathBackup);
                    // FileSent becomes true only when the folder holds no file with one of the
                    // compressed extensions in treatmentsZip.Extensions. Later,
                    // SendFilesToCloud_Finish sets it true for a sent file, and a chunk or TXT
                    // retry failure sets it false.
                    SettingFileStatic.Config_Bkp_FileSent = !diInfo.GetFiles("*.*").Any(a => this.treatmentsZip.Extensions.Contains(a.Extension));
                    //
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    // Varredura dos arquivos físicos em HD
                    foreach (var file in diInfo.GetFiles("*.*").Where(a => this.treatmentsZip.Extensions.Contains(a.Extension)).OrderBy(a => a.LastWriteTime).ToList())
                    {
                        // Validação quanto a banco de dados BeltaDex
                        if (!SettingFileStatic.Config_Bkp_OnlyBeltaDex ||
                            (SettingFileStatic.Config_Bkp_OnlyBeltaDex && file.Name.ToUpper().Contains("DBBELTADEX")))
                        {
                            // Files are processed oldest first by LastWriteTime. When the
                            // name-filter setting is on, only files whose upper-cased name
                            // contains the fixed database marker are sent. BackupInfo starts with
                            // zero chunks and an empty size label, and
                            // SendFilesToCloud_CreateChuncksFiles fills in both.
                            BackupInfo backupInfo = this.SendFilesToCloud_CreateBckInfo(file, 0, string.Empty);
                            //
                            this.PositionChunck = 0;
                            //
                            this.SendFilesToCloud_CreateChuncksFiles(backupInfo, file, generateChuncks);
                            //
                            if (this.SendFilesToCloud_TransferFiles(backupInfo))
                            {
                                // Finish runs only when SendFilesToCloud_TransferFiles reported
                                // that the summary and every chunk were accepted.
                                this.SendFilesToCloud_Finish(file);
                            }
                            else
                            {
                                // When the transfer returns false without throwing, for example
                                // because there is no server or no internet, the time spent so far
                                // is banked in Config_Bkp_LifeTimeUpload. A later successful
                                // upload then reports the total across all attempts.
                                SettingFileStatic.Config_Bkp_LifeTimeUpload = SettingFileStatic.Config_Bkp_LifeTimeUpload.Add(_tempoUpload.Elapsed);
                                //
                                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                            }
                        }
                    }
                }
            }
            catch (WebException we)
            {
                // The web, timeout and argument-range catches never retry. They set only error, so
                // the finally block goes straight to the failure report.
                error = true;

                divergencia = "Falha Upload: WebException";
                mensagem = $"{nameof(SendFilesToCloud)} (WebException):\n\n" +
                        $"Erro: {we.FullMessage()}\n\n" +
                        $"Stack Trace: {we.StackTrace}";
                instrucoes = "Por favor aguarde até que o processo se normalize, se o problema persistir, " +
                        $"por favor entre em contato com a {NameApp} pelo telefone (00) 0000-0000.";
                erroWebDestino = we.FullMessage();

                var sb = new StringBuilder();
                // Response is null when no HTTP reply arrived, such as on a connection or
                // name-resolution failure. In that case the status lines print empty values and
                // the reply body is read only when a response exists.
                var response = we.Response as HttpWebResponse;

                sb.AppendLine($"Codigo do Status: {response?.StatusCode}");

                sb.AppendLine($"Descrição do Status: {response?.StatusDescription}");
                sb.AppendLine();
                sb.AppendLine($"Resposta Servidor:");
                if (we.Response != null)
                    sb.AppendLine(new StreamReader(we.Response.GetResponseStream()).ReadToEnd());

                Utility_Events.SavePathLogs($"{nameof(SendFilesToCloud)} (WebException):\n\n" +
                        $"Erro: {sb}", "",
                        Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud));
            }
            catch (TimeoutException tme)
            {
                error = true;

                divergencia = "Falha Upload: Timeout Exception";
                mensagem = $"{nameof(SendFilesToCloud)} (TimeoutException):\n\n" +
                        $"Erro: {tme.FullMessage()}\n\n" +
                        $"Stack Trace: {tme.StackTrace}";
                instrucoes = "O tempo de conexão com servidor foi estourado. Por favor aguarde até que o processo se normalize, se o problema persistir, " +
                        $"por favor entre em contato com a {NameApp} pelo telefone (00) 0000-0000.";
                erroWebDestino = tme.FullMessage();

                Utility_Events.SavePathLogs($"{nameof(SendFilesToCloud)} (TimeoutException):\n\n" +
                    $"Erro: {tme.FullMessage()}", "",
                    Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud));
            }
            catch (ArgumentOutOfRangeException aoore)
            {
                error = true;

                divergencia = "Falha Upload: Argument Out Of Range Exception";
                mensagem = $"{nameof(SendFilesToCloud)} (ArgumentOutOfRangeException):\n\n" +
                        $"Erro: {aoore.FullMessage()}\n\n" +
                        $"Stack Trace: {aoore.StackTrace}";
                instrucoes = "Erro/Falha ao realizar upload do Backup! " +
                        $"Por favor entre em contato com a {NameApp} pelo telefone (00) 0000-0000.";
                erroWebDestino = aoore.FullMessage();

                Utility_Events.SavePathLogs($"{nameof(SendFilesToCloud)} (TimeoutException):\n\n" +
                    $"Erro: {aoore.FullMessage()}", "",
                    Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud));
            }
            catch (Exception e)
            {
                // Any other exception makes the finally block retry the whole upload once with
                // generateChuncks false, reusing the chunks already on disk.
                error = true;
                // A chunk or TXT transfer that gives up after 20 attempts throws a plain
                // Exception. That exception lands here, so it gets the single retry with the chunk
                // files that are still on disk.
                isException = !_isRepeatingUpload;

                divergencia = "Falha Upload: " + e.Message;
                mensagem = $"{nameof(SendFilesToCloud)}:\n\n" +
                        $"Erro: {e.FullMessage()}\n\n" +
                        $"Stack Trace: {e.FullMessage()}";
                instrucoes = "Erro desconhecido ao realizar upload para nuvem! " +
                        $"Por favor entre em contato com a {NameApp} pelo telefone (00) 0000-0000.";
                erroWebDestino = e.FullMessage();

                Utility_Events.SavePathLogs($"{nameof(SendFilesToCloud)} (TimeoutException):\n\n" +
                    $"Erro: {e.FullMessage()}", "",
                    Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud));
            }
            finally
            {
                // Every exit from the method passes through here. In the retry case the inner call
                // has already run its own finally block, including its stopwatch reset and status
                // report, before this outer one continues.
                if (error)
                {
                    if (isException)
                    {
                        // One retry; a failure of the retry takes the failure path below. The
                        // failure flags and e-mail below are skipped on this path.
                        _isRepeatingUpload = true;
                        try
                        {
                            this.SendFilesToCloud(false);
                        }
                        finally
                        {
                            _isRepeatingUpload = false;
                        }
                    }
                    else
                    {
                        // The upload time of the failed attempt is banked before the stopwatch is
                        // reset below, so the cumulative figure used by SendFilesToCloud_Finish
                        // includes it.
                        SettingFileStatic.Config_Bkp_LifeTimeUpload = SettingFileStatic.Config_Bkp_LifeTimeUpload.Add(_tempoUpload.Elapsed);
                        SettingFileStatic.Config_Bkp_Initialized = false;
                        // With FileSent false, ScheduledBackup_Step02 calls
                        // SendFilesToCloud(false) on the next cycle, which reuses any chunk files
                        // left on disk.
                        SettingFileStatic.Config_Bkp_FileSent = false;
                        SettingFileStatic.Config_Bkp_TransferFiles = false;
                        PositionBackup = backupStepEnum.FalhaUploadBckSrvCloud;
                        SettingFileStatic.Config_Bkp_BackupCompletedMessage = divergencia;
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                        Utility_Events.SavePathLogs(mensagem, "",
                            Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud));

                        // error is true and erroWebDestino is non-empty, so SendEmail goes to the
                        // fixed support list and uses the web-service-failure subject and body.
                        this.SendEmail(1, instrucoes, true, erroWebDestino);
                    }
                }
                else
                {
                    // On success, or when nothing was attempted, only the transfer flag is
                    // cleared. FileSent keeps whatever the loop or Finish set.
                    SettingFileStatic.Config_Bkp_TransferFiles = false;

                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                }

                // The upload stopwatch is stopped and zeroed on every exit, so each call measures
                // only its own attempt.
                _tempoUpload.Stop();
                _tempoUpload.Reset();

                // No message argument is passed, so the report carries
                // Config_Bkp_BackupCompletedMessage as the branches above left it.
                this.UpdateTechAdminDB();
            }
        }

        /// <summary>
        /// Atualiza o banco de dados TS com informações do backup realizado.
        /// </summary>
        /// <param name="message"></param>
        public void UpdateTechAdminDB(string message = null)
        {
            // When IsDebug is true, nothing is reported. Otherwise each failed check below throws
            // into the catch, which logs the error and clears the busy and web-service flags.
            // Nothing propagates to the caller.
            if (IsDebug)
                return;
            try
            {
                // PositionBackup moves to the reporting stage even if the checks below fail.
                PositionBackup = backupStepEnum.EnviandoInfoSrvFenteDex;
                //
                if (string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_CompanyCnpj) || !SettingFileStatic.Config_Bkp_CompanyCnpj.IsCNPJ())
                {
                    // An empty CNPJ, or one that IsCNPJ rejects, stops the report before any
                    // network use.
                    throw new Exception("O sistema ainda não foi configurado ou CNPJ do cliente é invalido.");
                }
                //
                if (!treatmentsOthers.IsHasInternetConnection())
                {
                    throw new Exception("Sem conexão com a internet!");
                }
                //
                if (SettingFileStatic.Config_Bkp_BeltaDex && !this.UpdateTechAdminDB_Send(message))
                {
                    // The send is attempted only when its enabling flag in SettingFileStatic is
                    // on. With the flag off, the method ends without sending and without error. A
                    // false result from UpdateTechAdminDB_Send is turned into an exception so the
                    // catch handles it.
                    throw new Exception("Servidor da " + NameApp + " retornou erro ao salvar dos dados.");
                }
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs($"UpdateTechAdminDB: Falha ao comunicar com o servidor da {NameApp}. Verifique as configurações de Firewall ou Roteador.\n" +
                                            $"Mensagem de Erro: {e.FullMessage()}\n\n{e.StackTrace}", "",
                                            Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(UpdateTechAdminDB));
                //
                SettingFileStatic.Config_Bkp_Initialized = false;
                // The cleared Config_Bkp_WServiceUpdate is set true again by the next successful
                // UpdateTechAdminDB_Send.
                SettingFileStatic.Config_Bkp_WServiceUpdate = false;
                SettingFileStatic.Config_Bkp_WsEmail = false;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }
        }

        /// <summary>
        /// Seta o próximo backup por intervalo de tempo (ex: 00:00)
        /// </summary>
        public void SetNextBackupScheduleFixedOrInterval()
        {

            // Cloud mode ignores TypeSchedule and always picks the next occurrence of the fixed
            // hour. With hour '22:00', a call at 23:10 finds today's 22:00 already passed and sets
            // tomorrow at 22:00, while a call at 21:00 sets today at 22:00.
            if (SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                var hoje = DateTime.Now;
                // The hour text is appended to today's date and parsed with the current culture. A
                // value that does not parse throws FormatException to the caller.
                var horarioFixo = DateTime.Parse(hoje.ToString("yyyy/MM/dd") + " " + SettingFileStatic.Config_Bkp_HourFixSchedule);

                if (horarioFixo < DateTime.Now)
                {
                    horarioFixo = horarioFixo.AddDays(1);
                }

                SettingFileStatic.Config_Bkp_NextBackupSchedule = horarioFixo;
            }
            else
            {
                // TypeSchedule 1 means once a day: the day after the last start, at the fixed
                // hour. Any other value adds the 'HH:mm' interval to the last start. For example,
                // '02:30' gives characters 0-1 as 2 hours and 3-4 as 30 minutes, so a start at
                // 10:00 yields 12:30.
                if (SettingFileStatic.Config_Bkp_TypeSchedule == 1)
                    SettingFileStatic.Config_Bkp_NextBackupSchedule = Convert.ToDateTime((SettingFileStatic.Config_Bkp_BackupStartDateTime.AddDays(1)).ToString("dd/MM/yyyy ") + SettingFileStatic.Config_Bkp_HourFixSchedule);
                else
                    SettingFileStatic.Config_Bkp_NextBackupSchedule = SettingFileStatic.Config_Bkp_BackupStartDateTime.AddHours(Convert.ToDouble(SettingFileStatic.Config_Bkp_IntervalSchedule.Substring(0, 2)))
                        .AddMinutes(Convert.ToDouble(SettingFileStatic.Config_Bkp_IntervalSchedule.Substring(3, 2)));
            }

        }

        /// <summary>
        /// Verificar a integridade dos discos
        /// </summary>
        public void CheckDiskIntegrity()
        {
            // The disk check runs at most once a week. The next check date is pushed to 22:00
            // seven days ahead and saved before CheckDisk runs, so a check that throws is not
            // retried until that date.
            if (IsDebug)
                return;
            //
            if (SettingFileStatic.Config_Bkp_NextDiskVerify <= DateTime.Now)
            {
                try
                {
                    // For example, a check run at any hour today moves the next one to 22:00 on
                    // the same weekday next week.
                    SettingFileStatic.Config_Bkp_NextDiskVerify = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 22, 0, 0).AddDays(7);
                    //
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    //
                    treatmentsFiles.CheckDisk();
                }
                catch (Exception e)
                {
                    Utility_Events.SavePathLogs("CheckDiskIntegrity: Falha na verificação de disco.\n\nErro: " + e.FullMessage() + "\n\nStackTrace: " + e.StackTrace, "",
                        Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(CheckDiskIntegrity));
                }
            }
        }

        /// <summary>
        /// Verificar se pode enviar para nuvem
        /// </summary>
        /// <returns></returns>
        public bool IsCanSendToCloud()
        {
            // Returns the answer of the 'checkstatusclient' service. An unconfigured CNPJ, no
            // internet, a refusal or any exception all leave retorno false.
            var retorno = false;

            try
            {
                // When the stored CNPJ is missing or invalid, name and CNPJ are first copied from
                // the local database so the checks below can see them.
                IsCanSendToCloud_FixCompanyInfo();

                if (string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_CompanyCnpj) || string.IsNullOrWhiteSpace(SettingFileStatic.Config_Bkp_CompanyCnpj))
                {
                    Utility_Events.SavePathLogs("Sistema não configurado ou não foi possivel identificar o cliente.", "",
                        Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Attention, nameof(IsCanSendToCloud));
                }
                else if (!treatmentsOthers.IsHasInternetConnection())
                {
                    Utility_Events.SavePathLogs("Sem conexão com a internet.", "",
                        Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(IsCanSendToCloud));
                }
                else
                {
                    // ComunicateWS returns false on any communication error, so a failed call
                    // looks the same as a refusal and switches cloud mode off in the else branch.
                    retorno = ComunicateWS<bool>(UrlCloud.TechAdmin, "checkstatusclient", SettingFileStatic.Config_Bkp_CompanyCnpj);

                    if (retorno)
                    {
                        // Authorization turns on differential backups together with cloud mode.
                        // GetCloudServer then stores the upload URL and hour and saves the
                        // settings.
                        SettingFileStatic.Config_Bkp_ActiveCloud = true;
                        SettingFileStatic.Config_Bkp_DifferentialBackup = true;
                        this.GetCloudServer(SettingFileStatic.Config_Bkp_CompanyCnpj);
                    }
                    else
                    {
                        SettingFileStatic.Config_Bkp_ActiveCloud = false;
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    }

                    // The message text depends only on the final Config_Bkp_ActiveCloud, which is
                    // also what the repeat check below compares.
                    var msgAuth = "Cliente " + (SettingFileStatic.Config_Bkp_ActiveCloud ? "" : "NÃO ") + "AUTORIZADO a utilizar o backup nas nuvens!";

                    // MENSAGEM APARECERA NO LABEL (validar cliente autorizado ) DA ABA VISÃO GERAL
                    // a cada troca de validação ou se for 24hrs após a ultima geracao da msg.
                    if (msgAuth != SettingFileStatic.Config_Bkp_MessageCustomerAuth || Math.Abs((DateTime.Now - SettingFileStatic.Config_Bkp_MessageCustomerAuthDate).TotalDays) >= 1)
                    {
                        // Math.Abs means a stored date in the future still counts as old once it
                        // is a day or more away. For example, the same text logged at 08:00 is
                        // logged again by the first check at or after 08:00 the next day.
                        Utility_Events.SavePathLogs(msgAuth, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(IsCanSendToCloud));

                        SettingFileStatic.Config_Bkp_MessageCustomerAuth = msgAuth;
                        SettingFileStatic.Config_Bkp_MessageCustomerAuthDate = DateTime.Now;

                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    }
                }
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs("IsCanSendToCloud: erro na tentativa de obter permissão para backup cloud!\n\nErro: " + e.FullMessage() + "\n\nStackTrace: " + e.StackTrace, "",
                    Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(IsCanSendToCloud));
            }

            return retorno;
        }

        /// <summary>
        /// Ciclo principal do backup, método chamado desde o serviço de backups quanto o Backup Manager
        /// </summary>
        public void ScheduledBackup()
        {
            // The steps share state only through SettingFileStatic and must run in this order. An
            // exception in any step skips all later ones, including the shutdown step.
            try
            {
                this.ScheduledBackup_Step01();
                //
                this.ScheduledBackup_Step02();
                //
                this.ScheduledBackup_Step03();
                //
                this.ScheduledBackup_Step04();
                //
                this.ScheduledBackup_Step05();
                //
                this.ScheduledBackup_Step06();
                //
                this.ScheduledBackup_Step07();
            }
            catch (Exception e)
            {
                // If DateDiff shows more than 24 hours since the last upload, a failed cycle
                // clears the busy flag and schedules another attempt one hour from now.
                // ScheduledBackupExecute_SetType sets that date to MinValue for each master, so
                // after a master this branch applies until the next upload finishes.
                if (SettingFileStatic.Config_Bkp_DateLastUpload.DateDiff(DateTime.Now, Enumerators.DateIntervalEnum.Hour) > 24)
                {
                    SettingFileStatic.Config_Bkp_Initialized = false;
                    SettingFileStatic.Config_Bkp_LastBackupSchedule = DateTime.Now;
                    SettingFileStatic.Config_Bkp_NextBackupSchedule = DateTime.Now.AddHours(1);

                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                }

                Utility_Events.SavePathLogs($"ScheduledBackup: {e.FullMessage()}\n\n" +
                    $"StackTrace: {e.StackTrace}",
                    "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Error,
                    nameof(ScheduledBackup)
                    );
            }
        }

        #endregion METODOS (PUBLIC)

        #region METODOS (PRIVATE)

        /// <summary>
        /// Verificar estrutura de diretórios
        /// </summary>
        private void ScheduledBackup_Step01()
        {
            // Directory setup is repeated every cycle so the paths follow any change to
            // Config_Bkp_PathBackup.
            this.WorkDir();
        }

        /// <summary>
        /// Verificar configuração com nuvem
        /// </summary>
        private void ScheduledBackup_Step02()
        {
            // In cloud mode an unsent file takes priority, and the upload resumes with
            // generateChuncks false. Only when everything has been sent does the check for remote
            // requests run.
            if (SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                if (!SettingFileStatic.Config_Bkp_FileSent)
                {
                    this.SendFilesToCloud(false);
                }
                else
                {
                    this.ScheduledBackup_Step02_CheckRequest();
                }
            }
        }

        /// <summary>
        /// Verificar se existe solicitações do CYBEVIA
        /// </summary>
        private bool ScheduledBackup_Step02_CheckRequest()
        {
            // Returns true only when a status 1 or 2 request was found and applied.
            bool ret = false;
            string cnpjTemp = "";

            try
            {
                // Polling happens only in cloud mode, with an upload server set and no backup
                // running, so a request cannot reset flags while a backup is in progress.
                if (SettingFileStatic.Config_Bkp_ActiveCloud && !string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_ServerWsCloud) && !SettingFileStatic.Config_Bkp_Initialized)
                {
                    // The CNPJ produced by RemoveIlegalChars is the one validated and placed in
                    // the query text.
                    cnpjTemp = SettingFileStatic.Config_Bkp_CompanyCnpj.RemoveIlegalChars();

                    if (!treatmentsOthers.IsHasInternetConnection())
                    {
                        Utility_Events.SavePathLogs("Sem conexão com a internet.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(ScheduledBackup_Step02_CheckRequest));
                    }
                    else if (!cnpjTemp.IsCNPJ())
                    {
                        Utility_Events.SavePathLogs("ScheduledBackup_Step02_CheckRequest: Cnpj invalido.\nFalha ao tentar atualizar o STATUS do Backup. " +
                                "Entre em contato com o suporte da " + NameApp + ".", "",
                                Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(ScheduledBackup_Step02_CheckRequest));
                    }
                    else
                    {
                        // This is a GET with the query text as payload. ComunicateWS turns any
                        // error into 0, which is handled the same as having no request.
                        var status = ComunicateWS<int>(UrlCloud.Cloud_ApiPortal, "Restauracao/SolicitacaoBackup", "?cnpj=" + cnpjTemp, true, false);

                        if (status != 0)
                        {
                            Utility_Events.SavePathLogs($"Verificado se existem solicitações do CYBEVIA: {status}\n", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackup_Step02_CheckRequest));
                        }

                        // Status 2 forces a backup in this same cycle: NextBackupSchedule is set
                        // one hour in the past, so ScheduledBackup_Step04 finds it due. Status 1
                        // also clears the master flag and date, which makes
                        // ScheduledBackupExecute_SetType choose a full backup.
                        if (status.Equals(1) || status.Equals(2))
                        {
                            //
                            SettingFileStatic.Config_Bkp_MadeDailyBackup = false;
                            SettingFileStatic.Config_Bkp_TransferFiles = false;
                            SettingFileStatic.Config_Bkp_Initialized = false;
                            SettingFileStatic.Config_Bkp_DifferentialBackup = true;
                            SettingFileStatic.Config_Bkp_NextBackupSchedule = DateTime.Now.AddHours(-1);
                            //
                            if (status.Equals(1))
                            {
                                SettingFileStatic.Config_Bkp_MadeMasterBackup = false;
                                SettingFileStatic.Config_Bkp_LastBackupMaster = DateTime.MinValue;
                            }
                            //
                            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                            //
                            Utility_Events.SavePathLogs("Solicitação do CYBEVIA para " + (status.Equals(1) ? "geração de um NOVO MESTRE" : "FORÇAR NOVO BACKUP") + ".", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackup_Step02_CheckRequest));

                            ret = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {

                Utility_Events.SavePathLogs(nameof(ScheduledBackup_Step02_CheckRequest) + ": " +
                    e.FullMessage() + "\n" +
                    "Falha ao tentar atualizar o STATUS do Backup. " +
                    "Entre em contato com o desenvolvimento.\n", "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Error,
                    nameof(ScheduledBackup_Step02_CheckRequest)
                    );
            }

            return ret;
        }

        /// <summary>
        /// Próximo da execução do backup
        /// </summary>
        private void ScheduledBackup_Step03()
        {
            //Se não existe horário de próximo backup...
            if (SettingFileStatic.Config_Bkp_NextBackupSchedule == DateTime.MinValue)
            {
                //Definir horário de próximo backup
                this.SetNextBackupScheduleFixedOrInterval();
                //
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }
        }

        /// <summary>
        /// Próximo da execução do Backup x Mensagem na tela "Visão Geral"
        /// </summary>
        private void ScheduledBackup_Step04()
        {
            // A future schedule only refreshes the status message, which is logged when its text
            // changes. A due or past schedule starts the backup.
            if (SettingFileStatic.Config_Bkp_NextBackupSchedule > DateTime.Now)
            {
                string message = $"A proxima execução do backup será às {SettingFileStatic.Config_Bkp_NextBackupSchedule}";

                if (SettingFileStatic.Config_Bkp_MessageNextBackup != message)
                {
                    SettingFileStatic.Config_Bkp_MessageNextBackup = message;
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    //
                    Utility_Events.SavePathLogs(message, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackup_Step04));
                }
            }
            else
            {
                //Agendar horários
                if (SettingFileStatic.Config_Bkp_TypeSchedule == 2 && SettingFileStatic.Config_Bkp_MadeDailyBackup)
                {
                    // In interval mode the daily-done flag is cleared before the run.
                    // ScheduledBackupExecute_SetNext sets it true again only when TypeSchedule is
                    // 1.
                    SettingFileStatic.Config_Bkp_MadeDailyBackup = false;
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                }

                //
                this.ScheduledBackupStart();
            }
        }

        /// <summary>
        /// Reorganizar os índices no dia e hora agendados
        /// </summary>
        private void ScheduledBackup_Step05()
        {
            //verifica se o backup esta configurado para refazer os índices
            if (SettingFileStatic.Config_Bkp_DoRearrangingIndex)
            {
                //segue apenas quando a data de refazer os índices já foi atingida
                if (!(SettingFileStatic.Config_Bkp_NextRearrangingIndex > DateTime.Now.Date))
                {
                    //enquanto a hora não chegar informa pro cliente quando será executado
                    if (Convert.ToDateTime(SettingFileStatic.Config_Bkp_HourIndex) > DateTime.Now)
                    {
                        // Convert.ToDateTime on an 'HH:mm' text gives that time today, so the wait
                        // lasts only until that hour on or after the due date. With a MinValue
                        // date the indexes are rebuilt straight away.
                        if (SettingFileStatic.Config_Bkp_NextRearrangingIndex != DateTime.MinValue)
                        {
                            Utility_Events.SavePathLogs($"A reorganização de índices será realizado automaticamente em {SettingFileStatic.Config_Bkp_NextRearrangingIndex:dd/MM/yyyy} às {SettingFileStatic.Config_Bkp_HourIndex}", "",
                                Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Information, nameof(ScheduledBackup_Step05));
                            // Returning here puts off the rebuild to a later cycle, and this log
                            // line repeats on each cycle until the hour arrives.
                            return;
                        }
                    }

                    //chama o método que faz a reorganização dos índices
                    treatmentsDatabase.RearrangingIndex();
                }
            }
        }

        /// <summary>
        /// Atualizar informações com o TS 
        /// </summary>
        private void ScheduledBackup_Step06()
        {
            // A report is sent only when none has succeeded since ScheduledBackupStart_CanExecute
            // or SendFilesToCloud_Start last cleared Config_Bkp_SendInformationTS.
            if (!SettingFileStatic.Config_Bkp_SendInformationTS)
            {
                this.UpdateTechAdminDB();
            }
        }

        /// <summary>
        /// Executar desligamento do serviço e App
        /// </summary>
        private void ScheduledBackup_Step07()
        {
            // Shutdown handling comes last and is skipped whenever an earlier step throws.
            TreatmentShutdown te = new TreatmentShutdown();
            te.ShutDown();
        }

        /// <summary>
        /// Executar backup
        /// </summary>
        /// <returns></returns>
        private bool ScheduledBackupExecute()
        {
            // success turns false when any database fails. A database that
            // ScheduledBackupExecute_Start cannot reach is passed over without changing it.
            bool success = true;

            Utility_Events.SavePathLogs("Aguarde, inicializando backup!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackupExecute));
            // The 'in progress' status goes out before the busy flag is raised and saved.
            UpdateTechAdminDB("Backup em andamento...");

            // Clearing the completed message lets each database's outcome replace it, so after the
            // loop it holds the result of the last database processed.
            SettingFileStatic.Config_Bkp_BackupCompletedMessage = string.Empty;
            SettingFileStatic.Config_Bkp_Initialized = true;
            SettingFileStatic.Config_Bkp_BackupStartDateTime = DateTime.Now;
            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

            // Splitting with StringSplitOptions.None and then filtering out empty entries yields
            // the same list as RemoveEmptyEntries.
            foreach (var dbName in SettingFileStatic.Config_Bkp_FileDatabase.Split(new[] { ';' }, StringSplitOptions.None).Where(item => !string.IsNullOrEmpty(item)).ToList())
            {
                try
                {
                    // server is filled through ref by ScheduledBackupExecute_Start_ConnectToDB. A
                    // missing database, or one not in the Existing state, makes the call return
                    // false, and that database is skipped silently.
                    Server server = null;

                    if (this.ScheduledBackupExecute_Start(ref server, dbName))
                    {
                        // Each database gets a new SMO Backup. It carries the master or
                        // differential choice from ScheduledBackupExecute_SetType into both the
                        // backup and ScheduledBackupExecute_RefreshConfigurations.
                        Backup backup = new Backup();
                        //
                        var bckFileFullName = "";
                        var isError = false;
                        var isSuccess = false;
                        //
                        treatmentsDatabase.CheckDataBase(server.Databases[dbName], this);
                        //
                        treatmentsDatabase.ShrinkDB(dbName, this);
                        //
                        var bckFileName = this.ScheduledBackupExecute_SetType(backup, dbName);

                        // The temp file lives in PathTmp, and the finally block below empties that
                        // folder after each database, so only the copies in the destination
                        // folders remain.
                        bckFileFullName = Path.Combine(PathTmp, bckFileName);

                        // The order is backup, verify, compress and copy, then record the results.
                        // Each step works on the file the previous one produced, and a throw skips
                        // the rest for this database only.
                        this.ScheduledBackupExecute_Do(server, backup, dbName, bckFileFullName);

                        this.ScheduledBackupExecute_Finish(server, bckFileFullName);

                        this.ScheduledBackupExecute_CompactBackupFile(backup, bckFileName, bckFileFullName, ref isError, ref isSuccess);

                        this.ScheduledBackupExecute_RefreshConfigurations(backup, isError, isSuccess);
                    }
                }
                catch (InconsistentDataBaseException idbe)
                {
                    // Every catch follows the same pattern: set a completed message, add one to
                    // Config_Bkp_BackupAttemptError, log, send an error e-mail and mark the run as
                    // failed. The counter decides the 10-minute retry in
                    // ScheduledBackupExecute_SetNext.
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Banco de dados inconsistente, necessita de intervenção técnica (InconsistentDataBaseException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n\n" +
                        $"{idbe.InnerException.FullMessage()}\n\n" +
                        $"{idbe.InnerException.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "FALHA DE BACKUP, BANCO DE DADOS INCONSISTENTE, NECESSITA DE INTERVENÇÃO TÉCNICA. " +
                                    "POR FAVOR ENTRE EM CONTATO COM A FenteDex PELO TELEFONE (00) 0000-0000", true, idbe.FullMessage());

                    success = false;
                }
                catch (MissingMethodException mme)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Necessidade de reconfigurar o gerenciador de backup (MissingMethodException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: O TSBM não conseguiu acessar as informações do sistema. {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{mme.FullMessage()}\n{mme.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, " +
                                    "é necessario à reconfiguração do sistema. " +
                                    "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, mme.FullMessage());

                    success = false;
                }
                catch (SqlException sqlex)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Não foi possível gerar backup, erro no Microsoft SQL Server (SqlException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{sqlex.FullMessage()}\n{sqlex.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Falha na comunicação do Gerenciador de backups com servidor do SQL Server. " +
                        "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, sqlex.FullMessage());

                    success = false;
                }
                catch (FailedOperationException foe)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Falha na geração do arquivo de backup (FailedOperationException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage} Verifique as permissões de pasta.\n" +
                        $"{foe.FullMessage()}\n{foe.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Falha no processo de geração do backup. Verificar as permissões de pasta. " +
                        "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, foe.FullMessage());

                    success = false;
                }
                catch (SmoException smoe)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Necessidade de reconfigurar o gerenciador de backup (SmoException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: O TSBM não conseguiu acessar as informações do sistema. {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{smoe.FullMessage()}\n{smoe.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, " +
                        "é necessario à reconfiguração do sistema. " +
                        "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, smoe.FullMessage());

                    success = false;
                }
                catch (DirectoryNotFoundException dnfe)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Diretório de backup não localizado (DirectoryNotFoundException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{dnfe.FullMessage()}\n{dnfe.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Não foi possivel encontrar o diretorio para backup, por favor verifique se o diretorio existe e tem as permissões necessarias.", true, dnfe.FullMessage());

                    success = false;
                }
                catch (UnauthorizedAccessException uae)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Acesso não autorizado à pasta de backup (UnauthorizedAccessException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{uae.FullMessage()}\n{uae.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Não foi possivel encontrar o diretorio para backup, por favor verifique se o diretorio existe e tem as permissões necessarias.", true, uae.FullMessage());

                    success = false;
                }
                catch (System.ComponentModel.Win32Exception w32e)
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Aplicativo de compactação não localizado (Win32Exception)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{w32e.FullMessage()}\n{w32e.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Compactador de arquivos não foi encontrado. " +
                        "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, w32e.FullMessage());

                    success = false;
                }
                catch (SystemException se)
                {
                    // This catch comes after the DirectoryNotFoundException,
                    // UnauthorizedAccessException and Win32Exception catches because all three
                    // derive from SystemException, and C# requires a more specific catch to come
                    // before its base type.
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Verifique as configurações do sistema (SystemException)!";
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{se.FullMessage()}\n{se.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, é necessario à reconfiguração do sistema. " +
                                    "Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, se.FullMessage());

                    success = false;
                }
                catch (Exception e)
                {
                    // Any other exception stores its full message as the completed message.
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = e.FullMessage();
                    SettingFileStatic.Config_Bkp_BackupAttemptError += 1;
                    //
                    Utility_Events.SavePathLogs($"BackupExecute: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}\n" +
                        $"{e.FullMessage()}\n{e.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupExecute));
                    //
                    this.SendEmail(1, "Erro desconhecido ao realizar o backup. Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true, e.FullMessage());

                    success = false;
                }
                finally
                {
                    // Stopping both stopwatches here covers runs that fail part way through. On
                    // success they were already stopped by ScheduledBackupExecute_Finish and the
                    // copy step.
                    _tempoBackup.Stop();
                    _tempoCompactacao.Stop();
                    //
                    treatmentsFiles.DeleteAllFiles(PathTmp);
                }
            }

            // The stopwatches are zeroed only after all databases, so within one run the times
            // logged by ScheduledBackupExecute_RefreshConfigurations keep adding up from one
            // database to the next.
            _tempoBackup.Reset();
            _tempoCompactacao.Reset();

            // The next schedule is set before the busy flag is cleared and reported, so the status
            // report includes the new NextBackupSchedule.
            this.ScheduledBackupExecute_SetNext();

            SettingFileStatic.Config_Bkp_Initialized = false;
            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            //            
            this.UpdateTechAdminDB();
            //
            treatmentsDatabase.FreeSqlMemory();
            //
            return success;
        }

        /// <summary>
        /// Executa compactação do arquivo de backup
        /// </summary>
        /// <param name="backup"></param>
        /// <param name="bckFileName"></param>
        /// <param name="bckFileFullName"></param>
        /// <param name="isError"></param>
        /// <param name="isSuccess"></param>
        private void ScheduledBackupExecute_CompactBackupFile(Backup backup, string bckFileName, string bckFileFullName, ref bool isError, ref bool isSuccess)
        {
            // Compression runs first and then copying. The copy results come back through ref to
            // ScheduledBackupExecute_RefreshConfigurations.
            this.ScheduledBackupExecute_CompactBackupFile_Execute(bckFileFullName);
            //
            this.ScheduledBackupExecute_CompactBackupFile_CopyToDestiny(backup, bckFileName, bckFileFullName, ref isError, ref isSuccess);
        }

        /// <summary>
        /// Copia o arquivo de backup compactado para destino (dir backup)
        /// </summary>
        /// <param name="backup"></param>
        /// <param name="bckFileName"></param>
        /// <param name="bckFileFullName"></param>
        /// <param name="isError"></param>
        /// <param name="isSuccess"></param>
        private void ScheduledBackupExecute_CompactBackupFile_CopyToDestiny(Backup backup, string bckFileName, string bckFileFullName, ref bool isError, ref bool isSuccess)
        {
            var fInfo = new FileInfo(bckFileFullName);
            // path is the compressed file next to the temp .bak, with the extension from
            // GetFileExtesion for Config_Bkp_TypeZip. For example, PathTmp\X_Base.bak becomes
            // PathTmp\X_Base plus that extension, and the same name is used in each destination.
            string path = Path.Combine(fInfo.DirectoryName, Path.GetFileNameWithoutExtension(bckFileName) + "." + treatmentsZip.GetFileExtesion(SettingFileStatic.Config_Bkp_TypeZip));

            var file = "";
            // ordemBck counts successful copies so that only the first one records a file size.
            var ordemBck = 0;

            this.PositionBackup = backupStepEnum.CopiandoBckPastaDestino;

            Utility_Events.SavePathLogs("Aguarde, copiando o backup para as pastas destino!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackupExecute_CompactBackupFile_CopyToDestiny));

            isError = false;
            isSuccess = false;

            // A destination that is the temp folder itself is skipped, since the file is already
            // there.
            foreach (string folder in SettingFileStatic.Config_Bkp_PathBackup.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(folder => folder != fInfo.DirectoryName))
            {
                try
                {
                    // Backup TSBM
                    file = Path.Combine(folder, Path.GetFileNameWithoutExtension(bckFileName) + "." + treatmentsZip.GetFileExtesion(SettingFileStatic.Config_Bkp_TypeZip));

                    // overwrite true replaces any file of the same name in the destination.
                    File.Copy(path, file, true);
                    //
                    isSuccess = true;

                    // SaveBackupFileSize receives true for a full (non-incremental) backup and
                    // false for a differential, measured at the first successful destination only.
                    if (ordemBck == 0)
                    {
                        // Se é a geração de um backup diferencial
                        treatmentsFiles.SaveBackupFileSize(file, backup.Incremental ? false : true);
                    }

                    ++ordemBck;
                }
                catch (Exception e)
                {
                    Utility_Events.SavePathLogs("ScheduledBackupExecute_CompactBackupFile_Finish: Falha ao copiar o backup para " + file + ".\n\n" + e.FullMessage(), "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(ScheduledBackupExecute_CompactBackupFile_CopyToDestiny));

                    // A failed copy is logged and the loop moves on to the next folder. For
                    // example, with two folders where the first copy succeeds and the second
                    // fails, both flags end true and the partial-success message is chosen later.
                    isError = true;
                }
            }

            // The compaction stopwatch stops only after all copies, so Config_Bkp_TimeCompaction
            // includes copying to every destination.
            _tempoCompactacao.Stop();
        }

        /// <summary>
        /// Comprime o arquivo de backup
        /// </summary>
        /// <param name="bckFileFullName"></param>
        private void ScheduledBackupExecute_CompactBackupFile_Execute(string bckFileFullName)
        {
            // The compaction stopwatch started below keeps running until the end of
            // ScheduledBackupExecute_CompactBackupFile_CopyToDestiny.
            Utility_Events.SavePathLogs("Aguarde, compactando o backup!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackupExecute_CompactBackupFile_Execute));

            //Inicia crônometro de tempo de compactação
            _tempoCompactacao.Start();
            //
            CompressDatabase(bckFileFullName);
        }

        /// <summary>
        /// Funcao executa backup
        /// </summary>
        /// <param name="server"></param>
        /// <param name="backup"></param>
        /// <param name="dbName"></param>
        /// <param name="bckFileFullName"></param>
        private void ScheduledBackupExecute_Do(Server server, Backup backup, string dbName, string bckFileFullName)
        {
            PositionBackup = backupStepEnum.RealizandoBackup;
            Utility_Events.SavePathLogs("Aguarde, realizando o backup!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackupExecute_Do));
            //
            backup.Database = dbName;
            // Initialize true overwrites any backup sets already in the file. Checksum writes the
            // checksums that the later verification checks, and ContinueAfterError lets SQL Server
            // continue past checksum errors. PercentCompleteNotification 1 raises PercentComplete
            // at every percent.
            backup.Initialize = true;
            backup.Action = BackupActionType.Database;
            backup.PercentCompleteNotification = 1;
            backup.Checksum = true;
            backup.ContinueAfterError = true;
            backup.LogTruncation = BackupTruncateLogType.Truncate;
            backup.Devices.AddDevice(bckFileFullName, DeviceType.File);
            // The handler is attached to this new Backup object only, so each database's progress
            // reaches PercentBackup without stacked subscriptions.
            backup.PercentComplete += this.ScheduledBackupExecute_Do_PercentComplete;
            // SqlBackup runs synchronously and throws on failure, and the catches in
            // ScheduledBackupExecute handle that.
            backup.SqlBackup(server);
        }

        /// <summary>
        /// Metodo complemento backup (atualiza a informação da porcentagem realizada)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduledBackupExecute_Do_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // Only copies the SMO percent into PercentBackup for callers that poll progress.
            try
            {
                this.PercentBackup = e.Percent;
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs("ScheduledBackupExecute_Do_PercentComplete: Erro na geração do Backup: " + ex.FullMessage() + " || " + e.Error.Message, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(ScheduledBackupExecute_Do_PercentComplete));
            }
        }

        /// <summary>
        /// Invoca metodo complemento do métodousado na aplicação de confiabilidade do backup gerado
        /// </summary>
        /// <param name="server"></param>
        /// <param name="bckFileFullName"></param>
        private void ScheduledBackupExecute_Finish(Server server, string bckFileFullName)
        {
            // Verification runs before the backup stopwatch stops, so Config_Bkp_TimeBackup
            // includes it. A failed verification throws a plain Exception, which the last catch in
            // ScheduledBackupExecute handles.
            Utility_Events.SavePathLogs("Aguarde, verificando arquivo de backup gerado!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(ScheduledBackupExecute_Finish));

            //Verificar integridade do backup gerado
            CheckBackupFilesIntegrity(server, bckFileFullName);
            //
            _tempoBackup.Stop();
        }

        /// <summary>
        /// Atualiza tempo de compactação
        /// </summary>
        /// <param name="backup"></param>
        /// <param name="isError"></param>
        /// <param name="isSuccess"></param>
        private void ScheduledBackupExecute_RefreshConfigurations(Backup backup, bool isError, bool isSuccess)
        {
            // A full backup becomes the new master: its time is stored, and
            // Config_Bkp_SizeLastDiff goes back to zero for the percentage rule in
            // ScheduledBackupExecute_SetType_CheckMasterBackup.
            if (!backup.Incremental)
            {
                //É realizado um backup mestre, seta informações pertinerntes ao mestre
                SettingFileStatic.Config_Bkp_MadeMasterBackup = true;
                SettingFileStatic.Config_Bkp_LastBackupMaster = DateTime.Now;
                SettingFileStatic.Config_Bkp_SizeLastDiff = 0;
            }

            // Both flags set means some copies failed and at least one worked. isError alone means
            // none worked. Neither flag set, including when no destination other than the temp
            // folder exists, is treated as success.
            if (isError & isSuccess)
            {
                SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Backup realizado com sucesso com um ou mais erros ao copiar o backup para destino!";
            }
            else if (isError && !isSuccess)
            {
                SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Falha ao copiar o backup para o local de destino!";
            }
            else
            {
                SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Backup realizado com sucesso!";
            }

            // Reaching here means the database backup itself worked, so the consecutive error
            // counter goes back to zero even if copies failed. Config_Bkp_ErrorEmail feeds the
            // once-a-day e-mail gate in SendEmail.
            SettingFileStatic.Config_Bkp_BackupAttemptError = 0;
            SettingFileStatic.Config_Bkp_ErrorEmail = isError;
            // Times are formatted hh:mm:ss from the TimeSpan parts, so 1 hour 5 minutes 9 seconds
            // becomes 01:05:09.
            SettingFileStatic.Config_Bkp_TimeBackup = string.Format(@"{0:00}:{1:00}:{2:00}", _tempoBackup.Elapsed.Hours, _tempoBackup.Elapsed.Minutes, _tempoBackup.Elapsed.Seconds);
            SettingFileStatic.Config_Bkp_TimeCompaction = string.Format(@"{0:00}:{1:00}:{2:00}", _tempoCompactacao.Elapsed.Hours, _tempoCompactacao.Elapsed.Minutes, _tempoCompactacao.Elapsed.Seconds);
            //
            Utility_Events.SavePathLogs(
                (
                isError ? "Backup concluido com sucesso, mas ouve um ou mais erros ao copiar o backup para pasta de destino." : "Backup " + (backup.Incremental ? "diferencial" : "mestre") + " realizado com sucesso."
                ) +
                "\nTempo de Backup: " + SettingFileStatic.Config_Bkp_TimeBackup +
                "\nTempo Compactação: " + SettingFileStatic.Config_Bkp_TimeCompaction,
                "",
                Enumerators.enum_ServiceOrApp.Service_Backup,
                isError ? Enumerators.enum_Notification.Attention : Enumerators.enum_Notification.Success,
                nameof(ScheduledBackupExecute_RefreshConfigurations)
                );
        }

        /// <summary>
        /// Informação para o próximo backup
        /// </summary>
        private void ScheduledBackupExecute_SetNext()
        {
            //Caso seja agendamento ou mais de 3 backup com erro
            if (SettingFileStatic.Config_Bkp_BackupAttemptError > 3 || SettingFileStatic.Config_Bkp_BackupAttemptError == 0)
            {
                //Zera contador de tentativas
                SettingFileStatic.Config_Bkp_BackupAttemptError = 0;
                //
                SettingFileStatic.Config_Bkp_MadeDailyBackup = SettingFileStatic.Config_Bkp_TypeSchedule == 1;
                // A counter of 0 means the last database succeeded, and the normal schedule is
                // set. From 1 to 3 the next try is in 10 minutes. A fourth failure in a row gives
                // 4, which is reset to 0 and returns to the normal schedule. MadeDailyBackup
                // becomes true only in fixed daily mode (TypeSchedule 1).
                SettingFileStatic.Config_Bkp_LastBackupSchedule = DateTime.Now;

                // Cloud mode first schedules the next backup 48 hours after this start. A complete
                // upload in SendFilesToCloud_TransferFiles then replaces that with the fixed-hour
                // rule from SetNextBackupScheduleFixedOrInterval.
                if (SettingFileStatic.Config_Bkp_ActiveCloud)
                    SettingFileStatic.Config_Bkp_NextBackupSchedule = SettingFileStatic.Config_Bkp_BackupStartDateTime.AddHours(48);
                else
                    this.SetNextBackupScheduleFixedOrInterval();
            }
            else
            {
                //Tentar de novo daqui 10 minutos em caso de erro
                SettingFileStatic.Config_Bkp_LastBackupSchedule = DateTime.Now;
                // The retry time is counted from now, not from the start of the failed run.
                SettingFileStatic.Config_Bkp_NextBackupSchedule = DateTime.Now.AddMinutes(10);
            }
        }

        /// <summary>
        /// Indica se o backup é diferencial ou mestre
        /// </summary>
        /// <param name="backup"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        private string ScheduledBackupExecute_SetType(Backup backup, string dbName)
        {
            // A differential is made only when differentials are enabled, a master exists and the
            // master is still considered valid. Otherwise a full backup is made and becomes the
            // new master. The set name is a yyyyMMddHHmmss timestamp, '_', the database name, '_',
            // Config_Bkp_FileBackup with '.', '-' and '/' removed (so 'a.b-c/d' becomes 'abcd'),
            // an optional '_Diferencial', then '.bak'.
            if (SettingFileStatic.Config_Bkp_DifferentialBackup && SettingFileStatic.Config_Bkp_MadeMasterBackup && ScheduledBackupExecute_SetType_CheckMasterBackup())
            {
                //Existe mestre válido, faz backup diferencial do banco
                backup.Incremental = true;
            }
            else
            {
                //Gera backup total do banco
                backup.Incremental = false;
                // DateLastUpload at MinValue makes the 24-hour checks in ScheduledBackup and
                // ScheduledBackupStart_CanExecute treat the upload as overdue until
                // SendFilesToCloud_Finish stores a new date.
                IsBackupMestre = true;

                //Fake up para forçar aplicação a enviar mestre.
                SettingFileStatic.Config_Bkp_DateLastUpload = DateTime.MinValue;
            }
            //
            var bkpName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + dbName + "_" + SettingFileStatic.Config_Bkp_FileBackup.Replace(@".", "").Replace(@"-", "").Replace("/", "") + (backup.Incremental ? "_Diferencial" : "") + ".bak";
            //
            backup.BackupSetName = bkpName;
            //
            return bkpName;
        }

        /// <summary>
        /// Verifica se, baseado nas configurações, o backup de ser full call diff
        /// </summary>
        /// <returns></returns>
        private bool ScheduledBackupExecute_SetType_CheckMasterBackup()
        {
            // Two rules, chosen by Config_Bkp_TypeGenerateMadeMasterBackup. When it is true, the
            // master stays valid while SizeLastMaster × PercentageMadeMasterBackup / 100 is at
            // least SizeLastDiff. For example, a 1000 master at 30 percent gives 300, which covers
            // a 250 differential (differential made) but not a 350 one (new master).
            if (!SettingFileStatic.Config_Bkp_TypeGenerateMadeMasterBackup)
            {
                //Se mestre foi feito dentro do dia determinado.
                if (SettingFileStatic.Config_Bkp_DifferentialBackup)
                {
                    // The day rule keeps a master valid for Config_Bkp_MasterBackupEveryDay days.
                    // For example, a master taken 5 days ago with a 7-day setting is still valid,
                    // so a differential is made.
                    return (SettingFileStatic.Config_Bkp_LastBackupMaster.AddDays(SettingFileStatic.Config_Bkp_MasterBackupEveryDay) > DateTime.Now);
                }

                // With differentials disabled the master never counts as valid, so every backup is
                // full.
                return false;
            }
            else
            {
                //Casa tamanho do mestre > xx % tamanho do diferencial
                return (SettingFileStatic.Config_Bkp_SizeLastMaster * SettingFileStatic.Config_Bkp_PercentageMadeMasterBackup / 100) >= SettingFileStatic.Config_Bkp_SizeLastDiff;
            }
        }

        /// <summary>
        /// Verifica se existe algum backup em execução
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        private bool ScheduledBackupExecute_Start(ref Server server, string dbName)
        {
            // The backup stopwatch starts before connecting, so connection time counts too. It
            // keeps running across databases until the reset after the loop.
            _tempoBackup.Start();

            return this.ScheduledBackupExecute_Start_ConnectToDB(ref server, dbName);
        }

        /// <summary>
        /// Realiza conexão com o banco de dados alvo
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        private bool ScheduledBackupExecute_Start_ConnectToDB(ref Server server, string dbName)
        {
            // A new server object is obtained for each database and handed back to the caller
            // through ref.
            server = treatmentsDatabase.GetServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password);

            var db = server.Databases[dbName];

            if (db is null)
                return false;

            // Only SqlSmoState.Existing counts as ready. Any other state returns false, and the
            // caller skips the database.
            return db.State == SqlSmoState.Existing;
        }

        /// <summary>
        /// Verifica se é possivel fazer backup.
        /// </summary>
        /// <returns></returns>
        private bool ScheduledBackupStart_CanExecute()
        {
            // The checks run in this order: SQL Server installed, system configured, enough disk
            // space, SQL login valid. The first check that fails sets the completed message, logs
            // it and stops the rest. The disk-space and login failures also send an e-mail.
            var can = false;

            if (!treatmentsDatabase.IsHasSQLServerInstalled())
            {
                SettingFileStatic.Config_Bkp_BackupCompletedMessage = "O SQL Server não esta instalado!";
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                //
                Utility_Events.SavePathLogs($"IsCanExecuteBackup: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}",
                    "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Error,
                    nameof(ScheduledBackupStart_CanExecute));
            }
            else if (!SettingFileStatic.Config_Bkp_ConfiguredSystem)
            {
                SettingFileStatic.Config_Bkp_BackupCompletedMessage = "O gerenciador de backup ainda não foi configurado!";
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                //
                Utility_Events.SavePathLogs($"IsCanExecuteBackup: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}",
                    "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Error,
                    nameof(ScheduledBackupStart_CanExecute));
            }
            else
            {
                // Clearing Config_Bkp_SendInformationTS makes ScheduledBackup_Step06 report again
                // in this cycle unless a report succeeds in between.
                SettingFileStatic.Config_Bkp_SendInformationTS = false;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                if (!treatmentsFiles.CheckHDFreeSpace(treatmentsDatabase))
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Espaço insuficiente em disco!";

                    // When the last upload is more than 24 hours old, the next attempt is moved to
                    // one hour from now.
                    if (SettingFileStatic.Config_Bkp_DateLastUpload.DateDiff(DateTime.Now, Enumerators.DateIntervalEnum.Hour) > 24)
                    {
                        SettingFileStatic.Config_Bkp_NextBackupSchedule = DateTime.Now.AddHours(1);
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    }

                    Utility_Events.SavePathLogs($"IsCanExecuteBackup: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}", "",
                        Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(ScheduledBackupStart_CanExecute));
                    this.SendEmail(1, "O processo de backup foi cancelado. Não há espaço suficiente em disco.", true);

                    // CleanupDisk runs after the refusal, so any space it frees helps only the
                    // next attempt.
                    treatmentsFiles.CleanupDisk();
                }
                else if (!treatmentsDatabase.IsCanConnectWithSqlServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password))
                {
                    SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Dados de conexão com o banco de dados são inválidos!";
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                    //
                    Utility_Events.SavePathLogs($"IsCanExecuteBackup: {SettingFileStatic.Config_Bkp_BackupCompletedMessage}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(ScheduledBackupStart_CanExecute));
                    //
                    this.SendEmail(1, "Os dados de conexão com banco de dados são inválidos. Por favor entre em contato com a FenteDex pelo telefone (00) 0000-0000.", true);
                }
                else
                {
                    can = true;
                }
            }

            return can;
        }

        /// <summary>
        /// Limpar backups antigos
        /// </summary>
        private void ScheduledBackupStart_CleanOldBackups()
        {
            // In every folder, masters are pruned first and then differentials, which are given
            // the last master date. The temp folder is emptied after both passes.
            foreach (var pathBackup in SettingFileStatic.Config_Bkp_PathBackup.Split(new[] { ';' }, StringSplitOptions.None).Where(item => !string.IsNullOrEmpty(item)).ToList())
            {
                treatmentsFiles.DeleteOldMasterBackups(pathBackup, SettingFileStatic.Config_Bkp_QuantityBackup);
            }

            foreach (var pathBackup in SettingFileStatic.Config_Bkp_PathBackup.Split(new[] { ';' }, StringSplitOptions.None).Where(item => !string.IsNullOrEmpty(item)).ToList())
            {
                treatmentsFiles.DeleteOldDiferencialBackups(pathBackup, SettingFileStatic.Config_Bkp_QuantityBackup, SettingFileStatic.Config_Bkp_LastBackupMaster);
            }

            //
            treatmentsFiles.DeleteAllFiles(PathTmp);
        }

        /// <summary>
        /// Execução backup por CMD
        /// </summary>
        /// <param name="server"></param>
        /// <param name="dbName"></param>
        /// <param name="copyOnly"></param>
        /// <param name="diferencial"></param>
        /// <param name="pathBackupFile"></param>
        private void BackupByCmd_Execute(Server server, string dbName, bool copyOnly, bool diferencial, params string[] pathBackupFile)
        {
            // Each path in pathBackupFile becomes one file device of the same backup. SQL Server
            // stripes a backup across all its devices, so every file is needed for a restore.
            // BackupByCmd passes a single path.
            PositionBackup = backupStepEnum.RealizandoBackup;
            //
            Backup bkp = new Backup()
            {
                Action = BackupActionType.Database,
                LogTruncation = BackupTruncateLogType.Truncate,
                BackupSetName = dbName + " Backup Completo",
                Database = dbName,
                CopyOnly = copyOnly,
                Incremental = diferencial,
                ContinueAfterError = false,
                Checksum = true,
                Initialize = true
            };

            // A lambda handler copies progress into PercentBackup for this backup only.
            bkp.PercentComplete += (object sender, PercentCompleteEventArgs args) => { this.PercentBackup = args.Percent; };

            //
            foreach (string path in pathBackupFile)
            {
                bkp.Devices.AddDevice(path, DeviceType.File);
            }
            //
            bkp.SqlBackup(server);
        }

        /// <summary>
        /// Verificar estrutura de diretorios
        /// </summary>
        private void WorkDir()
        {
            // The order matters because WorkDir_Set derives the paths the later steps read. A
            // throw in any step is logged and skips the remaining steps for this call.
            try
            {
                this.WorkDir_Set();
                //
                this.WorkDir_Create();
                //
                this.WorkDir_Delete();
                //
                this.WorkDir_Ntfs();
                //
                this.WorkDir_ACL();
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs($"{nameof(WorkDir)}: {e.FullMessage()}\n\n" +
                    $"StackTrace: {e.StackTrace}",
                    "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Error,
                    nameof(WorkDir)
                    );
            }
        }

        /// <summary>
        /// Criar ACL para os diretórios
        /// </summary>
        private void WorkDir_ACL()
        {
            // Each folder is configured once. Its Config_Bkp_IsPath…Cfg flag is set after the
            // first attempt, even when WorkDir_ACL_Config only logged a failure. Settings are
            // saved only when some flag changed.
            var save = false;

            if (PathTmp != null && Directory.Exists(PathTmp) && !SettingFileStatic.Config_Bkp_IsPathTmpCfg)
            {
                this.WorkDir_ACL_Config(PathTmp);
                SettingFileStatic.Config_Bkp_IsPathTmpCfg = true;
                save = true;
            }

            if (PathBackup != null && Directory.Exists(PathBackup) && !SettingFileStatic.Config_Bkp_IsPathBackupCfg)
            {
                this.WorkDir_ACL_Config(PathBackup);
                SettingFileStatic.Config_Bkp_IsPathBackupCfg = true;
                save = true;
            }

            if (PathArqMorto != null && Directory.Exists(PathArqMorto) && !SettingFileStatic.Config_Bkp_IsPathArqMortoCfg)
            {
                this.WorkDir_ACL_Config(PathArqMorto);
                SettingFileStatic.Config_Bkp_IsPathArqMortoCfg = true;
                save = true;
            }

            if (PathChuncks != null && Directory.Exists(PathChuncks) && !SettingFileStatic.Config_Bkp_IsPathChuncksCfg)
            {
                this.WorkDir_ACL_Config(PathChuncks);
                SettingFileStatic.Config_Bkp_IsPathChuncksCfg = true;
                save = true;
            }

            if (save)
            {
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }
        }

        /// <summary>
        /// Configura ACL para diretório
        /// </summary>
        /// <param name="path"></param>
        private void WorkDir_ACL_Config(string path)
        {
            try
            {
                // Everyone gets Modify on the folder, inherited by its files and subfolders.
                var directory = new DirectoryInfo(path);
                DirectorySecurity accessControl = directory.GetAccessControl();
                // WorldSid is the well-known Everyone group, and it needs no domain SID, hence the
                // null.
                SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                accessControl.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.Modify | FileSystemRights.Synchronize, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                // SetAccessControl writes the changed rule set back to the folder. A failure is
                // logged here and not rethrown.
                directory.SetAccessControl(accessControl);
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs($"{nameof(WorkDir_ACL_Config)}: Diretório {path} não pode ser configurado com direitos de acesso (ACL).\n\n{e.FullMessage()}", "",
                    Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(WorkDir_ACL_Config));
            }
        }

        /// <summary>
        /// Criar estrutura de diretórios
        /// </summary>
        private void WorkDir_Create()
        {
            // Each folder is created only when its path is known and the folder is missing. The
            // chunk folder is created only in cloud mode.
            if (PathTmp != null && !Directory.Exists(PathTmp))
            {
                Directory.CreateDirectory(PathTmp);
            }

            if (PathBackup != null && !Directory.Exists(PathBackup))
            {
                Directory.CreateDirectory(PathBackup);
            }

            if (PathArqMorto != null && !Directory.Exists(PathArqMorto))
            {
                Directory.CreateDirectory(PathArqMorto);
            }

            if (PathChuncks != null && !Directory.Exists(PathChuncks) && SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                Directory.CreateDirectory(PathChuncks);
            }
        }

        /// <summary>
        /// Excluir pasta de upload
        /// </summary>
        private void WorkDir_Delete()
        {
            // The upload folder and everything in it are removed on every WorkDir run.
            // Directory.Exists returns false for a null path, so an unset PathUpload is skipped.
            if (Directory.Exists(PathUpload))
            {
                Directory.Delete(PathUpload, true);
            }
        }

        /// <summary>
        /// Desabilitar compressão NTFS dos diretórios de trabalho
        /// </summary>
        private void WorkDir_Ntfs()
        {
            // This runs only once. After NTFS compression is switched off on both folders,
            // Config_Bkp_CompressNtfs is set true and saved, and later calls skip the block.
            if (!SettingFileStatic.Config_Bkp_CompressNtfs && PathTmp != null && PathBackup != null)
            {
                treatmentsFiles.DisableNTFSCompressFolderAndSubFolders(PathTmp);

                treatmentsFiles.DisableNTFSCompressFolderAndSubFolders(PathBackup);

                SettingFileStatic.Config_Bkp_CompressNtfs = true;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }
        }

        /// <summary>
        /// Definições de diretórios
        /// </summary>
        private void WorkDir_Set()
        {
            // The first semicolon-separated destination is the main backup folder. For example,
            // 'D:\Bk;\\srv\bk' gives D:\Bk, with arquivomorto, chuncks and upload under it. A null
            // setting leaves every path unset, PathTmp included. PathTmp is a fixed folder at the
            // root of the drive letter in Config_Bkp_LetterUnit.
            PathBackup = SettingFileStatic.Config_Bkp_PathBackup?.Split(new char[] { ';' }).First();
            if (PathBackup != null)
            {
                PathArqMorto = Path.Combine(PathBackup, "arquivomorto");
                PathChuncks = Path.Combine(PathBackup, "chuncks");
                PathUpload = Path.Combine(PathBackup, "upload");
                PathTmp = SettingFileStatic.Config_Bkp_LetterUnit + ":\\TSBMTemp";
            }
        }

        /// <summary>
        /// Verifica se existe os dados do cliente para pesquisar informações no servidor CYBEVIA
        /// </summary>
        private void IsCanSendToCloud_FixCompanyInfo()
        {
            try
            {
                // Only when the stored CNPJ is empty or fails IsCNPJ are the name and CNPJ taken
                // from the first Empresa row. With no row, nothing changes.
                var cnpj = SettingFileStatic.Config_Bkp_CompanyCnpj;

                if (string.IsNullOrEmpty(cnpj) || !cnpj.IsCNPJ())
                {
                    using (var context = this.GetContextModel(Enumerators.enum_NotMappedEFCore.Service, false))
                    {
                        Empresa empresa = context.Empresa.FirstOrDefault();

                        if (empresa != null)
                        {
                            SettingFileStatic.Config_Bkp_CompanyName = empresa.Fantasia;
                            SettingFileStatic.Config_Bkp_CompanyCnpj = empresa.CNPJ;
                            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs($"{nameof(IsCanSendToCloud_FixCompanyInfo)}: {e.FullMessage()}\n\n" +
                        $"StackTrace: {e.StackTrace}",
                        "",
                        Enumerators.enum_ServiceOrApp.Service_Backup,
                        Enumerators.enum_Notification.Error,
                        nameof(IsCanSendToCloud_FixCompanyInfo)
                        );
            }
        }

        /// <summary>
        /// Cria objeto de Informação do backup para executar envio para servidor cloud
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private BackupInfo SendFilesToCloud_CreateBckInfo(FileInfo file, long chunckPosition, string tamanhoChunks)
        {
            // Each call reads the whole file to compute its SHA-256 hash. The CNPJ loses '/', '.'
            // and '-', so the NN.NNN.NNN/NNNN-NN form becomes 14 digits, which the summary file
            // name relies on.
            var retorno = new BackupInfo()
            {
                Fantasia = SettingFileStatic.Config_Bkp_CompanyName,
                NomeArquivo = file.Name,
                CaminhoChuncks = PathChuncks,
                DataUltimoMestre = SettingFileStatic.Config_Bkp_LastBackupMaster,
                DataUltimoBackup = SettingFileStatic.Config_Bkp_LastBackupSchedule,
                DataProximoBackup = SettingFileStatic.Config_Bkp_NextBackupSchedule,
                Tamanho = file.Length,
                QuantidadeChuncks = chunckPosition,
                CnpjCliente = SettingFileStatic.Config_Bkp_CompanyCnpj.Replace("/", "").Replace(".", "").Replace("-", ""),
                Hash = treatmentsFiles.GetFileHash<SHA256>(file.FullName),
                TamanhoChuncks = tamanhoChunks
            };

            // Times are read from the shared stopwatches as they stand at the moment of the call.
            retorno.TempoBackup = $"{_tempoBackup.Elapsed.Hours:00}:{_tempoBackup.Elapsed.Minutes:00}:{_tempoBackup.Elapsed.Seconds:00}";
            retorno.TempoCompactacao = $"{_tempoCompactacao.Elapsed.Hours:00}:{_tempoCompactacao.Elapsed.Minutes:00}:{_tempoCompactacao.Elapsed.Seconds:00}";


            return retorno;
        }

        /// <summary>
        /// Criação dos arquivos chuncks
        /// </summary>
        /// <param name="bckInfo"></param>
        /// <param name="file"></param>
        private void SendFilesToCloud_CreateChuncksFiles(BackupInfo bckInfo, FileInfo file, bool generateChuncks)
        {
            // Chunks are regenerated when asked to, when the chunk folder is empty or when it
            // holds no .txt summary. Otherwise the chunks already on disk are reused, and only the
            // count and size label are restored.
            DirectoryInfo diChuncks = new DirectoryInfo(this.PathChuncks);
            if (generateChuncks ||
                !diChuncks.GetFiles().Any() ||
                !diChuncks.GetFiles("*.txt").Any())
            {
                //Limpar todos os arquivos chuncks anteriores antes de gerar
                this.SendFilesToCloud_DeleteAllChuncks();
                //
                PositionBackup = backupStepEnum.GerandoChuncks;

                Utility_Events.SavePathLogs("Aguarde, gerando arquivos chuncks!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_CreateChuncksFiles));

                PositionBackup = backupStepEnum.EmProgressoGerandoChuncks;
                using (FileStream fs = new FileStream(file.FullName, FileMode.Open))
                {
                    int readCount;
                    // The buffer size comes from Config_Bkp_SizeFileCloud, and the same buffer is
                    // reused for every read.
                    byte[] bytes = this.SendFilesToCloud_SetChuncksSize(bckInfo, file.Length);
                    //
                    long chunckPosition = 0;

                    // For example, a 2,500,000-byte file with 1 MB chunks (1,048,576 bytes) is
                    // read in parts of 1,048,576, 1,048,576 and 402,848 bytes, giving chunk files
                    // at positions 0, 1 and 2.
                    while ((readCount = fs.Read(bytes, 0, bytes.Length)) != 0)
                    {
                        // copyBytes is trimmed to the bytes actually read, so the last, shorter
                        // chunk carries no leftover bytes from the previous read.
                        byte[] copyBytes = new byte[readCount];
                        // The name is a nine-digit zero-padded position, '_part_' and the source
                        // file name, such as 000000002_part_X.zip.chunck, so sorting by name gives
                        // position order.
                        string chunckName = string.Format(CONST_CHUNCK_NAME, $"{chunckPosition:000000000}", file.Name);
                        //
                        Array.Copy(bytes, 0, copyBytes, 0, readCount);
                        File.WriteAllBytes(Path.Combine(PathChuncks, chunckName), copyBytes);

                        chunckPosition += 1;
                        // CurrentChunck exposes how many chunks have been written so far.
                        CurrentChunck = chunckPosition;
                    }

                    //Informar a quantidade de chuncks no arquivo txt.
                    bckInfo.QuantidadeChuncks = chunckPosition;
                }

                // The summary .txt is written only after all chunks. A folder that has chunks but
                // no .txt, left by an interrupted run, is therefore regenerated on the next call.
                this.SendFilesToCloud_CreateChuncksTXTInfoFiles(bckInfo);
            }
            else
            {
                //Pegar o arquivo txt com maior interação de chuncks
                FileInfo firstFile = diChuncks.GetFiles("*.txt").OrderBy(a => a.LastWriteTime).FirstOrDefault();
                // The count is parsed back from the summary name. Its 14 timestamp characters,
                // '_InfoChuncks_' (13), a 14-digit CNPJ and '_' add up to 42, so the text from
                // index 42 up to '.txt' is the count; a name ending '_57.txt' gives 57. The
                // earliest-written .txt is the one used.
                bckInfo.QuantidadeChuncks = int.Parse(firstFile.Name.Substring(42, firstFile.Name.Replace(".txt", "").Length - 42));
                //Calcular o tamanho de cada chunck
                this.SendFilesToCloud_SetChuncksSize(bckInfo, file.Length);
            }
        }

        /// <summary>
        /// Cria txt com informações dos chuncks
        /// </summary>
        /// <param name="info"></param>
        private void SendFilesToCloud_CreateChuncksTXTInfoFiles(BackupInfo info)
        {
            PositionBackup = backupStepEnum.GerandoTXTChuncks;

            Utility_Events.SavePathLogs("Aguarde, gerando arquivo TXT com as informações sobre o backup!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_CreateChuncksTXTInfoFiles));

            // The name starts with the first 14 characters of the compressed file's name, the
            // timestamp that ScheduledBackupExecute_SetType puts first. It ends with the chunk
            // count that SendFilesToCloud_CreateChuncksFiles parses back.
            using (StreamWriter txtFile = new StreamWriter(Path.Combine(info.CaminhoChuncks, $"{info.NomeArquivo.Substring(0, 14)}_InfoChuncks_{info.CnpjCliente}_{info.QuantidadeChuncks}.txt")))
            {
                txtFile.WriteLine("CNPJ do Cliente: " + info.CnpjCliente);
                txtFile.WriteLine("Fantasia: " + info.Fantasia);
                txtFile.WriteLine("Caminho Chuncks: " + info.CaminhoChuncks);
                txtFile.WriteLine("Tamanho do Chunk para Upload: " + info.TamanhoChuncks);
                txtFile.WriteLine("Tamanho do Zip (bytes): " + treatmentsFiles.GetFileSizeSuffix(info.Tamanho, 1));
                txtFile.WriteLine("Data Ultimo Mestre: " + info.DataUltimoMestre);
                txtFile.WriteLine("Data Ultimo Backup: " + info.DataUltimoBackup);
                txtFile.WriteLine("Data Proximo Backup: " + info.DataProximoBackup);
                txtFile.WriteLine("Quantidade Total de Chuncks: " + info.QuantidadeChuncks);
                txtFile.WriteLine("Tempo de Backup: " + info.TempoBackup);
                txtFile.WriteLine("Tempo de Compactaçãos: " + info.TempoCompactacao);
                txtFile.WriteLine("Nome do Arquivo: " + info.NomeArquivo);
                txtFile.Write("Hash SHA256: " + info.Hash);
                txtFile.Close();
            }
        }

        /// <summary>
        /// Remover a pastas de chuncks
        /// </summary>
        private void SendFilesToCloud_DeleteAllChuncks()
        {
            PositionBackup = backupStepEnum.LimpezaPastas;

            Utility_Events.SavePathLogs("Aguarde, excluíndo arquivos da pasta chunks!", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_DeleteAllChuncks));

            // Every file in the chunk folder is removed, the .txt summary included.
            treatmentsFiles.DeleteAllFiles(PathChuncks);
        }

        /// <summary>
        /// Finalizar o processo
        /// </summary>
        /// <param name="file"></param>
        private void SendFilesToCloud_Finish(FileInfo file)
        {
            PositionBackup = backupStepEnum.FinalizandoEnvioBckSrvCloud;

            // The total is backup plus compaction plus all upload time, including time banked in
            // Config_Bkp_LifeTimeUpload by earlier failed attempts.
            TimeSpan _totalTime = _tempoBackup.Elapsed.Add(_tempoCompactacao.Elapsed);
            _tempoUpload.Stop();
            TimeSpan _uploadTime = SettingFileStatic.Config_Bkp_LifeTimeUpload.Add(_tempoUpload.Elapsed);
            _totalTime = _totalTime.Add(_uploadTime);

            var uploadSeconds = (long)_uploadTime.TotalSeconds;
            // Speed is integer KB per second of upload. For example, 102,400,000 bytes in 200
            // seconds gives 100,000 KB / 200 = 500 KB. Under one whole second of upload it is
            // shown as not estimated, which also avoids dividing by zero.
            var velocidadeUpload = (uploadSeconds == 0 ? "Não estimado" : ((file.Length / 1024) / uploadSeconds).ToString() + " KB");

            SettingFileStatic.Config_Bkp_TimeTotal = string.Format(@"{0:00}:{1:00}:{2:00}", _totalTime.Hours, _totalTime.Minutes, _totalTime.Seconds);
            SettingFileStatic.Config_Bkp_TimeUpload = string.Format(@"{0:00}:{1:00}:{2:00}", _uploadTime.Hours, _uploadTime.Minutes, _uploadTime.Seconds);
            SettingFileStatic.Config_Bkp_Initialized = false;
            SettingFileStatic.Config_Bkp_TransferFiles = false;
            SettingFileStatic.Config_Bkp_FileSent = true;
            SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Upload realizado com sucesso!";
            // DateLastUpload is set only here, and the 24-hour checks elsewhere compare against
            // it. The banked upload time is cleared for the next file.
            SettingFileStatic.Config_Bkp_DateLastUpload = DateTime.Now;
            SettingFileStatic.Config_Bkp_LifeTimeUpload = new TimeSpan(0, 0, 0);
            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

            Utility_Events.SavePathLogs("Upload finalizado.\nTempo estimado: " + SettingFileStatic.Config_Bkp_TimeUpload +
                    "\nVelocidade de upload estimada: " + velocidadeUpload,
                    "",
                    Enumerators.enum_ServiceOrApp.Service_Backup,
                    Enumerators.enum_Notification.Success,
                    nameof(SendFilesToCloud_Finish)
                    );

            if (IsBackupMestre)
            {
                IsBackupMestre = false;
            }

            // The chunk folder is emptied only after a fully accepted upload.
            this.SendFilesToCloud_DeleteAllChuncks();
        }

        /// <summary>
        /// Calcula o tamanho de cada chunck
        /// </summary>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        private byte[] SendFilesToCloud_SetChuncksSize(BackupInfo bckInfo, long fileSize)
        {
            var sizeBytes = 0;
            var stringName = "";

            // Setting values 0 to 7 map to sizes that double from 64 KB up to 8 MB, that is 64 KB
            // × 2 to the power of the value. For example, 3 gives 512 KB, or 524,288 bytes.
            switch (SettingFileStatic.Config_Bkp_SizeFileCloud)
            {
                case 0:
                    sizeBytes = 64 * (1024);
                    stringName = "64 KB";
                    break;

                case 1:
                    sizeBytes = 128 * (1024);
                    stringName = "128 KB";
                    break;

                case 2:
                    sizeBytes = 256 * (1024);
                    stringName = "256 KB";
                    break;

                case 3:
                    sizeBytes = 512 * (1024);
                    stringName = "512 KB";
                    break;

                case 4:
                    sizeBytes = 1024 * (1024);
                    stringName = "1 MB";
                    break;

                case 5:
                    sizeBytes = 2048 * (1024);
                    stringName = "2 MB";
                    break;

                case 6:
                    sizeBytes = 4096 * (1024);
                    stringName = "4 MB";
                    break;

                case 7:
                    sizeBytes = 8192 * (1024);
                    stringName = "8 MB";
                    break;
            }

            // TotalChuncks counts whole chunks only, since the division is on integers. A
            // 2,500,000-byte file at 1 MB gives 2, while the partial last chunk is not counted.
            this.TotalChuncks = fileSize / sizeBytes;
            bckInfo.TamanhoChuncks = stringName;
            return new byte[sizeBytes];
        }

        /// <summary>
        /// Inicio do envio para servidor Cloud
        /// </summary>
        /// <returns></returns>
        private bool SendFilesToCloud_Start()
        {
            bool sendToCloud = false;

            // Starts the upload stopwatch and sends an 'upload in progress' status. It also clears
            // Config_Bkp_SendInformationTS so that ScheduledBackup_Step06 reports again later.
            if (SettingFileStatic.Config_Bkp_ActiveCloud && !string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_ServerWsCloud))
            {
                PositionBackup = backupStepEnum.UploadBckSrvCloud;
                //
                _tempoUpload.Start();
                //
                this.UpdateTechAdminDB("Upload em andamento...");
                //
                SettingFileStatic.Config_Bkp_SendInformationTS = false;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                //
                Utility_Events.SavePathLogs("Aguarde, preparando inicio do upload para nuvem.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_Start));
                sendToCloud = true;
            }

            return sendToCloud;
        }

        /// <summary>
        /// Transferência de chuncks para o servidor
        /// </summary>
        /// <param name="bckInfo"></param>
        private bool SendFilesToCloud_TransferFiles(BackupInfo bckInfo)
        {
            var retorno = false;

            // A missing server logs and returns false, and so does a lost internet connection.
            // Otherwise, in cloud mode, the summary .txt is sent first and then the chunks. With
            // cloud mode off, the method returns false without logging.
            if (SettingFileStatic.Config_Bkp_ActiveCloud && string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_ServerWsCloud))
            {
                Utility_Events.SavePathLogs("SendFilesToCloud_TransferFiles: Não existe servidor cloud configurado para o cliente.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud_TransferFiles));
            }
            else if (SettingFileStatic.Config_Bkp_ActiveCloud && !treatmentsOthers.IsHasInternetConnection())
            {
                Utility_Events.SavePathLogs("SendFilesToCloud_TransferFiles: Sem conexão com a internet.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendFilesToCloud_TransferFiles));
            }
            else
            {
                if (SettingFileStatic.Config_Bkp_ActiveCloud)
                {
                    DirectoryInfo diChuncks = new DirectoryInfo(bckInfo.CaminhoChuncks);
                    // Each sent chunk is deleted, so equal counts mean no chunk has been sent yet.
                    // The start message is therefore logged only for a fresh upload.
                    if (diChuncks.GetFiles("*.chunck").Length == bckInfo.QuantidadeChuncks)
                    {
                        Utility_Events.SavePathLogs("SendFilesToCloud_TransferFiles: Aguarde, iniciando upload de arquivos chunck.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_TransferFiles));
                    }

                    SettingFileStatic.Config_Bkp_TransferFiles = true;
                    SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                    PositionBackup = backupStepEnum.EnviandoBckSrvCloud;
                    // PercentTotalUpload holds the total chunk count, to be read together with
                    // PositionChunck as progress.
                    PercentTotalUpload = (int)bckInfo.QuantidadeChuncks;

                    // The && means chunks are sent only after the .txt step returns true.
                    if (this.SendFilesToCloud_TransferFiles_TXT(bckInfo) &&
                        this.SendFilesToCloud_TransferFiles_Chuncks(bckInfo))
                    {
                        // After a complete upload the next backup follows the fixed-hour or
                        // interval rules, replacing the 48-hour value set by
                        // ScheduledBackupExecute_SetNext.
                        this.SetNextBackupScheduleFixedOrInterval();
                        //
                        SettingFileStatic.Config_Bkp_TransferFiles = false;
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                        Utility_Events.SavePathLogs("SendFilesToCloud_TransferFiles: Upload de arquivos chunck concluído.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_TransferFiles));
                        retorno = true;
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Transferir arquivos chuncks
        /// </summary>
        /// <param name="bckInfo"></param>
        /// <returns></returns>
        private bool SendFilesToCloud_TransferFiles_Chuncks(BackupInfo bckInfo)
        {
            PositionBackup = backupStepEnum.EmProgressoEnvioBckSrvCloud;
            //
            DirectoryInfo diChuncks = new DirectoryInfo(bckInfo.CaminhoChuncks);
            // Sorting by name sends chunks in position order because of the zero-padded prefix.
            // Only files still on disk are sent, so after an interrupted upload the chunks already
            // accepted and deleted are not sent again.
            List<FileInfo> listFiles = diChuncks.GetFiles("*.chunck").OrderBy(a => a.Name).ToList();
            int leftChuncks = listFiles.Count;
            //
            foreach (var file in listFiles)
            {
                // The IP lookup refreshes at most every five minutes, so calling it for each chunk
                // mostly returns the cached value. .Result waits for it synchronously.
                string ipClient = this.GetIpClientFenteDex(bckInfo.CnpjCliente).Result;

                // PositionChunck is the number of chunks already sent; with 10 chunks and 7 left
                // it is 3. Position below is the number before the first '_' in the file name, so
                // 000000003_part_X.zip.chunck gives 3. The data is sent as Base64.
                this.PositionChunck = bckInfo.QuantidadeChuncks - leftChuncks;
                //
                FileChunck fc = new FileChunck()
                {
                    Name = file.Name,
                    Data = Convert.ToBase64String(File.ReadAllBytes(file.FullName)),
                    ClientId = bckInfo.CnpjCliente,
                    Position = long.Parse(file.Name.Substring(0, file.Name.IndexOf("_"))),
                    IpDatabase = Cripto.DoEncryption(ipClient)
                };

                int countAttemptTransferChunck = 0;

                // ComunicateWS returns false both for a refusal and for an error. Each failure
                // waits 500 ms before the next try. On the 20th failure the failure flags are
                // stored and an exception is thrown, after at most about 10 seconds of waiting for
                // one chunk.
                while (!ComunicateWS<bool>(UrlCloud.Cloud_Api, "transferchunck", fc))
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(500));
                    ++countAttemptTransferChunck;

                    if (countAttemptTransferChunck >= 20)
                    {
                        SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Falha de comunicação com o srv cloud";
                        SettingFileStatic.Config_Bkp_FileSent = false;
                        SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                        throw new Exception($"{nameof(SendFilesToCloud_TransferFiles_Chuncks)}: Estouro de número de tentativas envio atingido: {countAttemptTransferChunck}");
                    }
                }

                // A chunk is deleted only after the server accepted it, and the remaining count is
                // then read again from disk.
                File.Delete(file.FullName);
                //

                leftChuncks = diChuncks.GetFiles("*.chunck").Length;
            }
            //
            return leftChuncks <= 0;
        }

        /// <summary>
        /// Transferir arquivo TXT
        /// </summary>
        /// <param name="bckInfo"></param>
        private bool SendFilesToCloud_TransferFiles_TXT(BackupInfo bckInfo)
        {
            DirectoryInfo diChuncks = new DirectoryInfo(bckInfo.CaminhoChuncks);

            // The summary is sent only while the number of chunks on disk still equals the
            // expected count, that is, before any chunk was sent. On a resumed upload this block
            // is skipped and the method still returns true.
            if (diChuncks.GetFiles("*.chunck").Length == bckInfo.QuantidadeChuncks)
            {
                foreach (FileInfo txtFile in diChuncks.GetFiles("*.txt").ToList())
                {
                    string ipClient = this.GetIpClientFenteDex(bckInfo.CnpjCliente).Result;

                    var fc = new FileChunck
                    {
                        Name = txtFile.Name,
                        Data = Convert.ToBase64String(File.ReadAllBytes(txtFile.FullName)),
                        ClientId = bckInfo.CnpjCliente,
                        IpDatabase = Cripto.DoEncryption(ipClient)
                    };

                    int countAttemptTransferTXT = 0;

                    // These retries have no pause between them: 20 immediate attempts, after which
                    // the failure flags are stored and an exception is thrown.
                    while (!ComunicateWS<bool>(UrlCloud.Cloud_Api, "transferchunck", fc))
                    {
                        ++countAttemptTransferTXT;

                        if (countAttemptTransferTXT >= 20)
                        {
                            SettingFileStatic.Config_Bkp_BackupCompletedMessage = "Falha de comunicação com o srv cloud";
                            SettingFileStatic.Config_Bkp_FileSent = false;
                            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
                            throw new Exception($"{nameof(SendFilesToCloud_TransferFiles_TXT)}: Estouro de número de tentativas envio atingido: {countAttemptTransferTXT}");
                        }
                    }

                    Utility_Events.SavePathLogs("SendFilesToCloud_TransferFiles_TXT: O arquivo com informações dos Chuncks foi enviado.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendFilesToCloud_TransferFiles_TXT));
                }
            }

            // Failure is reported only through the exception above, so the return value is always
            // true.
            return true;
        }

        /// <summary>
        /// Um ciclo das config inicial do programa sempre que o backup for executado pelos serviços ou Backup Manager
        /// </summary>
        private void SetInitialConfig()
        {
            // Folders are set up first. Then differential backups are switched on in cloud mode
            // and off otherwise, and the settings are saved.
            this.ScheduledBackup_Step01();

            if (SettingFileStatic.Config_Bkp_ActiveCloud)
            {
                SettingFileStatic.Config_Bkp_DifferentialBackup = true;
            }
            else
            {
                SettingFileStatic.Config_Bkp_DifferentialBackup = false;
            }

            SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

        }

        /// <summary>
        /// Verifica integridade do backup gerado
        /// </summary>
        /// <param name="server"></param>
        /// <param name="filename"></param>
        private void CheckBackupFilesIntegrity(Server server, string filename)
        {
            PositionBackup = backupStepEnum.VerificandoBackup;

            // With Checksum set, SqlVerify runs a verify-only check of the backup media, including
            // its checksums. It reports failure by returning false with a message, which is turned
            // into an exception here so the caller's error handling runs.
            Restore objRestore = new Restore();
            objRestore.Checksum = true;
            objRestore.Devices.AddDevice(filename, DeviceType.File);

            string errorMessage;
            if (!objRestore.SqlVerify(server, out errorMessage))
            {
                throw new Exception("FALHA AO VERIFICAR A MIDIA DE BACKUP." + '\n' + errorMessage);
            }
        }

        /// <summary>
        /// Compacta o arquivo de backup com base no tipo configurado
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="error"></param>
        private void CompressDatabase(string filename, bool error = false)
        {
            PositionBackup = backupStepEnum.CompactandoBackup;
            // Value 0 uses DotNetZip, 2 uses 7-Zip, 3 uses WinRAR, and any other value, 1
            // included, uses SharpZipLib. The error flag reaches only the first two. Placing the
            // default label in the middle does not change matching: it still takes only the values
            // not listed.
            switch (SettingFileStatic.Config_Bkp_TypeZip)
            {
                case 0:
                    treatmentsZip.CompressFile_ByDotNetZip(filename, error);
                    break;

                default:
                    treatmentsZip.CompressFile_BySharpZip(filename, error);
                    break;

                case 2:
                    treatmentsZip.CompressFile_By7Zip(filename);
                    break;

                case 3:
                    treatmentsZip.CompressFile_ByWinRar(filename);
                    break;
            }
        }

        /// <summary>
        /// Atualiza progresso da compactação
        /// </summary>
        /// <param name="value"></param>
        private void CompressDatabase_ProgressUpdated(int value)
        {
            // This handler is subscribed once, when the treatmentsZip getter creates its object.
            // PositionZip and PercentZip receive the same value.
            try
            {
                this.PositionZip = value;
                this.PercentZip = value;
            }
            catch (Exception exc)
            {
                Utility_Events.SavePathLogs("ClassBackup:Zip_ProgressUpdated:" + exc, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(CompressDatabase_ProgressUpdated));
            }
        }

        /// <summary>
        /// Pegar informações do servidor SQL Server
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="info"></param>
        /// <returns></returns>
        private T GetDBInfoFromSrvSqlServer<T>(tipoInfoSrvSqlServerEnum info)
        {
            // Each call gets its own server object from the stored credentials and reads one value
            // of a single database. It then disconnects and converts the value with
            // Convert.ChangeType; for example, Size becomes a double for DBDataSpaceUsage.
            object ret = null;

            var server = treatmentsDatabase.GetServer(SettingFileStatic.Cred_ServerName, SettingFileStatic.Cred_User, SettingFileStatic.Cred_Password);

            // Only the first listed database is read, so 'A;B' reads A.
            var dbName = SettingFileStatic.Config_Bkp_FileDatabase.Split(';')[0];

            switch (info)
            {
                case tipoInfoSrvSqlServerEnum.DBCreateDate:
                    ret = server.Databases[dbName].CreateDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBDataSpaceUsage:
                    ret = server.Databases[dbName].Size;
                    break;

                case tipoInfoSrvSqlServerEnum.DBIndexSpaceUsage:
                    ret = server.Databases[dbName].IndexSpaceUsage;
                    break;

                case tipoInfoSrvSqlServerEnum.DBLastBackupDiff:
                    ret = server.Databases[dbName].LastDifferentialBackupDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBLastBackupFull:
                    ret = server.Databases[dbName].LastBackupDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBSpaceAvailable:
                    ret = server.Databases[dbName].SpaceAvailable;
                    break;

                case tipoInfoSrvSqlServerEnum.DBSqlVersion:
                    ret = server.VersionString;
                    break;
            }

            server.ConnectionContext.Disconnect();

            // A conversion failure throws to the calling property, which then returns its fallback
            // of DateTime.MinValue or empty text.
            return (T)Convert.ChangeType(ret, typeof(T));
        }

        /// <summary>
        /// Retorna o IP do cliente existente no BD cybevia_ti
        /// </summary>
        /// <param name="cnpjCliente"></param>
        /// <returns></returns>
        private async Task<string> GetIpClientFenteDex(string cnpjCliente)
        {
            try
            {
                // The lookup refreshes at most once every five minutes. dtUltimaConsultaIp starts
                // at DateTime.MinValue, so the first call always refreshes. Between refreshes, and
                // after any exception swallowed by the empty catch, the cached IpDatabaseTechAdmin
                // is returned.
                if (dtUltimaConsultaIp.DateDiff(DateTime.Now, Enumerators.DateIntervalEnum.Minute) > 5)
                {
                    dtUltimaConsultaIp = DateTime.Now;
                    //
                    if (string.IsNullOrEmpty(IpDatabaseTechAdmin))
                    {
                        IpDatabaseTechAdmin = string.Empty;
                    }
                    //
                    //Get Ip Atual usando o Get Ip Externo
                    using (WebClient client = new WebClient())
                    {
                        // The public IP is taken as the first dotted quad in a public check-IP
                        // page's reply. A reply with no dotted quad makes the [0] index throw, and
                        // the cached value is kept.
                        string htmlString = await client.DownloadStringTaskAsync("http://checkip.dyndns.org/");
                        //
                        string IpAtual = Regex.Matches(htmlString, @"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}")[0].ToString();
                        //
                        if (string.IsNullOrEmpty(IpAtual))
                        {
                            IpAtual = string.Empty;
                        }
                        //
                        if (!IpDatabaseTechAdmin.Contains(IpAtual))
                        {
                            // The stored value is fetched again from the reporting service only
                            // when the current public IP does not occur in it. Contains is a
                            // substring test on the cached text.
                            IpDatabaseTechAdmin = RestHelper.TsGetResponseRedundacy<string>(
                                    "getipclient",
                                    cnpjCliente,
                                    SrvTS,
                                    null,
                                    "",
                                    "",
                                    false,
                                    true,
                                    0
                                    );
                        }
                    }
                }
            }
            catch
            {
            }
            //
            return IpDatabaseTechAdmin;
        }

        /// <summary>
        /// Enviar e-mail
        /// </summary>
        /// <param name="priority"></param>
        /// <param name="msgErro"></param>
        /// <param name="error"></param>
        /// <param name="stackTrace"></param>
        private void SendEmail(int priority = 1, string msgErro = "", bool error = false, string stackTrace = "")
        {
            // Three gates apply: e-mail must be enabled, at least one address must be set, and an
            // e-mail must not already have gone out today while Config_Bkp_ErrorEmail is set.
            // After copy errors, the third gate lets only the first e-mail of the day through.
            if (!SettingFileStatic.Config_Bkp_SenderEmail)
            {
                return;
            }
            if (string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email1) &&
                string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email2) &&
                string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email3))
            {
                return;
            }
            if (SettingFileStatic.Config_Bkp_DateEmailBackup.Date >= DateTime.Now.Date && SettingFileStatic.Config_Bkp_ErrorEmail)
            {
                return;
            }

            this.PositionBackup = backupStepEnum.EnviandoEMail;

            string mEmailTO = string.Empty;
            string mComputerName = Dns.GetHostEntry(Environment.MachineName).HostName;
            string mMailBody = string.Empty;
            var arrayHtmlMsg = new List<string>();

            // Errors go only to the fixed support address, and successes only to the configured
            // ones. The configured addresses are joined with a trailing ';', so two set addresses
            // give 'first;second;'.
            if (error || !string.IsNullOrEmpty(stackTrace))
            {
                mEmailTO = "backup-support@vendor.example;";
            }
            else
            {
                if (!string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email1)) mEmailTO = SettingFileStatic.Config_Bkp_Email1 + ";";
                if (!string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email2)) mEmailTO += SettingFileStatic.Config_Bkp_Email2 + ";";
                if (!string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_Email3)) mEmailTO += SettingFileStatic.Config_Bkp_Email3 + ";";
            }

            string mMailSubject;

            // The subject reports success when error is false, a web-service failure when error is
            // true and stack text is given, and a generic error otherwise.
            if (!error)
            {
                mMailSubject = NameApp_BM + " (Realização de Backup) (Posto: " + SettingFileStatic.Config_Bkp_CompanyName + " - CNPJ: " + SettingFileStatic.Config_Bkp_CompanyCnpj + ")";
            }
            else if (!string.IsNullOrEmpty(stackTrace))
            {
                mMailSubject = NameApp_BM + " (Falha no WS) (Posto: " + SettingFileStatic.Config_Bkp_CompanyName + " - CNPJ: " + SettingFileStatic.Config_Bkp_CompanyCnpj + ")";
            }
            else
            {
                mMailSubject = "ERRO: " + NameApp_BM + "  (Posto: " + SettingFileStatic.Config_Bkp_CompanyName + " - CNPJ: " + SettingFileStatic.Config_Bkp_CompanyCnpj + ")";
            }
            arrayHtmlMsg.Add(mMailSubject);

            // A backup error gets the manual recovery steps, and a web-service error gets the
            // stack text. For success, mMailBody starts with the generation time set in the else
            // branch.
            if (error && string.IsNullOrEmpty(stackTrace))
            {
                arrayHtmlMsg.Add("<hr/>");
                arrayHtmlMsg.Add("Erro na geração do Backup: " + Environment.NewLine + mMailBody + Environment.NewLine + msgErro);
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("Para tentar solucionar siga os procedimentos abaixo:");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("1º Acesse o menu Iniciar > Programas > FenteDex.");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("2º Execute o programa 'Services [Backup Info]'");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("3º Ao abrir, clique no botão 'Realizar Backup'");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("Aguarde até o término do backup e verifique se no 'Display do programa' aparece a mensagem 'Backup realizado com sucesso.'");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("Se a mensagem for diferente da citada acima, entre em contato com o suporte técnico da " + NameApp + ". Tel:(00) 0000-0000.");
                arrayHtmlMsg.Add("<br> <hr/>");
            }
            else if (!string.IsNullOrEmpty(stackTrace))
            {
                arrayHtmlMsg.Add("<hr/>");
                arrayHtmlMsg.Add("Existe um erro na comunicação do Backup Manager com o WebService da " + NameApp + ".");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("Entre em contato com o suporte técnico da " + NameApp + " ou verifique a sua conexão com a internet.");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("Um programa de 'Firewall' ou 'Antivírus' pode barrar o envio desta informação.");
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add(stackTrace);
                arrayHtmlMsg.Add(Environment.NewLine);
                arrayHtmlMsg.Add("<hr/>");
            }
            else
            {
                mMailBody = "Backup gerado com sucesso " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "<br>";
            }

            // Every variant ends with the version, machine, domain, user, OS and disk-space lines.
            arrayHtmlMsg.Add(Environment.NewLine);
            arrayHtmlMsg.Add("Versão: " + GetAssemblyExecution(Enumerators.enum_ServiceOrApp.Service_Backup).Version);
            arrayHtmlMsg.Add("Nome do Servidor: " + Environment.MachineName);
            arrayHtmlMsg.Add("Nome da Rede/Domínio: " + Environment.UserDomainName);
            arrayHtmlMsg.Add("Nome do Usuário do S.O.: " + Environment.UserName);
            arrayHtmlMsg.Add("Versão do S.O.: " + Environment.OSVersion?.ToString());
            arrayHtmlMsg.Add(Environment.Is64BitOperatingSystem ? "Processamento do S.O: 64 Bits <br>" : "Processamento do S.O: 32 Bits");
            arrayHtmlMsg.AddRange(treatmentsFiles.GetSpaceHDInfoForEmail().Where(itemHd => !string.IsNullOrEmpty(itemHd)).ToList());

            // Aggregate starts from mMailBody (the success line, or empty) and appends each item
            // followed by '<br>'.
            mMailBody = arrayHtmlMsg.Aggregate(mMailBody, (current, item) => current + item + "<br>");

            try
            {
                // If sending throws, the failure is logged and the sent date stays unchanged, so
                // the daily gate above does not block a later attempt.
                base.SendEmail(Enumerators.enum_DFe_AdministrativeEmails.TI, mMailBody, mMailSubject, mEmailTO);

                SettingFileStatic.Config_Bkp_SentEmailMessage = "E-mail enviado com sucesso!";
                SettingFileStatic.Config_Bkp_DateEmailBackup = DateTime.Now;
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);

                Utility_Events.SavePathLogs("E-mail enviado e-mail para " + mEmailTO, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(SendEmail));
            }
            catch
            {
                Utility_Events.SavePathLogs("Erro (20): Falha ao enviar e-mail para " + mEmailTO + ". Verifique as configurações de Firewall ou Roteador.", "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Error, nameof(SendEmail));
            }
        }

        /// <summary>
        /// Atualiza informações de backup no WS CYBEVIA
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool UpdateTechAdminDB_Send(string message)
        {
            // When all three saved 'hh:mm:ss' texts are present, the total is their sum: 00:10:00
            // + 00:02:30 + 00:05:00 = 00:17:30. If any text is empty the total stays zero.
            var _totalTime = TimeSpan.Zero;

            if (!string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_TimeBackup) &&
                !string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_TimeCompaction) &&
                !string.IsNullOrEmpty(SettingFileStatic.Config_Bkp_TimeUpload))
            {
                var _TBackup = TimeSpan.Parse(SettingFileStatic.Config_Bkp_TimeBackup);
                var _TCompactacao = TimeSpan.Parse(SettingFileStatic.Config_Bkp_TimeCompaction);
                var _TUploaded = TimeSpan.Parse(SettingFileStatic.Config_Bkp_TimeUpload);
                _totalTime = _TBackup.Add(_TCompactacao).Add(_TUploaded);
            }

            // Dates earlier than SqlDateTime.MinValue, such as an unset DateTime.MinValue, are
            // raised to that minimum because SQL Server's datetime type cannot hold them. The
            // message is the argument if given, otherwise the completed message, otherwise a fixed
            // placeholder.
            ScheduleInfo scheduleObject = new ScheduleInfo()
            {
                CompanyName = SettingFileStatic.Config_Bkp_CompanyName,
                CompanyCNPJ = SettingFileStatic.Config_Bkp_CompanyCnpj,
                Version = string.Format(Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                TotalBackupTime = _totalTime.ToString(),
                DateLastMaster = SettingFileStatic.Config_Bkp_LastBackupMaster < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value :
                    SettingFileStatic.Config_Bkp_LastBackupMaster,
                MessageBackup = !string.IsNullOrEmpty(message) ? message : SettingFileStatic.Config_Bkp_BackupCompletedMessage ?? "NÃO INFORMADO",
                LastBackup = SettingFileStatic.Config_Bkp_LastBackupSchedule < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value :
                    SettingFileStatic.Config_Bkp_LastBackupSchedule,
                NextBackup = SettingFileStatic.Config_Bkp_NextBackupSchedule < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value :
                    SettingFileStatic.Config_Bkp_NextBackupSchedule
            };

            // This posts to the 'scheduleinfo' service, and any error yields false. On success
            // Config_Bkp_SendInformationTS is set, which stops ScheduledBackup_Step06 from
            // reporting until something clears it.
            var retorno = ComunicateWS<bool>(UrlCloud.TechAdmin, "scheduleinfo", scheduleObject);

            if (retorno)
            {
                if (!string.IsNullOrEmpty(scheduleObject.MessageBackup))
                {
                    Utility_Events.SavePathLogs("WSUpdate: " + scheduleObject.MessageBackup, "", Enumerators.enum_ServiceOrApp.Service_Backup, Enumerators.enum_Notification.Success, nameof(UpdateTechAdminDB_Send));
                }
                SettingFileStatic.Config_Bkp_SendInformationTS = true;
                SettingFileStatic.Config_Bkp_WServiceUpdate = true;
                SettingFileStatic.Config_Bkp_WsEmail = false;
                //
                SettingFile_Save(Enumerators.enum_ServiceOrApp.Service_Backup);
            }

            return retorno;
        }

        /// <summary>
        /// Método para comunicar com WS's apontados no projeto de comunicação do Backup com webservices, tanto servidor do cliente, quanto servidor cloud
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="eUrl"></param>
        /// <param name="service"></param>
        /// <param name="objeto"></param>
        /// <param name="IsThrow"></param>
        /// <param name="IsPost"></param>
        /// <returns></returns>
        private T ComunicateWS<T>(UrlCloud eUrl, string service, object objeto, bool IsThrow = true, bool IsPost = true)
        {
            // The base URL is chosen from eUrl, and then one of eight RestHelper calls by method
            // (POST or GET), by one URL or several, and by proxy on or off. Any exception,
            // including those that IsThrow asks RestHelper to raise, ends in the catch and returns
            // default(T): false, 0 or null.
            try
            {
                string url;

                switch (eUrl)
                {
                    case UrlCloud.Cloud_ApiPortal:
                        // Cloud_ApiPortal uses a fixed address, and Cloud_Api the per-client
                        // upload server. TechAdmin, and any value not listed, uses the configured
                        // status service.
                        url = "https://cloud-portal.example/api/api/";
                        break;

                    case UrlCloud.Cloud_Api:
                        url = SettingFileStatic.Config_Bkp_ServerWsCloud;
                        break;

                    case UrlCloud.TechAdmin:
                    default:
                        url = SettingFileStatic.Config_Bkp_WServiceTsbm;
                        break;
                }

                // Several addresses separated by ';' select the redundancy variants, which receive
                // the list. A null URL makes the comparison false, so the single-URL call is used.
                bool isMultiUrl = url?.Split(";").Length > 1;

                // For GET the payload is sent as objeto.ToString(), so callers pass a string such
                // as a CNPJ or a query text.
                if (IsPost)
                {
                    if (isMultiUrl)
                    {
                        if (SettingFileStatic.Config_Bkp_UseProxy)
                            return RestHelper.TsPostResponseRedundacy<T>(service, url.Split(";").ToList(), objeto, null, false, SettingFileStatic.Config_Bkp_ProxyUser, SettingFileStatic.Config_Bkp_ProxyPass, IsThrow);

                        return RestHelper.TsPostResponseRedundacy<T>(service, url.Split(";").ToList(), objeto, null, false, "", "", IsThrow);
                    }
                    else
                    {
                        if (SettingFileStatic.Config_Bkp_UseProxy)
                            return RestHelper.PostResponse<T>(url, service, objeto, null, false, SettingFileStatic.Config_Bkp_ProxyUser, SettingFileStatic.Config_Bkp_ProxyPass, url, IsThrow);

                        return RestHelper.PostResponse<T>(url, service, objeto, null, false, "", "", "", IsThrow);
                    }
                }
                else
                {
                    if (isMultiUrl)
                    {
                        if (SettingFileStatic.Config_Bkp_UseProxy)
                            return RestHelper.TsGetResponseRedundacy<T>(service, objeto.ToString(), url.Split(";").ToList(), null, SettingFileStatic.Config_Bkp_ProxyUser, SettingFileStatic.Config_Bkp_ProxyPass, IsThrow);

                        return RestHelper.TsGetResponseRedundacy<T>(service, objeto.ToString(), url.Split(";").ToList(), null, "", "", IsThrow);
                    }
                    else
                    {
                        if (SettingFileStatic.Config_Bkp_UseProxy)
                            return RestHelper.GetResponse<T>(url, service, objeto.ToString(), null, url, SettingFileStatic.Config_Bkp_ProxyUser, SettingFileStatic.Config_Bkp_ProxyPass, IsThrow);

                        return RestHelper.GetResponse<T>(url, service, objeto.ToString(), null, "", "", "", IsThrow);
                    }
                }
            }
            catch
            {
                return default(T);
            }
        }

        #endregion METODOS (PRIVATE)

        #region TREATMENTS

        /// <summary>
        /// Created on first use and reused after that. The setter replaces the instance.
        /// </summary>
        private TreatmentsDatabase treatmentsDatabase
        {
            get { return _treatmentsDatabase ?? (_treatmentsDatabase = new TreatmentsDatabase()); }
            set { _treatmentsDatabase = value; }
        }

        private TreatmentsFiles treatmentsFiles
        {
            get { return _treatmentsFiles ?? (_treatmentsFiles = new TreatmentsFiles()); }
            set { _treatmentsFiles = value; }
        }

        /// <summary>
        /// The zip helper is subscribed to CompressDatabase_ProgressUpdated only when this getter
        /// creates it. An object assigned through the setter is not subscribed.
        /// </summary>
        private TreatmentsZip treatmentsZip
        {
            get
            {
                if (_treatmentsZip != null) return _treatmentsZip;
                _treatmentsZip = new TreatmentsZip();
                _treatmentsZip.ProgressUpdatedZip += this.CompressDatabase_ProgressUpdated;
                return _treatmentsZip;
            }
            set { _treatmentsZip = value; }
        }

        private TreatmentsOthers treatmentsOthers
        {
            get { return _treatmentsOthers ?? (_treatmentsOthers = new TreatmentsOthers()); }
            set { _treatmentsOthers = value; }
        }

        /// <summary>
        /// Built once for each instance from the service enum's description, and used in e-mail
        /// subjects.
        /// </summary>
        public string NameApp_BM = "FenteDex - " + Enumerators.enum_ServiceOrApp.Service_Backup.GetEnumDescription();

        /// <summary>
        /// Cached result of the IP lookup. It starts empty, so the first refresh queries the
        /// reporting service.
        /// </summary>
        private string IpDatabaseTechAdmin = string.Empty;

        #endregion TREATMENTS

        #region PROPERTIES

        // Constant
        private const string CONST_CHUNCK_NAME = "{0}_part_{1}.chunck";

        /// <summary>
        /// Time of the last IP refresh. Its default of DateTime.MinValue forces a refresh on the
        /// first call.
        /// </summary>
        private DateTime dtUltimaConsultaIp;

        // Treatments
        private TreatmentsDatabase _treatmentsDatabase;

        private TreatmentsFiles _treatmentsFiles;
        private TreatmentsZip _treatmentsZip;
        private TreatmentsOthers _treatmentsOthers;

        // Internal control
        private readonly Stopwatch _tempoBackup = new Stopwatch();

        /// <summary>
        /// The stopwatches are shared across methods: _tempoBackup runs from connecting through
        /// verification, _tempoCompactacao covers compression plus copying, and _tempoUpload covers
        /// one upload attempt.
        /// </summary>
        private readonly Stopwatch _tempoCompactacao = new Stopwatch();
        private readonly Stopwatch _tempoUpload = new Stopwatch();
        /// <summary>
        /// True only while SendFilesToCloud runs its single retry.
        /// </summary>
        private bool _isRepeatingUpload;

        /// <summary>
        /// Number of chunk files written so far during generation.
        /// </summary>
        public long CurrentChunck { get; set; }

        //Define para psql do banco de dados
        private bool IsBackupMestre { get; set; } = false;

        /// <summary>
        /// Set by WorkDir_Set, and null until a backup path is configured.
        /// </summary>
        private string PathArqMorto { get; set; }
        private string PathBackup { get; set; }
        private string PathChuncks { get; set; }

        //Backup Manager
        private string PathTmp { get; set; }

        private string PathUpload { get; set; }
        /// <summary>
        /// Progress values for callers: PercentBackup holds SMO's backup percent,
        /// PercentTotalUpload the total chunk count, and PercentZip the compression progress.
        /// </summary>
        public int PercentBackup { get; set; }
        public int PercentTotalUpload { get; set; }
        public int PercentZip { get; set; }
        /// <summary>
        /// Current stage, starting at Inicializando. Each stage writes its value before it starts.
        /// </summary>
        public backupStepEnum PositionBackup { get; set; } = backupStepEnum.Inicializando;
        /// <summary>
        /// PositionChunck counts chunks already sent, and TotalChuncks counts whole chunks by size
        /// division.
        /// </summary>
        public long PositionChunck { get; set; }
        private int PositionZip { get; set; }
        public long TotalChuncks { get; set; }

        /// <summary>
        /// The main members run from 0 to 18, and the aliases share those values, so comparisons
        /// and casts behave the same whichever name is used. Enum.ToString on a value that has
        /// several names may return any one of them.
        /// </summary>
        public enum backupStepEnum
        {
            Inicializando = 0,
            RealizandoBackup,
            VerificandoBackup,
            CompactandoBackup,
            CopiandoBckPastaDestino,
            ExcluindoArqTMP,
            EnviandoEMail,
            RealizandoShrink,
            GerandoChuncks,
            GerandoTXTChuncks,
            EnviandoBckSrvCloud,
            EmProgressoEnvioBckSrvCloud,
            LimpezaPastas,
            FinalizandoEnvioBckSrvCloud,
            UploadBckSrvCloud,
            EnviandoInfoSrvFenteDex,
            FalhaUploadBckSrvCloud,
            VerificandoIntegridadoBD,
            EmProgressoGerandoChuncks,

            // English names used by the backup forms, each one the same value as the member above
            // of the same meaning.
            InitBackup = Inicializando, Inicializing = Inicializando,
            PerformingProcedure = RealizandoBackup, Backup = RealizandoBackup,
            VerifyMidia = VerificandoBackup, VerifyBackup = VerificandoBackup,
            Compress = CompactandoBackup, CompresssBackup = CompactandoBackup,
            CopyToFolder = CopiandoBckPastaDestino, CopyToBackupFolder = CopiandoBckPastaDestino,
            DeleteTemporaryFiles = ExcluindoArqTMP, ClearTempFolder = ExcluindoArqTMP,
            SendEmail = EnviandoEMail,
            Shrink = RealizandoShrink, DBShrink = RealizandoShrink,
            SplitingFiles = GerandoChuncks, BreakingFile = GerandoChuncks,
            GetListChunksToRestore = GerandoTXTChuncks, AssemblyList = GerandoTXTChuncks,
            UploadSendToCloud = EnviandoBckSrvCloud, SendFile = EnviandoBckSrvCloud,
            WaitingUploadEnd = EmProgressoEnvioBckSrvCloud, UploadFile = EmProgressoEnvioBckSrvCloud,
            ClearFolder = LimpezaPastas, FinalizeFolder = LimpezaPastas,
            EndUpload = FinalizandoEnvioBckSrvCloud, UploadCompleted = FinalizandoEnvioBckSrvCloud,
            StartUploadCloud = UploadBckSrvCloud, CloudConnecting = UploadBckSrvCloud,
            SendInfoToFenteDex = EnviandoInfoSrvFenteDex, CloudConnectingInfoTsp = EnviandoInfoSrvFenteDex,
            FailSendToCloud = FalhaUploadBckSrvCloud, CloudConnectingInfoTspError = FalhaUploadBckSrvCloud,
            CheckDatabaseIntegrity = VerificandoIntegridadoBD, CheckDBIntegrity = VerificandoIntegridadoBD,
            GenerateChunks = EmProgressoGerandoChuncks,
        }

        public enum repairEnum
        {
            None = 0,
            Repair,
            RepairDataLoss
        }

        /// <summary>
        /// Selects the base address in ComunicateWS.
        /// </summary>
        public enum UrlCloud
        {
            Cloud_ApiPortal, Cloud_Api, TechAdmin
        }

        /// <summary>
        /// Selects which value GetDBInfoFromSrvSqlServer reads.
        /// </summary>
        private enum tipoInfoSrvSqlServerEnum
        {
            DBCreateDate,
            DBDataSpaceUsage,
            DBIndexSpaceUsage,
            DBLastBackupDiff,
            DBLastBackupFull,
            DBSpaceAvailable,
            DBSqlVersion
        }

        /// <summary>
        /// Data da criação do banco de dados
        /// </summary>
        public DateTime CreateDate
        {
            // Every read opens a connection and queries SQL Server, and any failure returns
            // DateTime.MinValue.
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBCreateDate);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Tamanho do banco de dados
        /// </summary>
        public string DataSpaceUsage
        {
            // SMO reports Size in MB. It is formatted with the current culture and ' MB' appended;
            // a failure returns empty text.
            get
            {
                try
                {
                    var ReturnedValue = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBDataSpaceUsage);

                    return ReturnedValue.ToString() + " MB";
                }
                catch
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Tamanho dos indices do banco de dados
        /// </summary>
        public string IndexSpace
        {
            // SMO reports IndexSpaceUsage in KB, so ' KB' is appended, and a failure returns empty
            // text.
            get
            {
                try
                {
                    var ReturnedValue = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBIndexSpaceUsage);

                    return ReturnedValue.ToString() + " KB";
                }
                catch
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Data do último backup diferencial realizado
        /// </summary>
        public DateTime LastBackupDiff
        {
            // Reads the first listed database's last differential backup date, or
            // DateTime.MinValue on failure.
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBLastBackupDiff);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Data do último backup full realizado
        /// </summary>
        public DateTime LastBackupFull
        {
            // Reads the first listed database's last full backup date, or DateTime.MinValue on
            // failure.
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBLastBackupFull);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// Tamanho do arquivo restante
        /// </summary>
        public string SpaceAvailable
        {
            // SMO reports SpaceAvailable in KB, so ' KB' is appended, and a failure returns empty
            // text.
            get
            {
                try
                {
                    var ReturnedValue = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBSpaceAvailable);

                    return ReturnedValue.ToString() + " KB";
                }
                catch
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Descrição da versão do SQL Server
        /// </summary>
        public string SqlVersion
        {
            // The server's version text, or empty text when the connection or the read fails.
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<string>(tipoInfoSrvSqlServerEnum.DBSqlVersion);
                }
                catch
                {
                    return String.Empty;
                }
            }
        }

        #endregion PROPERTIES
    }
}
