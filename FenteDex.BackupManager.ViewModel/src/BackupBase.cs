/*
 * Runs the SQL Server backup cycle of a backup service and reports on it. ScheduledBackup reloads
 * the stored FileConfiguration, prepares the work folders and resends pending cloud uploads. Once
 * NextBackupSchedule has passed, it runs ScheduledBackupStart, which backs up each database
 * through SMO, verifies and compresses the file in a temporary folder and copies it to the backup
 * folders. For cloud customers, the compressed files are then cut into numbered chunk files plus a
 * .txt descriptor and posted one by one. The next chunk index is saved before each post so a later
 * pass can resume. Progress properties feed a display, and outcomes go to the event log, e-mail
 * and a remote status service.
 */
using Ini.Net;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using FenteDex.BackupManager.ContextModel;
using FenteDex.BackupManager.ViewModel.Properties;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Helpers;
using FenteDex.Framework.InfraModel;
using FenteDex.Framework.Security;

namespace FenteDex.BackupManager.ViewModel
{
    /// <summary>
    /// State is split between fields for the current run and fileConfiguration. Most steps write
    /// progress flags such as Initialized, TransferFiles and FileSent there and call Save, so the
    /// flags outlast the pass and a restart. Several methods call Load, which replaces any change
    /// not yet saved.
    /// </summary>
    public class BackupBase
    {
        /// <summary>
        /// Passed as the build number to SelftUpdate in SelfUpdate.
        /// </summary>
        private const int CONST_CURRENT_SERVICE_BUILD = 0;

        /// <summary>
        /// Chunk file name pattern: {0} is the 0-based chunk index and {1} the compressed file's
        /// name, so chunk 3 of A.zip becomes 3_part_A.zip.chunck. Generation and upload must build
        /// names the same way.
        /// </summary>
        private const string CONST_CHUNCK_NAME = "{0}_part_{1}.chunck";
        /// <summary>
        /// The two status endpoints are always passed together to TsPostResponseRedundacy for
        /// endpoint lookup, cloud authorization and status reports.
        /// </summary>
        private const string CONST_SERVIDORTS_01 = "http://srv1.cloudbackup.example/tsbmrest/service.svc/";
        private const string CONST_SERVIDORTS_02 = "http://srv2.cloudbackup.example/tsbmrest/service.svc/";
        /// <summary>
        /// Base address polled by ScheduledBackup_Step03_CheckRequest for remote backup requests.
        /// </summary>
        private const string CONST_URLAPI = "http://203.0.113.10/api/";

        /// <summary>
        /// Published through PositionBackup as each phase starts. The order of the values is not
        /// the order of execution; for example, FalhaUploadBckSrvCloud (16) can follow
        /// EmProgressoEnvioBckSrvCloud (11).
        /// </summary>
        public enum backupStepEnum
        {
            Inicializando = 0,
            RealizandoBackup = 1,
            VerificandoBackup = 2,
            CompactandoBackup = 3,
            CopiandoBckPastaDestino = 4,
            ExcluindoArqTMP = 5,
            EnviandoEMail = 6,
            RealizandoShrink = 7,
            GerandoChuncks = 8,
            GerandoTXTChuncks = 9,
            EnviandoBckSrvCloud = 10,
            EmProgressoEnvioBckSrvCloud = 11,
            LimpezaPastas = 12,
            FinalizandoEnvioBckSrvCloud = 13,
            UploadBckSrvCloud = 14,
            EnviandoInfoSrvFenteDex = 15,
            FalhaUploadBckSrvCloud = 16,
            VerificandoIntegridadoBD = 17,
            EmProgressoGerandoChuncks = 18,
        }

        /// <summary>
        /// Selects which database or server property GetDBInfoFromSrvSqlServer reads.
        /// </summary>
        enum tipoInfoSrvSqlServerEnum
        {
            DBCreateDate = 0,
            DBDataSpaceUsage = 1,
            DBIndexSpaceUsage = 2,
            DBLastBackupDiff = 3,
            DBLastBackupFull = 4,
            DBSpaceAvailable = 5,
            DBSqlVersion = 6
        }
        public enum repairEnum
        {
            None,
            Repair,
            RepairDataLoss,
        }

        /// <summary>
        /// Index of the chunk being sent. It is loaded from NextFileCloud when a transfer starts
        /// and advanced per chunk. SendFilesToCloud writes it back to NextFileCloud when an upload
        /// fails, so the next attempt resumes there.
        /// </summary>
        int _globalProximoChunck;

        /// <summary>
        /// True only while SendFilesToCloud runs its single retry, so an exception during the retry
        /// is recorded instead of triggering another retry.
        /// </summary>
        bool _isRepeatingUpload;

        Framework.ServicesInfo.ServiceInfo _serviceinfo;

        Framework.UpdateService.SelftUpdate _selfUpdate;

        FileConfiguration _fileConfiguration;

        TreatmentsDatabase _treatmentsDatabase;

        TreatmentsFiles _treatmentsFiles;

        TreatmentsZip _treatmentsZip;

        TreatmentsOthers _treatmentsOthers;

        /// <summary>
        /// The backup and compression stopwatches are reset only after the whole database loop in
        /// ScheduledBackupExecute. Each Start therefore resumes, and elapsed times add up across
        /// databases. The upload stopwatch is reset at the end of every SendFilesToCloud.
        /// </summary>
        private System.Diagnostics.Stopwatch _tempoBackup = new System.Diagnostics.Stopwatch();
        private System.Diagnostics.Stopwatch _tempoCompactacao = new System.Diagnostics.Stopwatch();
        private System.Diagnostics.Stopwatch _tempoUpload = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Work folders derived by WorkDir_Set from the configuration. They stay null until WorkDir
        /// runs, and ScheduledBackup_Step02 recomputes them after each reload so a changed
        /// PathBackup or LetterUnit takes effect.
        /// </summary>
        string _pathArqMorto;
        string _pathBackup;
        string _pathChuncks;
        string _pathTmp;
        string _pathUpload;

        /// <summary>
        /// FixFileCfgValues calls Load first, so WorkDir derives the folders from the stored
        /// configuration rather than from an unloaded instance.
        /// </summary>
        public BackupBase()
        {
            FixFileCfgValues();
            WorkDir();
        }

        /// <summary>
        /// Count of chunk files written so far by SendFilesToCloud_CreateChuncksFiles for the
        /// current file.
        /// </summary>
        public long CurrentChunck { get; set; }

        public FileConfiguration fileConfiguration
        {
            // Created on first use. The Load calls throughout the class refresh this same instance
            // from storage instead of replacing it.
            get { return _fileConfiguration ?? (_fileConfiguration = new FileConfiguration()); }
            set { _fileConfiguration = value; }
        }

        /// <summary>
        /// Fixed HH:mm interval that FixFileCfgValues forces for cloud customers.
        /// SetNextBackupScheduleFixedOrInterval reads hours from characters 0-1 and minutes from
        /// 3-4, so '23:00' puts the next run 23 hours ahead.
        /// </summary>
        public string IntervalScheduleForBckCloud
        {
            get { return "23:00"; }
        }

        /// <summary>
        /// A null ActiveCloud counts as off. IsCanSendToCloud sets the value from the remote
        /// authorization answer.
        /// </summary>
        bool IsBackupCloud
        {
            get
            {
                if (this.fileConfiguration.ActiveCloud.HasValue)
                {
                    return fileConfiguration.ActiveCloud.Value;
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Set when ScheduledBackupExecute_SetType chooses a full backup; cleared in
        /// SendFilesToCloud_Finish.
        /// </summary>
        bool IsBackupMestre { get; set; }

        /// <summary>
        /// Progress values for a display. PercentBackup comes from SMO's PercentComplete event,
        /// PercentZip from the compressor's progress event and PositionChunck is the 1-based chunk
        /// being posted. PercentTotalUpload holds the chunk total of the file being sent, not a
        /// percentage.
        /// </summary>
        public int PercentBackup { get; set; }

        public int PercentTotalUpload { get; set; }

        public int PercentZip { get; set; }

        public backupStepEnum PositionBackup { get; set; }

        public int PositionChunck { get; set; }

        int PositionZip { get; set; }

        /// <summary>
        /// Set in SendFilesToCloud_SetChuncksSize by integer division, so it leaves out a final
        /// partial chunk. For example, a 10,500,000-byte file with 1 MB chunks gives 10 here, while
        /// 11 chunk files are written.
        /// </summary>
        public long TotalChuncks { get; set; }

        TreatmentsDatabase treatmentsDatabase
        {
            get { return _treatmentsDatabase ?? (_treatmentsDatabase = new TreatmentsDatabase()); }
            set { _treatmentsDatabase = value; }
        }

        TreatmentsFiles treatmentsFiles
        {
            get { return _treatmentsFiles ?? (_treatmentsFiles = new TreatmentsFiles()); }
            set { _treatmentsFiles = value; }
        }

        TreatmentsOthers treatmentsOthers
        {
            get { return _treatmentsOthers ?? (_treatmentsOthers = new TreatmentsOthers()); }
            set { _treatmentsOthers = value; }
        }

        /// <summary>
        /// The progress handler is attached only when this getter creates the instance. A
        /// TreatmentsZip assigned through the setter reports no progress unless it is wired
        /// elsewhere.
        /// </summary>
        TreatmentsZip treatmentsZip
        {
            get
            {
                if (_treatmentsZip == null)
                {
                    _treatmentsZip = new TreatmentsZip();
                    _treatmentsZip.ProgressUpdatedZip += CompressDatabase_ProgressUpdated;
                }
                return _treatmentsZip;
            }
            set { _treatmentsZip = value; }
        }

        /// <summary>
        /// Builds one SQL Server connection string for each database name in FileDatabase that
        /// passes the name filter. Each uses the configured server, user and password plus a fixed
        /// App name. The result is handed to ServiceInfo.
        /// </summary>
        List<string> ConnectionString
        {
            get
            {
                return fileConfiguration.FileDatabase
                    .Split(';')
                    .Where(item => !string.IsNullOrEmpty(item) && item.Contains("BeltaDex") || item.Contains("TechConv"))
                    .Select(item => string.Format("data source={0};user id={1};password={2};initial catalog={3};persist security info=True;MultipleActiveResultSets=True;App={4}",
                                                   fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase, item, "TSBM"))
                    .ToList();
            }
        }

        public Framework.UpdateService.SelftUpdate SelfUpdate
        {
            get
            {
                // The configured password goes through TsCripto.Encriptar before it enters this
                // string.
                string Connstr = "Data Source=" + fileConfiguration.ServerDatabase + ";User ID=" + fileConfiguration.UserDatabase + ";Password=" + TsCripto.Encriptar(fileConfiguration.PassDatabase);
                // Created once; after that, the string built on each read is discarded because the
                // cached instance is returned.
                return _selfUpdate ?? (_selfUpdate = new Framework.UpdateService.SelftUpdate("BM", "BM - FenteDex", Connstr, CONST_CURRENT_SERVICE_BUILD));
            }
        }

        public Framework.ServicesInfo.ServiceInfo ServiceInfo
        {
            // Created once with the connection strings available at that moment, so later
            // configuration changes do not reach it.
            get { return _serviceinfo ?? (_serviceinfo = new Framework.ServicesInfo.ServiceInfo(fileConfiguration.Tsus, "BM", "BM - FenteDex", ConnectionString, "")); }
        }

        /// <summary>
        /// Each database property below opens its own server connection through
        /// GetDBInfoFromSrvSqlServer and reads the first database listed in FileDatabase. Any
        /// failure becomes DateTime.MinValue or an empty string instead of an exception, so a
        /// display can poll them freely.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                try
                {
                    return GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBCreateDate);
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// SMO reports Database.Size in megabytes, which explains the MB suffix; IndexSpaceUsage
        /// and SpaceAvailable are in kilobytes, hence KB below.
        /// </summary>
        public string DataSpaceUsage
        {
            get
            {
                try
                {
                    var info = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBDataSpaceUsage);
                    return info + " MB";
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return string.Empty;
                }
            }
        }

        public string IndexSpace
        {
            get
            {
                try
                {
                    var info = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBIndexSpaceUsage);
                    return info + " KB";
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return string.Empty;
                }
            }
        }

        public DateTime LastBackupDiff
        {
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBLastBackupDiff);
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return DateTime.MinValue;
                }
            }
        }

        public DateTime LastBackupFull
        {
            get
            {
                try
                {
                    return this.GetDBInfoFromSrvSqlServer<DateTime>(tipoInfoSrvSqlServerEnum.DBLastBackupFull);
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return DateTime.MinValue;
                }
            }
        }

        public string SpaceAvailable
        {
            get
            {
                try
                {
                    var info = this.GetDBInfoFromSrvSqlServer<double>(tipoInfoSrvSqlServerEnum.DBSpaceAvailable);
                    return info + " KB";
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return string.Empty;
                }
            }
        }

        public string SqlVersion
        {
            get
            {
                try
                {
                    return GetDBInfoFromSrvSqlServer<string>(tipoInfoSrvSqlServerEnum.DBSqlVersion);
                }
                catch
                {
                    //Falha ao tentar obter a informação no server
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Makes a one-off copy of each database in FileDatabase. The steps are an integrity check,
        /// a shrink, then a copy-only backup to a .bak in the temp folder named after the target.
        /// The .bak is then verified and compressed, the .bak is deleted, and the compressed file
        /// in the temp folder that bears bckFileFullName's file name is moved to bckFileFullName.
        /// Failures are only logged. Initialized stays true until the finally block resets it.
        /// </summary>
        public void BackupByCmd(string bckFileFullName)
        {
            try
            {
                var server = treatmentsDatabase.GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);
                // Initialized marks a backup in progress. While it is set,
                // ScheduledBackup_Step03_CheckRequest ignores remote requests.
                fileConfiguration.Initialized = true;
                fileConfiguration.Save();

                string bckTmp = _pathTmp + "\\" + Path.GetFileNameWithoutExtension(bckFileFullName) + ".bak";
                foreach (string item in fileConfiguration.FileDatabase.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    treatmentsDatabase.CheckDataBase(server.Databases[item], this);
                    treatmentsDatabase.ShrinkDB(item, this);
                    // Copy-only keeps this backup out of the differential chain, so the next
                    // scheduled differential still builds on the last scheduled full backup.
                    BackupByCmd_Execute(server, item, true, false, bckTmp);
                    CheckBackupFilesIntegrity(server, bckTmp);
                    CompressDatabase(bckTmp);
                    PositionBackup = backupStepEnum.ExcluindoArqTMP;
                    if (File.Exists(bckTmp))
                    {
                        File.Delete(bckTmp);
                    }
                    PositionBackup = backupStepEnum.CopiandoBckPastaDestino;
                    File.Move(_pathTmp + "\\" + Path.GetFileName(bckFileFullName), bckFileFullName);
                    server.ConnectionContext.Disconnect();
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("BackupByCmd: Falha na tentativa de gerar backup por comando (avulso).\nMensagem de Erro: " + ex.FullMessage() + "\n\n" + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                fileConfiguration.Initialized = false;
                fileConfiguration.Save();
            }
        }

        /// <summary>
        /// Asks the status servers for this CNPJ's upload endpoint and stores the answer in
        /// ServerWsCloud. On an empty answer or a failed call, only a log entry is written and any
        /// endpoint saved earlier stays, which SendFilesToCloud_Start then still accepts.
        /// </summary>
        public void GetCloudServer(string cnpj)
        {
            try
            {
                var urlServidores = new List<string> { CONST_SERVIDORTS_01, CONST_SERVIDORTS_02 };
                var endpoint = FenteDexHelper.TsPostResponseRedundacy<string>("servercloud", urlServidores, cnpj);

                if (string.IsNullOrEmpty(endpoint))
                {
                    Events.EvtLog.WriteEntry("GetCloudServer: Este cliente não possui servidor de Backup cloud configurado. Entre em contato com FenteDex.", System.Diagnostics.EventLogEntryType.Error);
                }
                else
                {
                    this.fileConfiguration.ServerWsCloud = endpoint;
                    this.fileConfiguration.Save();
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("GetCloudServer: Falha ao comunicar com o servidor da FenteDex para obter caminho do servidor. Verifique as configurações de Firewall ou Roteador." + Environment.NewLine + "Mensagem de Erro: " + ex.FullMessage() + "\n\n " + ex.StackTrace, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Does nothing unless ScheduledBackupStart_CanExecute passes. Network folders (entries
        /// starting with a double backslash) are mapped first, then older files are moved aside and
        /// pruned, and only then does the backup run. The upload or total-time record and the
        /// success e-mail follow only when every database succeeded. Shares are unmapped at the
        /// end.
        /// </summary>
        public void ScheduledBackupStart()
        {
            if (ScheduledBackupStart_CanExecute())
            {
                //Fazer o mapeamento dos dispositivos de rede
                foreach (string folder in fileConfiguration.PathBackup.Split(';').Where(item => !string.IsNullOrEmpty(item) && item.StartsWith("\\")))
                {
                    treatmentsOthers.NetWorkMap(fileConfiguration.UserNetwork, fileConfiguration.PasswordNetwork, folder, treatmentsFiles);
                }

                foreach (var caminho in fileConfiguration.PathBackup.Split(';').Where(item => !string.IsNullOrEmpty(item)))
                {
                    // LastBackupMaster.Value throws InvalidOperationException when no master date
                    // is stored. That ends the pass in ScheduledBackup's catch, which reschedules
                    // one hour later.
                    treatmentsFiles.MoveToDeadFile(caminho,
                                                   fileConfiguration.LastBackupMaster.Value,
                                                   treatmentsZip);
                }

                //deleta os arquivos mais antigos com base na quantidade configurada no TSBM
                ScheduledBackupStart_CleanOldBackups();

                //Realizar o Backup
                if (ScheduledBackupExecute())
                {
                    //Enviando para a Nuvem
                    if (this.IsBackupCloud)
                    {
                        // Reached only when ScheduledBackupExecute returned true, meaning no
                        // database threw. Cloud customers upload with fresh chunks here.
                        SendFilesToCloud();
                    }
                    else
                    {
                        #region Soma do tempo de processo
                        // Without cloud upload, the total is backup time plus compression time;
                        // for example, 00:12:30 and 00:04:10 give 00:16:40.
                        var tempoTotal = _tempoBackup.Elapsed.Add(_tempoCompactacao.Elapsed);
                        fileConfiguration.TimeTotal = $"{tempoTotal.Hours:00}:{tempoTotal.Minutes:00}:{tempoTotal.Seconds:00}";
                        fileConfiguration.Save();
                        #endregion
                    }
                    // Called with defaults: priority 1, no error flag and no stack text, so
                    // SendEmail uses the success subject and body.
                    SendEmail();
                }

                treatmentsOthers.NetWorkUnMap();
            }
        }

        /// <summary>
        /// Sends every compressed file in the main backup folder, oldest first, as chunks. With
        /// generateChuncks false, chunk files already on disk are reused and sending resumes at
        /// NextFileCloud. Timeouts and out-of-range errors are recorded at once. Any other
        /// exception triggers one recursive retry that reuses chunks, and only a failure of that
        /// retry is recorded. The finally block always stops and resets the upload stopwatch and
        /// reports through UpdateTechAdminDB.
        /// </summary>
        public void SendFilesToCloud(bool generateChuncks = true)
        {
            string msgError = "";
            string msgErrorTS = "";
            string msgUser = "";
            string msgTitleEmail = "";

            bool error = false;
            bool repeatUpload = false;

            try
            {
                if (SendFilesToCloud_Start())
                {
                    //Pegando a lista de Arquivos
                    var dir = new DirectoryInfo(_pathBackup);

                    // FileSent becomes true when no file with a compressor extension is waiting,
                    // which stops ScheduledBackup_Step03 from resending. Otherwise it stays false
                    // until SendFilesToCloud_Finish sets it.
                    this.fileConfiguration.FileSent = !dir.GetFiles("*.*").Any(a => treatmentsZip.Extensions.Contains(a.Extension));
                    this.fileConfiguration.Save();

                    foreach (var file in dir.GetFiles("*.*").Where(a => treatmentsZip.Extensions.Contains(a.Extension))
                                                             .OrderBy(a => a.LastWriteTime))
                    {
                        // With OnlyBeltaDex on, the condition reduces to skipping files whose
                        // upper-cased name lacks the literal tested here. With it off, every
                        // compressed file is sent.
                        if (fileConfiguration.OnlyBeltaDex.Value && !(fileConfiguration.OnlyBeltaDex.Value && file.Name.ToUpper().Contains("DBBELTADEX")))
                        {
                            continue;
                        }

                        //Criar Info do arquivo
                        var bckInfo = SendFilesToCloud_CreateBckInfo(file, 0, string.Empty);
                        // Reset for each file so the display restarts at the first chunk. The
                        // bckInfo built above already holds a SHA-256 hash of the whole compressed
                        // file, which the .txt descriptor carries.
                        this.PositionChunck = 0;

                        //Gerar os Chuncks
                        SendFilesToCloud_CreateChuncksFiles(bckInfo, file, generateChuncks);

                        //Transferir Chuncks
                        if (!SendFilesToCloud_TransferFiles(bckInfo))
                        {
                            // A failed transfer adds this attempt's elapsed time to the persisted
                            // lifeTimeUpload, so SendFilesToCloud_Finish can report upload time
                            // across attempts.
                            Settings.Default.lifeTimeUpload = Settings.Default.lifeTimeUpload.Add(_tempoUpload.Elapsed); // somo o tempo de transferencia que deu erro
                            Settings.Default.Save();
                        }
                        else
                        {
                            // After a successful file the chunk folder is emptied, so the next
                            // file in the loop regenerates its chunks even when generateChuncks is
                            // false.
                            SendFilesToCloud_Finish(file);
                        }
                    }
                }
            }

            #region Tratamento de Exception

            catch (TimeoutException ex)
            {
                error = true;

                msgError = "Falha Upload: Timeout Exception";
                msgErrorTS = "SendFilesToCloud (TimeoutException):\n\nErro: " + ex.FullMessage() + "\n\nStack Trace: " + ex.StackTrace;
                msgUser = "O tempo de conexão com servidor foi estourado. Por favor aguarde até que o processo se normalize, se o problema persistir, por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.";
                msgTitleEmail = ex.FullMessage();
            }
            catch (ArgumentOutOfRangeException ex)
            {
                error = true;

                msgError = "Falha Upload: Argument Out Of Range Exception";
                msgErrorTS = "SendFilesToCloud (ArgumentOutOfRangeException):\n\nErro: " + ex.FullMessage() + "\n\nStack Trace: " + ex.StackTrace;
                msgUser = "Erro/Falha ao realizar upload do Backup! Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.";
                msgTitleEmail = ex.FullMessage();
            }
            catch (Exception x)
            {
                // Only the first failure asks for a retry. Inside the retry, _isRepeatingUpload is
                // true, so a second unknown exception falls through to the recording branch.
                repeatUpload = !_isRepeatingUpload;
                error = true;

                msgError = "Falha Upload: " + x.Message;
                msgErrorTS = "SendFilesToCloud:\n\nErro: " + x.FullMessage() + "\n\nStack Trace: " + x.FullError();
                msgUser = "Erro desconhecido ao realizar upload para nuvem! Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.";
                msgTitleEmail = x.FullMessage();
            }
            #endregion

            finally
            {
                if (error)
                {
                    if (repeatUpload)
                    {
                        _isRepeatingUpload = true;
                        try
                        {
                            // The retry reuses chunks and resumes at NextFileCloud. Its own
                            // finally also resets the stopwatch and calls UpdateTechAdminDB, and
                            // this outer finally then does both again.
                            SendFilesToCloud(false);
                        }
                        finally
                        {
                            _isRepeatingUpload = false;
                        }
                    }
                    else
                    {
                        Settings.Default.lifeTimeUpload = Settings.Default.lifeTimeUpload.Add(_tempoUpload.Elapsed);
                        Settings.Default.Save();
                        //Atualizando as configurações de upload (última execução do upload)
                        this.fileConfiguration.NextFileCloud = _globalProximoChunck;
                        this.fileConfiguration.Initialized = false;
                        this.fileConfiguration.FileSent = false;
                        this.fileConfiguration.TransferFiles = false;
                        this.PositionBackup = backupStepEnum.FalhaUploadBckSrvCloud;
                        this.fileConfiguration.BackupCompletedMessage = msgError;
                        this.fileConfiguration.Save();
                        Events.EvtLog.WriteEntry(msgErrorTS, EventLogEntryType.Error);
                        // The exception text is passed as the fourth argument, so SendEmail uses
                        // the web-service failure subject and body, addressed to the fixed support
                        // address. msgUser does not appear in that body.
                        SendEmail(1, msgUser, true, msgTitleEmail);
                    }
                }
                else
                {
                    // A run without exceptions only clears TransferFiles here. FileSent and the
                    // completion message are set per file by SendFilesToCloud_Finish or by the
                    // chunk loop.
                    this.fileConfiguration.TransferFiles = false;
                    this.fileConfiguration.Save();
                }

                _tempoUpload.Stop();
                _tempoUpload.Reset();


                UpdateTechAdminDB();
            }
        }

        /// <summary>
        /// Reports status to the remote service; skipped while a debugger is attached. Load
        /// re-reads the stored configuration first, so callers must Save anything the report should
        /// contain, and unsaved changes are lost. An invalid CNPJ, no internet or a rejected send
        /// is thrown to the catch, which logs and clears Initialized, WServiceUpdate and WsEmail.
        /// With the BeltaDex flag off or null, nothing is sent and no error is raised. A given
        /// message replaces BackupCompletedMessage in the report.
        /// </summary>
        public void UpdateTechAdminDB(string message = null)
        {
            if (!Debugger.IsAttached)
            {
                try
                {
                    this.PositionBackup = backupStepEnum.EnviandoInfoSrvFenteDex;
                    fileConfiguration.Load();
                    if (string.IsNullOrEmpty(fileConfiguration.CompanyCnpj) || !fileConfiguration.CompanyCnpj.IsCnpj())
                        throw new Exception("O sistema ainda não foi configurado ou CNPJ do cliente é invalido.");

                    if (!treatmentsOthers.IsHasInternetConnection(fileConfiguration))
                        throw new Exception("Sem conexão com a internet!");

                    if ((fileConfiguration.BeltaDex ?? false) && !UpdateTechAdminDB_Send(message))
                        throw new Exception("Servidor da FenteDex retornou erro ao salvar dos dados.");
                }
                catch (Exception ex)
                {
                    Events.EvtLog.WriteEntry("UpdateTechAdminDB: Falha ao comunicar com o servidor da FenteDex. Verifique as configurações de Firewall ou Roteador.\n" +
                                               "Mensagem de Erro: " + ex.FullMessage() + "\n\n" + ex.StackTrace,
                                                EventLogEntryType.Error);
                    fileConfiguration.Initialized = false;
                    fileConfiguration.WServiceUpdate = false;
                    fileConfiguration.WsEmail = false;
                    fileConfiguration.Save();
                }
            }
        }

        /// <summary>
        /// Runs at most once per due date, and never under a debugger. The next date is saved
        /// before CheckDisk starts, so a failure inside it is not retried until then. The new date
        /// is 22:00 of the current day plus seven days; a run at 09:15 on any day sets 22:00 of the
        /// same weekday a week later.
        /// </summary>
        public void CheckDiskIntegrity()
        {
            if (!Debugger.IsAttached)
            {
                if (fileConfiguration.NextDiskVerify <= DateTime.Now)
                {
                    try
                    {
                        fileConfiguration.NextDiskVerify = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 22, 0, 0).AddDays(7);
                        fileConfiguration.Save();
                        treatmentsFiles.CheckDisk();
                    }
                    catch (Exception ex)
                    {
                        Events.EvtLog.WriteEntry("CheckDiskIntegrity: Falha na verificação de disco.\n\nErro: " + ex.FullMessage() + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the status servers whether this CNPJ may use cloud backup, after trying to fill a
        /// missing CNPJ from the database. Returns false on a missing CNPJ, no internet, a negative
        /// answer or any exception. A positive answer sets ActiveCloud and DifferentialBackup only
        /// in memory. The Save in the message block below persists them only when the message
        /// changes or a day has passed since the last one.
        /// </summary>
        public bool IsCanSendToCloud()
        {
            var res = false;
            try
            {
                fileConfiguration.Load();
                IsCanSendToCloud_FixCompanyInfo();
                if (string.IsNullOrEmpty(fileConfiguration.CompanyCnpj) || string.IsNullOrWhiteSpace(fileConfiguration.CompanyCnpj))
                {
                    Events.EvtLog.WriteEntry("Sistema não configurado ou não foi possivel identificar o cliente.", System.Diagnostics.EventLogEntryType.Warning);
                }
                else if (!treatmentsOthers.IsHasInternetConnection(fileConfiguration))
                {
                    Events.EvtLog.WriteEntry("Sem conexão com a internet.", System.Diagnostics.EventLogEntryType.Error);
                }
                else
                {
                    var urlServidores = new List<string> { CONST_SERVIDORTS_01, CONST_SERVIDORTS_02 };
                    res = FenteDexHelper.TsPostResponseRedundacy<bool>("checkstatusclient", urlServidores, fileConfiguration.CompanyCnpj);

                    if (res)
                    {
                        fileConfiguration.ActiveCloud = true;
                        fileConfiguration.DifferentialBackup = true;
                    }
                    else
                    {
                        fileConfiguration.ActiveCloud = false;
                        fileConfiguration.Save();
                    }
                    // IsBackupCloud now reflects the ActiveCloud value just set, so the text
                    // follows the server's answer.
                    var athMessage = "Cliente " + (IsBackupCloud ? "" : "NÃO ") + "AUTORIZADO a utilizar o backup nas nuvens!";
                    // The entry is logged again only when the answer changes or at least a day
                    // after the last entry; two calls an hour apart with the same answer log once.
                    if (fileConfiguration.MessageCustomerAuth != athMessage || (Math.Abs((DateTime.Now - fileConfiguration.MessageCustomerAuthDate).TotalDays) >= 1))
                    {
                        Events.EvtLog.WriteEntry(athMessage, System.Diagnostics.EventLogEntryType.Information);
                        fileConfiguration.MessageCustomerAuth = athMessage;
                        fileConfiguration.MessageCustomerAuthDate = DateTime.Now;
                        fileConfiguration.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("IsCanSendToCloud: erro na tentativa de obter permissão para backup cloud!\n\nErro: " + ex.FullMessage() + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
            }
            return res;
        }
        /// <summary>
        /// Performs one pass of the service, and the steps must keep this order. Step01 reloads the
        /// configuration that Step02 derives folders from. Step03 may backdate NextBackupSchedule
        /// so that Step05 runs the backup in this same pass. Step07 reports only if nothing was
        /// reported since the SendInformationTS flag was last cleared. Any exception aborts the
        /// remaining steps, clears Initialized and reschedules one hour later.
        /// </summary>
        public void ScheduledBackup()
        {
            try
            {
                // carrega as configurações
                ScheduledBackup_Step01();

                // cria os diretórios que não existirem
                ScheduledBackup_Step02();

                // enviar arquivos pendentes para nuvem e pergunta pro servidor da fentedex se deve forçar um novo backup
                ScheduledBackup_Step03();

                // configura o próximo schedule
                ScheduledBackup_Step04();

                //verifica se existe backup pendente e executa
                ScheduledBackup_Step05();

                //Refaz a arrumação dos indices nas tabelas
                ScheduledBackup_Step06();

                //Informa o servidor da FenteDex que o Backup foi executado
                ScheduledBackup_Step07();

                // Verifico as configurações da rotina de Shutdown e reinicio do computador
                ScheduledBackup_Step08();
            }
            catch (Exception ex)
            {
                fileConfiguration.Initialized = false;
                fileConfiguration.LastBackupSchedule = DateTime.Now;
                fileConfiguration.NextBackupSchedule = DateTime.Now.AddHours(1);
                fileConfiguration.Save();
                Events.EvtLog.WriteEntry($"ScheduledBackup: {ex.FullMessage()}\n\n" +
                                          "Falha ao ler as configurações do sistema. Para correção siga os procedimentos abaixo:\n" +
                                          "1º Exclua o arquivo 'BackupManager.ini' existe na pasta de instalação do TSBM.\n" +
                                          "2º Inicialize o TSBM para que o arquivo de configuração seja recriado.\n" +
                                          "4º Realize a reconfiguração do TSBM, salve e depois feche-o para que o serviço possa inicializar.\n" +
                                          "5º Acompanhe no 'Log de Eventos do Windows' se o backup vai ser realizado.\n" +
                                          "IMPORTANTE: Verifique se as permissões de leitura e gravação estão aplicadas na pasta do TSBM e se os EXE´s estão com permissão administrativa.\n\n" +
                                          "StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        public void UpdateVersion()
        {
            if (!Debugger.IsAttached)
            {
                if (fileConfiguration.BeltaDex ?? false)
                {
                    try
                    {
                        ServiceInfo.AtualizaInformacoesServico();
                        if (ServiceInfo.IsDesativado)
                            Common.ParaServico("FenteDex.BackupManager");
                    }
                    catch (Exception ex)
                    {
                        Events.EvtLog.WriteEntry("UpdateVersion: Falha ao tentar realizar o update da versão do TSBM. Verifique a conexão com a internet ou tente novamente mais tarde.\n\nErro: " + ex.FullMessage() + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                    }
                }
            }
        }

        private void ScheduledBackup_Step01()
        {
            fileConfiguration.Load();
        }

        private void ScheduledBackup_Step02()
        {
            WorkDir();
        }

        /// <summary>
        /// For a cloud customer with FileSent explicitly false, first retries the pending upload
        /// with the existing chunks and skips the request check this pass. A null or true FileSent
        /// goes straight to the check.
        /// </summary>
        private void ScheduledBackup_Step03()
        {
            if (IsBackupCloud)
            {
                if (fileConfiguration.FileSent != null)
                {
                    if (!(bool)fileConfiguration.FileSent)
                    {
                        SendFilesToCloud(false);
                        return;
                    }
                }

                ScheduledBackup_Step03_CheckRequest();
            }
        }

        /// <summary>
        /// Returns true when a remote request was applied. Skipped while Initialized is set. Needs
        /// internet and a CNPJ that passes IsCnpj after RemoveIlegalChars.
        /// </summary>
        private bool ScheduledBackup_Step03_CheckRequest()
        {
            var res = false;
            var cnpj = "";
            try
            {
                if (this.IsBackupCloud && !this.fileConfiguration.Initialized)
                {
                    cnpj = fileConfiguration.CompanyCnpj.RemoveIlegalChars();

                    if (!treatmentsOthers.IsHasInternetConnection(fileConfiguration))
                    {
                        Events.EvtLog.WriteEntry("Sem conexão com a internet.", System.Diagnostics.EventLogEntryType.Error);
                    }
                    else if (!cnpj.IsCnpj())
                    {
                        Events.EvtLog.WriteEntry("ScheduledBackup_Step03_CheckRequest: Cnpj invalido.\n" +
                                                 "Falha ao tentar atualizar o STATUS do Backup. Entre em contato com o suporte da FENTEDEX.", EventLogEntryType.Error);
                    }
                    else
                    {
                        //solicitação 1 gera um novo mestre e a 2 força um novo backup
                        var solicitacao = RestHelper.GetResponse<int>(CONST_URLAPI, "api/Restauracao/SolicitacaoBackup", "?cnpj=" + cnpj);
                        // Zero means no request and is not logged. Any other code is logged even
                        // when nothing acts on it; for example, 3 is logged but changes nothing.
                        if (solicitacao != 0)
                        {
                            Events.EvtLog.WriteEntry($"Verificado se existem solicitações do CYBEVIA: {solicitacao}\n" + CONST_URLAPI + "api/Restauracao/SolicitacaoBackup?cnpj=" + cnpj, EventLogEntryType.Information);
                        }

                        if (solicitacao.Equals(1) || solicitacao.Equals(2))
                        {
                            // Both requests reset upload progress and move NextBackupSchedule one
                            // hour into the past, so ScheduledBackup_Step05 starts a backup later
                            // in this same pass.
                            this.fileConfiguration.NextFileCloud = 0;
                            this.fileConfiguration.MadeDailyBackup = false;
                            this.fileConfiguration.TransferFiles = false;
                            this.fileConfiguration.Initialized = false;
                            this.fileConfiguration.DifferentialBackup = true;
                            this.fileConfiguration.NextBackupSchedule = DateTime.Now.AddHours(-1);

                            if (solicitacao.Equals(1))
                            {
                                // Clearing MadeMasterBackup makes ScheduledBackupExecute_SetType
                                // choose a full backup on the next run.
                                this.fileConfiguration.MadeMasterBackup = false;
                                this.fileConfiguration.LastBackupMaster = DateTime.MinValue;
                            }
                            this.fileConfiguration.Save();
                            Events.EvtLog.WriteEntry("Solicitação do CYBEVIA para " + (solicitacao.Equals(1) ? "geração de um NOVO MESTRE" : "FORÇAR NOVO BACKUP") + ".", EventLogEntryType.Information);
                            res = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("ScheduledBackup_Step03_CheckRequest: " + ex.FullMessage() + "\nFalha ao tentar atualizar o STATUS do Backup. Entre em contato com o desenvolvimento.\nURL: " + CONST_URLAPI + "api/Restauracao/SolicitacaoBackup?cnpj=" + cnpj, EventLogEntryType.Error);
            }
            return res;
        }

        /// <summary>
        /// Only fills a NextBackupSchedule that still equals DateTime.MinValue. After a backup,
        /// ScheduledBackupExecute_SetNext sets the schedule.
        /// </summary>
        private void ScheduledBackup_Step04()
        {
            if (this.fileConfiguration.NextBackupSchedule == DateTime.MinValue)
            {
                SetNextBackupScheduleFixedOrInterval();
                fileConfiguration.Save();
            }
        }

        /// <summary>
        /// While the schedule lies ahead, logs the planned time once per distinct message. Once it
        /// is due, an interval schedule (TypeSchedule 2) clears MadeDailyBackup before
        /// ScheduledBackupStart runs. If ScheduledBackupStart_CanExecute refuses, the due time
        /// stays in the past and the next pass tries again; the disk-space case is the exception,
        /// since it pushes the schedule one hour ahead.
        /// </summary>
        private void ScheduledBackup_Step05()
        {
            if ((fileConfiguration.NextBackupSchedule > DateTime.Now))
            {
                var msg = string.Format("A proxima execução do backup será às {0}",
                                                         fileConfiguration.NextBackupSchedule);

                if (fileConfiguration.MessageNextBackup != msg)
                {
                    fileConfiguration.MessageNextBackup = msg;
                    fileConfiguration.Save();
                    Events.EvtLog.WriteEntry(msg);
                }
            }
            else
            {
                if (this.fileConfiguration.TypeSchedule != null)
                {
                    if (this.fileConfiguration.TypeSchedule == 2)
                    {
                        if (this.fileConfiguration.MadeDailyBackup)
                        {
                            this.fileConfiguration.MadeDailyBackup = false;
                            this.fileConfiguration.Save();
                        }
                    }
                }

                ScheduledBackupStart();
            }
        }

        /// <summary>
        /// A null DoRearrangingIndex counts as on. The work is due when NextRearrangingIndex is
        /// null or not after today. HourIndex, a time of day, converts to that time today; while it
        /// is still ahead and a date is stored, the planned moment is logged and the method
        /// returns. A null NextRearrangingIndex skips that wait and runs the reorganization at
        /// once.
        /// </summary>
        private void ScheduledBackup_Step06()
        {
            //verifica se o backup esta configurado para refazer os índices
            if (this.fileConfiguration.DoRearrangingIndex ?? true)
            {
                //segue apenas quando a data de refazer os índices já foi atingida
                if (!(this.fileConfiguration.NextRearrangingIndex > DateTime.Now.Date))
                {
                    //enquanto a hora não chegar informa pro cliente quando será executado
                    if (Convert.ToDateTime(this.fileConfiguration.HourIndex) > DateTime.Now)
                    {
                        if (this.fileConfiguration.NextRearrangingIndex != null)
                        {
                            Events.EvtLog.WriteEntry($"A reorganização de índices será realizado automaticamente em {this.fileConfiguration.NextRearrangingIndex.Value.ToString("dd/MM/yyyy") } às {this.fileConfiguration.HourIndex}", EventLogEntryType.Information);
                            return;
                        }
                    }

                    //chama o método que faz a reorganização dos índices
                    treatmentsDatabase.RearrangingIndex(this.fileConfiguration);
                }
            }
        }

        /// <summary>
        /// SendInformationTS is set after a successful report and cleared when a backup or upload
        /// starts, so an idle pass does not send the same status again.
        /// </summary>
        private void ScheduledBackup_Step07()
        {
            if (!Settings.Default.SendInformationTS)
            {
                UpdateTechAdminDB();
            }
        }

        private void ScheduledBackup_Step08()
        {
            var shutdown = new TreatmentShutdown();
            shutdown.ShutDown(fileConfiguration);
        }

        /// <summary>
        /// Backs up each non-empty name in FileDatabase in turn and returns false if any of them
        /// threw. Each failure type sets its own BackupCompletedMessage, adds one to
        /// BackupAttemptError and sends an e-mail, and the loop then moves on to the next database.
        /// A database that does not exist is skipped without an error. After the loop, the
        /// stopwatches are reset, the next run is scheduled, Initialized is cleared, status is
        /// reported and SQL memory is freed.
        /// </summary>
        private bool ScheduledBackupExecute()
        {
            var status = true;

            Events.EvtLog.WriteEntry("Aguarde, inicializando backup!", EventLogEntryType.Information);
            UpdateTechAdminDB("Backup em andamento...");
            fileConfiguration.Load();
            // Starting at 0 makes the upload that follows this backup begin with the first chunk.
            fileConfiguration.NextFileCloud = 0;
            fileConfiguration.BackupCompletedMessage = string.Empty;
            // Stays true for the whole loop and is cleared after it, so remote requests are
            // ignored while databases are being backed up.
            fileConfiguration.Initialized = true;
            fileConfiguration.BackupStartDateTime = DateTime.Now;
            fileConfiguration.Save();

            foreach (string dbName in fileConfiguration.FileDatabase.Split(';').Where(item => !string.IsNullOrEmpty(item)))
            {
                try
                {
                    Server server;
                    Backup backup;
                    var bckFileFullName = "";
                    var isError = false;
                    var isSuccess = false;

                    if (ScheduledBackupExecute_Start(out server, dbName))
                    {
                        backup = new Backup();

                        #region Tratando a base de dados

                        treatmentsDatabase.CheckDataBase(server.Databases[dbName], this);
                        treatmentsDatabase.ShrinkDB(dbName, this);

                        #endregion

                        //seta o tipo e o nome do backup e o caminho temporário
                        var bckFileName = ScheduledBackupExecute_SetType(backup, dbName);
                        // The .bak is written into the temp folder. The compressed file is built
                        // beside it and copied out, and the finally block empties the folder after
                        // every database.
                        bckFileFullName = _pathTmp + "\\" + bckFileName;

                        ScheduledBackupExecute_Do(server, backup, dbName, bckFileFullName);

                        ScheduledBackupExecute_Finish(server, bckFileFullName);

                        ScheduledBackupExecute_CompactBackupFile(backup, bckFileName, bckFileFullName, out isError, out isSuccess);

                        ScheduledBackupExecute_RefreshConfigurations(backup, isError, isSuccess);
                    }
                }
                catch (InconsistentDataBaseException ex)
                {
                    // Every catch here follows the same pattern: message, attempt counter, log
                    // entry, e-mail, status false. Their order matters because later types are
                    // base types of earlier ones; SystemException, for instance, covers
                    // SqlException, DirectoryNotFoundException, UnauthorizedAccessException and
                    // Win32Exception. A new catch must go above any base type it derives from.
                    fileConfiguration.BackupCompletedMessage = "Banco de dados inconsistente, necessita de intervenção técnica (InconsistentDataBaseException)!";
                    // Counts failed databases across passes.
                    // ScheduledBackupExecute_RefreshConfigurations resets it after any later
                    // success, and ScheduledBackupExecute_SetNext uses it to choose a ten-minute
                    // retry.
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n\n" +
                                               ex.InnerException.FullMessage() + "\n\n" + ex.InnerException.StackTrace,
                                               EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "FALHA DE BACKUP, BANCO DE DADOS INCONSISTENTE, NECESSITA DE INTERVENÇÃO TÉCNICA. POR FAVOR ENTRE EM CONTATO COM A FENTEDEX PELO TELEFONE (00) 0000-0000", true, ex.FullMessage());
                    status = false;
                }
                catch (MissingMethodException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Necessidade de reconfigurar o gerenciador de backup (MissingMethodException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: O TSBM não conseguiu acessar as informações do sistema. " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, é necessario à reconfiguração do sistema. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (SqlException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Não foi possível gerar backup, erro no Microsoft SQL Server (SqlException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Falha na comunicação do Gerenciador de backups com servidor do SQL Server. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (FailedOperationException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Falha na geração do arquivo de backup (FailedOperationException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + " Verifique as permissões de pasta.\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Falha no processo de geração do backup. Verificar as permissões de pasta. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (SmoException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Necessidade de reconfigurar o gerenciador de backup (SmoException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: O TSBM não conseguiu acessar as informações do sistema. " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, é necessario à reconfiguração do sistema. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (DirectoryNotFoundException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Diretório de backup não localizado (DirectoryNotFoundException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Não foi possivel encontrar o diretorio para backup, por favor verifique se o diretorio existe e tem as permissões necessarias.", true, ex.FullMessage());
                    status = false;
                }
                catch (UnauthorizedAccessException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Acesso não autorizado à pasta de backup (UnauthorizedAccessException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Não foi possivel encontrar o diretorio para backup, por favor verifique se o diretorio existe e tem as permissões necessarias.", true, ex.FullMessage());
                    status = false;
                }
                catch (Win32Exception ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Aplicativo de compactação não localizado (Win32Exception)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Compactador de arquivos não foi encontrado. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (SystemException ex)
                {
                    fileConfiguration.BackupCompletedMessage = "Verifique as configurações do sistema (SystemException)!";
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "O Gerenciador de backups (TSBM) não conseguiu acessar as informações do sistema, é necessario à reconfiguração do sistema. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                catch (Exception ex)
                {
                    // The exception thrown by CheckBackupFilesIntegrity ends up here, and its text
                    // becomes the completion message.
                    fileConfiguration.BackupCompletedMessage = ex.FullMessage();
                    fileConfiguration.BackupAttemptError += 1;
                    Events.EvtLog.WriteEntry("BackupExecute: " + fileConfiguration.BackupCompletedMessage + "\n" + ex.FullMessage() + "\n" + ex.StackTrace, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Erro desconhecido ao realizar o backup. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true, ex.FullMessage());
                    status = false;
                }
                finally
                {
                    _tempoBackup.Stop();
                    _tempoCompactacao.Stop();

                    // Emptied after every database, so each database's .bak and compressed file
                    // exist only while that database is processed.
                    treatmentsFiles.DeleteAllFiles(_pathTmp);
                }
            }

            _tempoBackup.Reset();
            _tempoCompactacao.Reset();

            // Must run after the loop, because it reads the BackupAttemptError total and the
            // BackupStartDateTime set at the start.
            ScheduledBackupExecute_SetNext();

            fileConfiguration.Initialized = false;
            fileConfiguration.Save();
            UpdateTechAdminDB();

            treatmentsDatabase.FreeSqlMemory(fileConfiguration);
            return status;
        }

        private void ScheduledBackupExecute_CompactBackupFile(Backup backup, string bckFileName, string bckFileFullName, out bool isError, out bool isSuccess)
        {
            ScheduledBackupExecute_CompactBackupFile_Execute(bckFileFullName);

            ScheduledBackupExecute_CompactBackupFile_CopyToDestiny(backup, bckFileName, bckFileFullName, out isError, out isSuccess);
        }

        /// <summary>
        /// Copies the compressed file from the temp folder to each PathBackup entry other than the
        /// temp folder itself, overwriting any file with the same name. isSuccess is true if any
        /// copy worked, and isError if any copy failed. With no target folder, both stay false and
        /// the run counts as a plain success. The file size is recorded only once, from the first
        /// successful copy.
        /// </summary>
        private void ScheduledBackupExecute_CompactBackupFile_CopyToDestiny(Backup backup, string bckFileName, string bckFileFullName, out bool isError, out bool isSuccess)
        {
            int ordemBck = 0;
            var fInfo = new FileInfo(bckFileFullName);
            // The compressed name is the .bak name with its extension replaced by the one
            // GetFileExtesion returns for TypeZip, inside the temp folder.
            string bckFileZippedFullName = fInfo.DirectoryName + "\\" + Path.GetFileNameWithoutExtension(bckFileName) + "." + treatmentsZip.GetFileExtesion(fileConfiguration.TypeZip);
            string pDestTmp = "";

            PositionBackup = backupStepEnum.CopiandoBckPastaDestino;
            Events.EvtLog.WriteEntry("Aguarde, copiando o backup para as pastas destino!", EventLogEntryType.Information);
            isError = false;
            isSuccess = false;

            foreach (string folder in fileConfiguration.PathBackup
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(folder => folder != fInfo.DirectoryName))
            {
                try
                {
                    pDestTmp = folder + "\\" + Path.GetFileNameWithoutExtension(bckFileName) + "." + treatmentsZip.GetFileExtesion(fileConfiguration.TypeZip);
                    File.Copy(bckFileZippedFullName, pDestTmp, true);

                    isSuccess = true;
                    // Salva informações sobre o backup na base de dados.
                    // Repetir em TODAS as pastas causa MERGE desnecessário.
                    if (ordemBck == 0) { 
                         treatmentsFiles.SaveBackupFileSize(pDestTmp, !backup.Incremental, fileConfiguration);
                         ordemBck++;
                    }
                }
                catch (Exception ex)
                {
                    Events.EvtLog.WriteEntry("ScheduledBackupExecute_CompactBackupFile_Finish: Falha ao copiar o backup para " + pDestTmp + ".\n\n" + ex.FullMessage(), EventLogEntryType.Error);
                    isError = true;
                }
            }
            // Stopped only after the copies, so TimeCompaction includes the time spent copying to
            // the destination folders.
            _tempoCompactacao.Stop();
        }

        private void ScheduledBackupExecute_CompactBackupFile_Execute(string bckFileFullName)
        {
            Events.EvtLog.WriteEntry("Aguarde, compactando o backup!", EventLogEntryType.Information);
            _tempoCompactacao.Start();
            CompressDatabase(bckFileFullName);
        }

        /// <summary>
        /// Adds the event handler on every call to a Backup object that is fresh for each database,
        /// so progress handlers do not pile up.
        /// </summary>
        private void ScheduledBackupExecute_Do(Server server, Backup backup, string dbName, string bckFileFullName)
        {
            PositionBackup = backupStepEnum.RealizandoBackup;
            Events.EvtLog.WriteEntry("Aguarde, realizando o backup!", EventLogEntryType.Information);

            backup.Database = dbName;
            // Initialize overwrites any backup sets already on the device.
            // PercentCompleteNotification 1 raises PercentComplete at every percent.
            // ContinueAfterError lets SQL Server finish despite checksum errors, leaving detection
            // to the verification in ScheduledBackupExecute_Finish. Truncate asks for log
            // truncation.
            backup.Initialize = true;
            backup.Action = BackupActionType.Database;
            backup.PercentCompleteNotification = 1;
            backup.Checksum = true;
            backup.ContinueAfterError = true;
            backup.LogTruncation = BackupTruncateLogType.Truncate;
            backup.Devices.AddDevice(bckFileFullName, DeviceType.File);
            backup.PercentComplete += ScheduledBackupExecute_Do_PercentComplete;

            //Executar o backup!
            backup.SqlBackup(server);
        }

        private void ScheduledBackupExecute_Do_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            try
            {
                this.PercentBackup = e.Percent;
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("ScheduledBackupExecute_Do_PercentComplete: Erro na geração do Backup: " + ex.FullMessage() + " || " + e.Error.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Verifies the written file before compression. A failed verification throws, which skips
        /// compression, copies and the configuration refresh for that database.
        /// </summary>
        private void ScheduledBackupExecute_Finish(Server server, string bckFileFullName)
        {
            Events.EvtLog.WriteEntry("Aguarde, verificando arquivo de backup gerado!", EventLogEntryType.Information);
            CheckBackupFilesIntegrity(server, bckFileFullName);
            _tempoBackup.Stop();
        }

        /// <summary>
        /// Reached only when the database's backup, verification and copies ran without an
        /// exception. A full backup records the master date and resets SizeLastDiff.
        /// BackupAttemptError is cleared even when some copies failed, and ErrorEmail follows
        /// isError.
        /// </summary>
        private void ScheduledBackupExecute_RefreshConfigurations(Backup backup, bool isError, bool isSuccess)
        {

            if (!backup.Incremental)
            {
                this.fileConfiguration.MadeMasterBackup = true;
                this.fileConfiguration.LastBackupMaster = DateTime.Now;
                this.fileConfiguration.SizeLastDiff = 0;
            }

            if (isError & isSuccess)
            {
                this.fileConfiguration.BackupCompletedMessage = "Backup realizado com sucesso com um ou mais erros ao copiar o backup para destino!";
            }
            else if (isError && !isSuccess)
            {
                this.fileConfiguration.BackupCompletedMessage = "Falha ao copiar o backup para o local de destino!";
            }
            else
            {
                this.fileConfiguration.BackupCompletedMessage = "Backup realizado com sucesso!";
            }

            this.fileConfiguration.BackupAttemptError = 0;
            this.fileConfiguration.ErrorEmail = isError;
            // Formatted from the Hours, Minutes and Seconds components, so 1 h 5 min 9 s gives
            // 01:05:09 and whole days are not shown.
            this.fileConfiguration.TimeBackup = $"{_tempoBackup.Elapsed.Hours:00}:{_tempoBackup.Elapsed.Minutes:00}:{_tempoBackup.Elapsed.Seconds:00}";
            this.fileConfiguration.TimeCompaction = $"{_tempoCompactacao.Elapsed.Hours:00}:{_tempoCompactacao.Elapsed.Minutes:00}:{_tempoCompactacao.Elapsed.Seconds:00}";

            string msg;
            if (isError)
            {
                msg = "Backup concluido com sucesso, mas ouve um ou mais erros ao copiar o backup para pasta de destino.";
            }
            else
            {
                msg = "Backup " + (backup.Incremental ? "diferencial" : "mestre") + " realizado com sucesso.";
            }
            msg += "\nTempo de Backup: " + this.fileConfiguration.TimeBackup;
            msg += "\nTempo Compactação: " + this.fileConfiguration.TimeCompaction;
            Events.EvtLog.WriteEntry(msg, isError ? EventLogEntryType.Warning : EventLogEntryType.Information);
        }

        /// <summary>
        /// A clean run (counter 0) or more than three accumulated failures schedules normally and
        /// clears the counter. One to three failures retry ten minutes later: counts 1, 2 and 3
        /// each retry after ten minutes, and a count of 4 returns to the normal schedule. Several
        /// databases failing in one pass add one each. MadeDailyBackup is set only for a fixed
        /// daily schedule (TypeSchedule 1).
        /// </summary>
        private void ScheduledBackupExecute_SetNext()
        {
            if (this.fileConfiguration.BackupAttemptError > 3 || this.fileConfiguration.BackupAttemptError == 0)
            {
                this.fileConfiguration.BackupAttemptError = 0;
                this.fileConfiguration.MadeDailyBackup = this.fileConfiguration.TypeSchedule == 1;
                this.fileConfiguration.LastBackupSchedule = DateTime.Now;
                if (this.IsBackupCloud)
                {
                    // Set 48 hours after the backup's start. When an upload follows,
                    // SendFilesToCloud_TransferFiles replaces this with
                    // SetNextBackupScheduleFixedOrInterval.
                    this.fileConfiguration.NextBackupSchedule = this.fileConfiguration.BackupStartDateTime?.AddHours(48);
                }
                else
                {
                    SetNextBackupScheduleFixedOrInterval();
                }
            }
            else
            {
                this.fileConfiguration.LastBackupSchedule = DateTime.Now;
                this.fileConfiguration.NextBackupSchedule = DateTime.Now.AddMinutes(10);
            }
        }

        /// <summary>
        /// Chooses a differential backup only when differentials are enabled, a master exists and
        /// ScheduledBackupExecute_SetType_CheckMasterBackup agrees. Otherwise it chooses a full
        /// backup, sets IsBackupMestre and clears DateLastUpload.
        /// </summary>
        private string ScheduledBackupExecute_SetType(Backup backup, string dbName)
        {
            if (fileConfiguration.DifferentialBackup && fileConfiguration.MadeMasterBackup && ScheduledBackupExecute_SetType_CheckMasterBackup())
            {
                backup.Incremental = true;
            }
            else
            {
                backup.Incremental = false;
                this.IsBackupMestre = true;
                this.fileConfiguration.DateLastUpload = DateTime.MinValue;
            }
            // The name starts with the 14-character yyyyMMddHHmmss timestamp, which the chunk
            // descriptor name reuses. Then come the database name and FileBackup without dots,
            // hyphens and slashes, plus '_Diferencial' for differentials.
            var bckFileName = string.Format("{0:yyyyMMddHHmmss}_{1}_{2}", DateTime.Now, dbName, fileConfiguration.FileBackup.Replace(".", "").Replace("-", "").Replace("/", "")) + (backup.Incremental ? "_Diferencial" : "") + ".bak";
            backup.BackupSetName = bckFileName;
            return bckFileName;
        }

        /// <summary>
        /// Returns true to allow another differential. Size rule (TypeGenerateMadeMasterBackup
        /// true): SizeLastMaster times PercentageMadeMasterBackup divided by 100 must be at least
        /// SizeLastDiff; 2000 and 30 give 600, so a last differential of 600 or less allows
        /// another. Day rule: LastBackupMaster plus MasterBackupEveryDay days must still lie ahead;
        /// with 7 days and a master 3 days old, another differential is allowed.
        /// </summary>
        private bool ScheduledBackupExecute_SetType_CheckMasterBackup()
        {
            int nSize = 100;
            if (fileConfiguration.TypeGenerateMadeMasterBackup.Value)
            {
                var resutado = (fileConfiguration.SizeLastMaster * fileConfiguration.PercentageMadeMasterBackup) / nSize;
                return resutado >= fileConfiguration.SizeLastDiff;
            }
            else
            {
                if (fileConfiguration.DifferentialBackup && fileConfiguration.LastBackupMaster != null && fileConfiguration.LastBackupMaster.Value.AddDays(fileConfiguration.MasterBackupEveryDay.Value) > DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The stopwatch starts before connecting, so TimeBackup also covers the connection, check,
        /// shrink and verification.
        /// </summary>
        private bool ScheduledBackupExecute_Start(out Server server, string dbName)
        {
            _tempoBackup.Start();
            return ScheduledBackupExecute_Start_ConnectToDB(out server, dbName);
        }

        /// <summary>
        /// Returns false when the database is absent or not in SMO's Existing state. The caller
        /// then skips it without counting an error.
        /// </summary>
        private bool ScheduledBackupExecute_Start_ConnectToDB(out Server server, string dbName)
        {
            server = treatmentsDatabase.GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);

            //Verifica se o banco de dados existe
            var db = server.Databases[dbName];
            return !(db == null) && db.State == SqlSmoState.Existing;
        }

        /// <summary>
        /// Checks in order that SQL Server is installed, the system is configured, there is free
        /// disk space and the SQL login works. Each failure saves and logs a
        /// BackupCompletedMessage. SendInformationTS is cleared once the first two checks pass, so
        /// the next ScheduledBackup_Step07 reports again. Only the disk check reschedules one hour
        /// ahead and cleans the disk.
        /// </summary>
        private bool ScheduledBackupStart_CanExecute()
        {
            bool res = false;
            if (!treatmentsDatabase.IsHasSQLServerInstalled())
            {
                fileConfiguration.BackupCompletedMessage = "O SQL Server não esta instalado!";
                fileConfiguration.Save();
                Events.EvtLog.WriteEntry("IsCanExecuteBackup: " + fileConfiguration.BackupCompletedMessage, EventLogEntryType.Error);
            }
            else if (!fileConfiguration.ConfiguredSystem)
            {
                fileConfiguration.BackupCompletedMessage = "O gerenciador de backup ainda não foi configurado!";
                fileConfiguration.Save();
                Events.EvtLog.WriteEntry("IsCanExecuteBackup: " + fileConfiguration.BackupCompletedMessage, EventLogEntryType.Error);
            }
            else
            {
                //Limpar a Flag
                Settings.Default.SendInformationTS = false;
                Settings.Default.Save();

                if (!treatmentsFiles.CheckHDFreeSpace(fileConfiguration, treatmentsDatabase))
                {
                    fileConfiguration.BackupCompletedMessage = "Espaço insuficiente em disco!";
                    fileConfiguration.NextBackupSchedule = DateTime.Now.AddHours(1);
                    fileConfiguration.Save();
                    Events.EvtLog.WriteEntry("IsCanExecuteBackup: " + fileConfiguration.BackupCompletedMessage, EventLogEntryType.Error);

                    //Enviando E-mail
                    SendEmail(1, "O processo de backup foi cancelado. Não há espaço suficiente em disco.", true);
                    treatmentsFiles.CleanupDisk();
                }
                else if (!treatmentsDatabase.IsCanConnectWithSqlServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase))
                {
                    fileConfiguration.BackupCompletedMessage = "Dados de conexão com o banco de dados são inválidos!";
                    fileConfiguration.Save();
                    Events.EvtLog.WriteEntry("IsCanExecuteBackup: " + fileConfiguration.BackupCompletedMessage, EventLogEntryType.Error);

                    //Enviar e-mail notificando
                    SendEmail(1, "Os dados de conexão com banco de dados são inválidos. Por favor entre em contato com a fentedex pelo telefone (00) 0000-0000.", true);
                }
                else
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Keeps QuantityBackup (4 when unset) masters and differentials in every folder. Masters
        /// are pruned in all folders before differentials, which are judged against
        /// LastBackupMaster. The temp folder is emptied last.
        /// </summary>
        private void ScheduledBackupStart_CleanOldBackups()
        {
            foreach (var caminho in fileConfiguration.PathBackup.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                treatmentsFiles.DeleteOldMasterBackups(
                    caminho,
                    fileConfiguration.QuantityBackup ?? 4);
            }

            foreach (var caminho in fileConfiguration.PathBackup.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                treatmentsFiles.DeleteOldDiferencialBackups(
                    caminho,
                    fileConfiguration.QuantityBackup ?? 4,
                    fileConfiguration.LastBackupMaster.Value);
            }
            treatmentsFiles.DeleteAllFiles(_pathTmp);
        }

        /// <summary>
        /// Builds a full backup, or a differential with diferencial true, that writes to every
        /// given file; SQL Server stripes one backup set across several devices.
        /// </summary>
        private void BackupByCmd_Execute(Server server, string dbName, bool copyOnly, bool diferencial, params string[] pathBackupFile)
        {
            PositionBackup = backupStepEnum.RealizandoBackup;

            //Iniciando Backup
            var backup = new Backup()
            {
                Action = BackupActionType.Database,
                LogTruncation = BackupTruncateLogType.Truncate,
                BackupSetName = dbName + " " + "Backup Completo"
            };
            backup.Database = dbName;
            backup.CopyOnly = copyOnly;
            backup.Incremental = diferencial;
            // Unlike the scheduled backup, this stops at the first checksum error instead of
            // continuing.
            backup.ContinueAfterError = false;
            backup.Checksum = true;
            backup.Initialize = true;
            backup.PercentComplete += (sender, args) => { this.PercentBackup = args.Percent; };

            //Acrescentando o arquivo te Backup

            foreach (string itemPath in pathBackupFile)
            {
                backup.Devices.AddDevice(itemPath, DeviceType.File);
            }

            backup.SqlBackup(server);
        }

        /// <summary>
        /// The steps run in order under one try. If one throws, the rest are skipped and only a log
        /// entry remains; a failed CreateDirectory, for example, leaves the upload folder, NTFS and
        /// ACL steps for the next call.
        /// </summary>
        private void WorkDir()
        {
            try
            {
                WorkDir_Set();
                WorkDir_Create();
                WorkDir_Delete();
                WorkDir_Ntfs();
                WorkDir_ACL();
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("WorkDir: " + ex.FullMessage() + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Each folder gets the access rule once, and the matching flag is set and saved so later
        /// calls skip it. A folder that does not exist yet is left for a later call.
        /// WorkDir_ACL_Config handles its own errors, so the flag is set either way.
        /// </summary>
        private void WorkDir_ACL()
        {
            bool save = false;
            if (Directory.Exists(_pathTmp) && !fileConfiguration.IsPathTmpCfg)
            {
                WorkDir_ACL_Config(_pathTmp);
                this.fileConfiguration.IsPathTmpCfg = true;
                save = true;
            }
            if (!string.IsNullOrEmpty(fileConfiguration.CaminhoArqProgramas) && Directory.Exists(fileConfiguration.CaminhoArqProgramas) && !fileConfiguration.IsPathArqProgramas)
            {
                WorkDir_ACL_Config(fileConfiguration.CaminhoArqProgramas);
                this.fileConfiguration.IsPathArqProgramas = true;
                save = true;
            }
            if (Directory.Exists(_pathBackup) && !fileConfiguration.IsPathBackupCfg)
            {
                WorkDir_ACL_Config(_pathBackup);
                this.fileConfiguration.IsPathBackupCfg = true;
                save = true;
            }
            if (Directory.Exists(_pathArqMorto) && !fileConfiguration.IsPathArqMortoCfg)
            {
                WorkDir_ACL_Config(_pathArqMorto);
                this.fileConfiguration.IsPathArqMortoCfg = true;
                save = true;
            }
            if (Directory.Exists(_pathChuncks) && !fileConfiguration.IsPathChuncksCfg)
            {
                WorkDir_ACL_Config(_pathChuncks);
                this.fileConfiguration.IsPathChuncksCfg = true;
                save = true;
            }
            if (save)
            {
                this.fileConfiguration.Save();
            }
        }

        private void WorkDir_ACL_Config(string path)
        {
            try
            {
                DirectorySecurity accessControl = Directory.GetAccessControl(path);
                SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Grants the Everyone (world) SID Modify and Synchronize, inherited by files and
                // subfolders.
                accessControl.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.Modify | FileSystemRights.Synchronize, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(path, accessControl);
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("WorkDir_ACL_Config: Diretório " + path + " não pode ser configurado com direitos de acesso (ACL).\n\n" + ex.FullMessage(), EventLogEntryType.Error);
            }
        }

        private void WorkDir_Create()
        {
            if (!Directory.Exists(_pathTmp))
            {
                Directory.CreateDirectory(_pathTmp);
            }
            if (!Directory.Exists(_pathBackup))
            {
                Directory.CreateDirectory(_pathBackup);
            }
            if (!Directory.Exists(_pathArqMorto))
            {
                Directory.CreateDirectory(_pathArqMorto);
            }
            // The chunk folder is created only for cloud customers.
            if (!Directory.Exists(_pathChuncks) && this.IsBackupCloud)
            {
                Directory.CreateDirectory(_pathChuncks);
            }
        }

        private void WorkDir_Delete()
        {
            // The upload folder is deleted with all its contents on every WorkDir call.
            if (Directory.Exists(_pathUpload))
            {
                Directory.Delete(_pathUpload, true);
            }
        }

        /// <summary>
        /// Disables NTFS compression on the temp and main folders only once; the SetCompressNtfs
        /// flag then prevents repeats.
        /// </summary>
        private void WorkDir_Ntfs()
        {
            if (!fileConfiguration.SetCompressNtfs)
            {
                treatmentsFiles.DisableNTFSCompressFolderAndSubFolders(_pathTmp);
                treatmentsFiles.DisableNTFSCompressFolderAndSubFolders(_pathBackup);
                this.fileConfiguration.SetCompressNtfs = true;
                this.fileConfiguration.Save();
            }
        }

        /// <summary>
        /// The main folder is the first PathBackup entry. 'E:\Bck;F:\Copia' gives E:\Bck, with
        /// arquivomorto, chuncks and upload below it. LetterUnit 'D' gives the temp folder
        /// D:\TSBMTemp.
        /// </summary>
        private void WorkDir_Set()
        {
            _pathBackup = fileConfiguration.PathBackup.Split(';').First();
            _pathArqMorto = Path.Combine(_pathBackup, "arquivomorto");
            _pathChuncks = Path.Combine(_pathBackup, "chuncks");
            _pathUpload = Path.Combine(_pathBackup, "upload");
            _pathTmp = fileConfiguration.LetterUnit + ":\\TSBMTemp";
        }

        /// <summary>
        /// When the stored CNPJ is missing or fails IsCnpj, points the app settings at the
        /// configured database and copies the first company row's trade name and CNPJ into the
        /// configuration. Errors are only logged, so the caller then sees the unchanged CNPJ.
        /// </summary>
        private void IsCanSendToCloud_FixCompanyInfo()
        {
            try
            {
                fileConfiguration.Load();
                var cnpj = fileConfiguration.CompanyCnpj;
                if (string.IsNullOrEmpty(cnpj) || !cnpj.IsCnpj())
                {
                    treatmentsOthers.UpdateAppSettings(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase, fileConfiguration.FileDatabase);
                    var empresa = new DBModel().Empresa.AsNoTracking().FirstOrDefault();
                    if (empresa != null)
                    {
                        fileConfiguration.CompanyName = empresa.Fantasia;
                        fileConfiguration.CompanyCnpj = empresa.CNPJ;
                        fileConfiguration.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("IsCanSendToCloud_FixCompanyInfo: " + ex.FullMessage() + "\n\nStackTrace: " + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Snapshot of the file and schedule for the descriptor. The CNPJ is stripped of '/', '.'
        /// and '-', and the times are formatted from the current stopwatches.
        /// </summary>
        private BackupInfo SendFilesToCloud_CreateBckInfo(FileInfo file, long chunckPosition, string tamanhoChunks)
        {
            return new BackupInfo()
            {
                Fantasia = fileConfiguration.CompanyName,
                NomeArquivo = file.Name,
                CaminhoChuncks = _pathChuncks,
                DataUltimoMestre = fileConfiguration.LastBackupMaster,
                DataUltimoBackup = fileConfiguration.LastBackupSchedule,
                DataProximoBackup = fileConfiguration.NextBackupSchedule,
                Tamanho = file.Length,
                QuantidadeChuncks = chunckPosition,
                CnpjCliente = fileConfiguration.CompanyCnpj.Replace("/", "").Replace(".", "").Replace("-", ""),
                Hash = treatmentsOthers.CalcularHash<SHA256>(file.FullName),
                TamanhoChuncks = tamanhoChunks,
                TempoBackup = string.Format("{0:00}:{1:00}:{2:00}", _tempoBackup.Elapsed.Hours, _tempoBackup.Elapsed.Minutes, _tempoBackup.Elapsed.Seconds),
                TempoCompactacao = string.Format("{0:00}:{1:00}:{2:00}", _tempoCompactacao.Elapsed.Hours, _tempoCompactacao.Elapsed.Minutes, _tempoCompactacao.Elapsed.Seconds)
            };
        }

        /// <summary>
        /// Rebuilds the chunks when asked, when the chunk folder is empty or when it has no .txt
        /// descriptor. Otherwise it trusts the chunks on disk and only restores the count and chunk
        /// size. A rebuild empties the folder, reads the file in buffers of the configured size,
        /// writes each read as its own file numbered from 0 and then writes the descriptor.
        /// </summary>
        private void SendFilesToCloud_CreateChuncksFiles(BackupInfo bckInfo, FileInfo file, bool generateChuncks)
        {
            var dirInfo = new DirectoryInfo(_pathChuncks);
            if (generateChuncks || !dirInfo.GetFiles().Any() || !dirInfo.GetFiles("*.txt").Any())
            {
                #region Apagar todos os Chuncks
                SendFilesToCloud_DeleteAllChuncks();
                #endregion

                #region Gerando Pedaços de arquivos
                PositionBackup = backupStepEnum.GerandoChuncks;
                Events.EvtLog.WriteEntry("Aguarde, gerando arquivos chuncks!", EventLogEntryType.Information);
                PositionBackup = backupStepEnum.EmProgressoGerandoChuncks;
                using (var FS = new FileStream(file.FullName, FileMode.Open))
                {
                    int readByte;
                    byte[] buffer = SendFilesToCloud_SetChuncksSize(bckInfo, file.Length);
                    var seq = 0L;
                    while ((readByte = FS.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        // Read may return fewer bytes than the buffer holds, so exactly the bytes
                        // read are copied into a new array. The last chunk is usually shorter.
                        var buffer2 = new byte[readByte];
                        var FileName2 = string.Format(CONST_CHUNCK_NAME, seq, file.Name);
                        Array.Copy(buffer, 0, buffer2, 0, readByte);
                        File.WriteAllBytes(Path.Combine(_pathChuncks, FileName2), buffer2);
                        seq++;
                        this.CurrentChunck = seq;
                    }
                    // The real chunk count, including a partial last chunk, which TotalChuncks
                    // leaves out.
                    bckInfo.QuantidadeChuncks = seq;
                }

                #endregion

                #region Gerando TXT chuncks
                SendFilesToCloud_CreateChuncksTXTInfoFiles(bckInfo);
                #endregion
            }
            else
            {
                //Estado onde os arquivos chuncks estão prontos para serem enviados (usado em caso de falha)
                var txtChuncks = dirInfo.GetFiles("*.txt").OrderBy(a => a.LastWriteTime).FirstOrDefault();
                // Reads the count back from the oldest .txt name written by
                // SendFilesToCloud_CreateChuncksTXTInfoFiles. The fixed offset skips that name's
                // prefix (14 characters of the file name, '_InfoChuncks_', the 14-digit CNPJ and
                // '_'), and what remains before '.txt' is the count. The two methods must change
                // together.
                bckInfo.QuantidadeChuncks = Convert.ToInt32(txtChuncks.Name.Substring(42, txtChuncks.Name.Replace(".txt", "").Length - 42));
                // Called again only to restore TamanhoChuncks and TotalChuncks; the returned
                // buffer is not used.
                SendFilesToCloud_SetChuncksSize(bckInfo, file.Length);
            }
        }

        /// <summary>
        /// The count must already be set, because it becomes the last part of the descriptor's
        /// name.
        /// </summary>
        private void SendFilesToCloud_CreateChuncksTXTInfoFiles(BackupInfo info)
        {
            PositionBackup = backupStepEnum.GerandoTXTChuncks;
            Events.EvtLog.WriteEntry("Aguarde, gerando arquivo TXT com as informações sobre o backup!", EventLogEntryType.Information);

            // Named '<first 14 characters>_InfoChuncks_<CNPJ>_<count>.txt' inside the chunk
            // folder.
            using (StreamWriter sw = new StreamWriter(string.Format("{0}\\{1}_InfoChuncks_{2}_{3}.txt", info.CaminhoChuncks, info.NomeArquivo.Substring(0, 14), info.CnpjCliente, info.QuantidadeChuncks)))
            {
                sw.WriteLine("CNPJ do Cliente: " + info.CnpjCliente);
                sw.WriteLine("Fantasia: " + info.Fantasia);
                sw.WriteLine("Caminho Chuncks: " + info.CaminhoChuncks);
                sw.WriteLine("Tamanho do Chunk para Upload: " + info.TamanhoChuncks);
                sw.WriteLine("Tamanho do Zip (bytes): " + treatmentsOthers.GetFileSizeSuffix(info.Tamanho, 1));
                sw.WriteLine("Data Ultimo Mestre: " + info.DataUltimoMestre);
                sw.WriteLine("Data Ultimo Backup: " + info.DataUltimoBackup);
                sw.WriteLine("Data Proximo Backup: " + info.DataProximoBackup);
                sw.WriteLine("Quantidade Total de Chuncks: " + info.QuantidadeChuncks);
                sw.WriteLine("Tempo de Backup: " + info.TempoBackup);
                sw.WriteLine("Tempo de Compactaçãos: " + info.TempoCompactacao);
                sw.WriteLine("Nome do Arquivo: " + info.NomeArquivo);
                sw.Write("Hash SHA256: " + info.Hash);
                sw.Close();
            }
        }

        private void SendFilesToCloud_DeleteAllChuncks()
        {
            PositionBackup = backupStepEnum.LimpezaPastas;
            Events.EvtLog.WriteEntry("Aguarde, excluíndo arquivos da pasta chunks!", EventLogEntryType.Information);
            treatmentsFiles.DeleteAllFiles(_pathChuncks);
        }

        /// <summary>
        /// Records a completed file upload and clears the upload state so the next pass treats the
        /// file as sent.
        /// </summary>
        private void SendFilesToCloud_Finish(FileInfo file)
        {
            //Concluído fluxo de Upload
            PositionBackup = backupStepEnum.FinalizandoEnvioBckSrvCloud;

            // Expects the HH:mm:ss texts written by ScheduledBackupExecute_RefreshConfigurations.
            // An empty or malformed value throws, which SendFilesToCloud handles as an unknown
            // error and retries.
            var tempoBck = TimeSpan.Parse(fileConfiguration.TimeBackup);

            var tempoCmpt = TimeSpan.Parse(fileConfiguration.TimeCompaction);
            var tempoTotal = tempoBck.Add(tempoCmpt);

            _tempoUpload.Stop();
            // Upload time is the persisted time of earlier failed attempts plus this attempt.
            var tempoTotalUpload = Settings.Default.lifeTimeUpload.Add(_tempoUpload.Elapsed);

            tempoTotal = tempoTotal.Add(tempoTotalUpload);
            var velocidade = tempoTotalUpload.Seconds == 0 ? "Não estimado" : ((file.Length / 1024) / tempoTotalUpload.Seconds).ToString() + " KB";
            fileConfiguration.TimeTotal = $"{tempoTotal.Hours:00}:{tempoTotal.Minutes:00}:{tempoTotal.Seconds:00}";
            fileConfiguration.TimeUpload = $"{tempoTotalUpload.Hours:00}:{tempoTotalUpload.Minutes:00}:{tempoTotalUpload.Seconds:00}";
            fileConfiguration.Initialized = false;
            fileConfiguration.NextFileCloud = 0;
            fileConfiguration.TransferFiles = false;
            fileConfiguration.FileSent = true;
            fileConfiguration.BackupCompletedMessage = "Upload realizado com sucesso!";
            fileConfiguration.DateLastUpload = DateTime.Now;
            fileConfiguration.Save();
            // Reset only after the result has been saved, so failed attempts keep accumulating
            // until one succeeds.
            Settings.Default.lifeTimeUpload = new TimeSpan(0, 0, 0);
            Settings.Default.Save();
            Events.EvtLog.WriteEntry("Upload finalizado." + "\n" +
                                     "Tempo estimado: " + fileConfiguration.TimeUpload + "\n" +
                                     "Velocidade de upload estimada: " + velocidade, EventLogEntryType.Information);

            if (this.IsBackupMestre)
            {
                this.IsBackupMestre = false;
            }

            // Emptying the folder means a later resume always rebuilds the chunks for the next
            // file.
            SendFilesToCloud_DeleteAllChuncks();
        }

        /// <summary>
        /// Maps SizeFileCloud 0 to 7 to chunk sizes that double from 64 KB to 8 MB; 4, for example,
        /// gives 1,048,576 bytes and the label '1 MB'.
        /// </summary>
        private byte[] SendFilesToCloud_SetChuncksSize(BackupInfo bckInfo, long fileSize)
        {
            var buffer = 0;
            var bufferType = "";
            switch (fileConfiguration.SizeFileCloud)
            {
                case 0:
                    buffer = 64 * 1024;
                    bufferType = "64 KB";
                    break;

                case 1:
                    buffer = 128 * 1024;
                    bufferType = "128 KB";
                    break;

                case 2:
                    buffer = 256 * 1024;
                    bufferType = "256 KB";
                    break;

                case 3:
                    buffer = 512 * 1024;
                    bufferType = "512 KB";
                    break;

                case 4:
                    buffer = 1024 * 1024;
                    bufferType = "1 MB";
                    break;

                case 5:
                    buffer = 2048 * 1024;
                    bufferType = "2 MB";
                    break;

                case 6:
                    buffer = 4096 * 1024;
                    bufferType = "4 MB";
                    break;

                case 7:
                    buffer = 8192 * 1024;
                    bufferType = "8 MB";
                    break;
            }
            // Integer division: 3,000,000 bytes in 1,048,576-byte chunks gives 2.
            this.TotalChuncks = fileSize / buffer;
            bckInfo.TamanhoChuncks = bufferType;
            return new byte[buffer];
        }

        /// <summary>
        /// Requires cloud to be active and an endpoint, which GetCloudServer refreshes first. On
        /// success, it starts the upload stopwatch, reports 'Upload em andamento...' and clears
        /// SendInformationTS so a later ScheduledBackup_Step07 reports again.
        /// </summary>
        private bool SendFilesToCloud_Start()
        {
            bool result = false;
            if (this.IsBackupCloud)
            {
                GetCloudServer(fileConfiguration.CompanyCnpj);
                if (!string.IsNullOrEmpty(fileConfiguration.ServerWsCloud))
                {
                    this.PositionBackup = backupStepEnum.UploadBckSrvCloud;
                    _tempoUpload.Start();

                    //Atualizando informações ao TS
                    UpdateTechAdminDB("Upload em andamento...");
                    Settings.Default.SendInformationTS = false;
                    Settings.Default.Save();

                    Events.EvtLog.WriteEntry("Aguarde, preparando inicio do upload para nuvem.", EventLogEntryType.Information);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false without sending when cloud is off, no endpoint is stored or there is no
        /// internet. Otherwise it marks TransferFiles, resumes at NextFileCloud, sends the
        /// descriptor (only from chunk 0) and then the chunks. Afterwards, whatever the outcome, it
        /// reloads the stored configuration, sets the next schedule and clears TransferFiles.
        /// </summary>
        private bool SendFilesToCloud_TransferFiles(BackupInfo bckInfo)
        {
            bool result = false;

            if (this.IsBackupCloud && string.IsNullOrEmpty(fileConfiguration.ServerWsCloud))
            {
                Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles: Não existe servidor cloud configurado para o cliente.", System.Diagnostics.EventLogEntryType.Error);
            }
            else if (this.IsBackupCloud && !treatmentsOthers.IsHasInternetConnection(fileConfiguration))
            {
                Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles: Sem conexão com a internet.", System.Diagnostics.EventLogEntryType.Error);
            }
            else if (IsBackupCloud)
            {
                if (fileConfiguration.NextFileCloud.GetValueOrDefault() == 0)
                {
                    Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles: Aguarde, iniciando upload de arquivos chunck.", EventLogEntryType.Information);
                }
                this.fileConfiguration.TransferFiles = true;
                this.fileConfiguration.Save();

                this.PositionBackup = backupStepEnum.EnviandoBckSrvCloud;

                // Holds the chunk total, so with PositionChunck it gives progress such as chunk 4
                // of 11.
                this.PercentTotalUpload = (int)bckInfo.QuantidadeChuncks;
                _globalProximoChunck = fileConfiguration.NextFileCloud.GetValueOrDefault();

                if (SendFilesToCloud_TransferFiles_TXT(bckInfo))
                {
                    result = SendFilesToCloud_TransferFiles_Chuncks(bckInfo);
                }
                // Load drops in-memory changes made during the transfer. The chunk loop saves
                // NextFileCloud and FileSent as it goes, so those values survive.
                fileConfiguration.Load();
                SetNextBackupScheduleFixedOrInterval();
                this.fileConfiguration.TransferFiles = false;
                this.fileConfiguration.Save();

                Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles: Upload de arquivos chunck concluído.", EventLogEntryType.Information);
            }

            return result;
        }

        /// <summary>
        /// Sends chunks from the resume index up to the count minus one. A missing chunk file or a
        /// false reply stops the loop and returns false, and a false reply also sets FileSent to
        /// false.
        /// </summary>
        private bool SendFilesToCloud_TransferFiles_Chuncks(BackupInfo bckInfo)
        {
            var result = true;

            PositionBackup = backupStepEnum.EmProgressoEnvioBckSrvCloud;
            for (int i = _globalProximoChunck; i < bckInfo.QuantidadeChuncks; i++)
            {
                var fullPathName = Path.Combine(bckInfo.CaminhoChuncks, string.Format(CONST_CHUNCK_NAME, i, bckInfo.NomeArquivo));
                this.PositionChunck = i + 1;
                _globalProximoChunck = i;
                this.fileConfiguration.NextFileCloud = i;
                // Saved before each post, so after a failure the same chunk is sent again rather
                // than skipped. A failure on chunk 7 leaves NextFileCloud at 7, and the next
                // SendFilesToCloud(false) starts there.
                fileConfiguration.Save();

                if (!File.Exists(fullPathName))
                {
                    result = false;
                    break;
                }

                // Each chunk goes to the 'transfer' resource as Base64 text, together with its
                // name, the CNPJ and its 0-based Position.
                var fc = new FileChunck();
                fc.Name = Path.GetFileName(fullPathName);
                fc.Data = Convert.ToBase64String(File.ReadAllBytes(fullPathName));
                fc.ClientId = bckInfo.CnpjCliente;
                fc.Position = i;

                // A null UseProxy counts as off. With it on, the proxy user, password and endpoint
                // are passed to RestHelper as well.
                if ((fileConfiguration.UseProxy ?? false))
                {
                    result = RestHelper.PostResponse<bool>(fileConfiguration.ServerWsCloud, "transfer", fc, string.Empty, false, fileConfiguration.ProxyUser, fileConfiguration.ProxyPass, fileConfiguration.ServerWsCloud);
                } else
                {
                  result = RestHelper.PostResponse<bool>(fileConfiguration.ServerWsCloud, "transfer", fc);
                }
                if (!result)
                {
                    // FileSent false makes ScheduledBackup_Step03 resend on the next pass, reusing
                    // the chunks on disk.
                    fileConfiguration.BackupCompletedMessage = "Falha de comunicação com o srv cloud";
                    fileConfiguration.FileSent = false;
                    fileConfiguration.Save();
                    Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles_Chuncks: " + fileConfiguration.BackupCompletedMessage + " ao enviar o arquivo\n" +
                                             string.Format("Posição: {0}\n", i) +
                                             "Arquivo: " + fullPathName,
                                             EventLogEntryType.Error);
                    break;
                }
            }
            return result;
        }

        private bool SendFilesToCloud_TransferFiles_TXT(BackupInfo bckInfo)
        {
            var result = true;
            // Só envio quando o upload começa pelo primeiro chunck
            if (_globalProximoChunck == 0)
            {
                // Runs only when the upload starts at chunk 0, so a resumed upload does not resend
                // the descriptor. The return value is the reply to the last .txt sent, or true
                // when none is sent.
                var dirinfo = new DirectoryInfo(bckInfo.CaminhoChuncks);
                foreach (FileInfo file in dirinfo.GetFiles("*.txt"))
                {
                    var fc = new FileChunck();
                    fc.Name = file.Name;
                    fc.Data = Convert.ToBase64String(File.ReadAllBytes(file.FullName));
                    fc.ClientId = bckInfo.CnpjCliente;

                    if ((fileConfiguration.UseProxy ?? false))
                    {
                        result = RestHelper.PostResponse<bool>(fileConfiguration.ServerWsCloud, "transfer", fc, string.Empty, false, fileConfiguration.ProxyUser, fileConfiguration.ProxyPass, fileConfiguration.ServerWsCloud);
                    } else
                    {
                        result = RestHelper.PostResponse<bool>(fileConfiguration.ServerWsCloud, "transfer", fc);
                    }
                    if (result)
                    {
                        Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles_TXT: O arquivo com informações dos Chuncks foi enviado.", EventLogEntryType.Information);
                    }
                    else
                    {
                        // A failed descriptor leaves FileSent unchanged. The caller then skips the
                        // chunks, and the failure is recorded through the false result.
                        fileConfiguration.BackupCompletedMessage = "Falha de comunicação com o srv cloud";
                        fileConfiguration.Save();
                        Events.EvtLog.WriteEntry("SendFilesToCloud_TransferFiles_TXT: Falha de comunicação com o servidor nas nuvens ao enviar o arquivo com informações dos Chuncks.\n" + fileConfiguration.ServerWsCloud, EventLogEntryType.Error);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// SMO's SqlVerify reads the backup and checks its checksums. A false result becomes an
        /// exception carrying SQL Server's explanation, which the backup callers catch as a general
        /// failure.
        /// </summary>
        private void CheckBackupFilesIntegrity(Server server, string filename)
        {
            PositionBackup = backupStepEnum.VerificandoBackup;
            Restore verify = new Restore();
            verify.Checksum = true;
            verify.Devices.AddDevice(filename, DeviceType.File);
            string parec;
            if (!verify.SqlVerify(server, out parec))
            {
                throw new Exception("FALHA AO VERIFICAR A MIDIA DE BACKUP." + "\n" + parec);
            }
        }

        /// <summary>
        /// Chooses the compressor by TypeZip: 2 and 3 call external tools through treatmentsZip. 0
        /// builds a partitioned archive only when SizeZipPartition is set and otherwise compresses
        /// nothing. Any other value, 1 for example, uses SharpZip. The error flag reaches only the
        /// last two branches.
        /// </summary>
        private void CompressDatabase(string filename, bool error = false)
        {
            PositionBackup = backupStepEnum.CompactandoBackup;
            switch (fileConfiguration.TypeZip)
            {
                case 2:
                    treatmentsZip.CompressFile_By7Zip(filename, treatmentsFiles);
                    break;

                case 3:
                    treatmentsZip.CompressFile_ByWinRar(filename, treatmentsFiles);
                    break;

                case 0:
                    if (fileConfiguration.SizeZipPartition != null)
                    {
                        treatmentsZip.CompressFile_ByDotNetZip(fileConfiguration, filename, error);
                    }
                    break;

                default:
                    treatmentsZip.CompressFile_BySharpZip(filename, error);
                    break;
            }
        }

        /// <summary>
        /// Attached once in the treatmentsZip getter; copies the compressor's progress into
        /// PositionZip and PercentZip.
        /// </summary>
        private void CompressDatabase_ProgressUpdated(int value)
        {
            try
            {
                this.PositionZip = value;
                this.PercentZip = value;
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry("ClassBackup:Zip_ProgressUpdated:" + ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// For cloud customers, forces TypeSchedule 2 with IntervalScheduleForBckCloud and saves
        /// only when one of them differed.
        /// </summary>
        private void FixFileCfgValues()
        {
            fileConfiguration.Load();
            if (this.IsBackupCloud)
            {
                if (fileConfiguration.TypeSchedule != 2 || fileConfiguration.IntervalSchedule != IntervalScheduleForBckCloud)
                {
                    fileConfiguration.TypeSchedule = 2;
                    fileConfiguration.IntervalSchedule = IntervalScheduleForBckCloud;
                    fileConfiguration.Save();
                }
            }
        }

        /// <summary>
        /// Opens a new server connection on every call and reads the requested property of the
        /// first FileDatabase entry, or the server version. It then disconnects and converts with
        /// Convert.ChangeType; the double request, for example, converts the Size value. Any
        /// failure throws to the calling property.
        /// </summary>
        private T GetDBInfoFromSrvSqlServer<T>(tipoInfoSrvSqlServerEnum info)
        {
            object nodeValue = null;
            var server = treatmentsDatabase.GetServer(fileConfiguration.ServerDatabase, fileConfiguration.UserDatabase, fileConfiguration.PassDatabase);
            var dbName = fileConfiguration.FileDatabase.Split(';')[0];

            switch (info)
            {
                case tipoInfoSrvSqlServerEnum.DBCreateDate:
                    nodeValue = server.Databases[dbName].CreateDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBDataSpaceUsage:
                    nodeValue = server.Databases[dbName].Size;
                    break;

                case tipoInfoSrvSqlServerEnum.DBIndexSpaceUsage:
                    nodeValue = server.Databases[dbName].IndexSpaceUsage;
                    break;

                case tipoInfoSrvSqlServerEnum.DBLastBackupDiff:
                    nodeValue = server.Databases[dbName].LastDifferentialBackupDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBLastBackupFull:
                    nodeValue = server.Databases[dbName].LastBackupDate;
                    break;

                case tipoInfoSrvSqlServerEnum.DBSpaceAvailable:
                    nodeValue = server.Databases[dbName].SpaceAvailable;
                    break;

                case tipoInfoSrvSqlServerEnum.DBSqlVersion:
                    nodeValue = server.VersionString;
                    break;
            }
            server.ConnectionContext.Disconnect();
            return (T)Convert.ChangeType(nodeValue, typeof(T));
        }

        /// <summary>
        /// Does nothing when e-mail is off, no address is configured, or an e-mail already went out
        /// today while ErrorEmail is set. Error calls and calls with stack text go only to the
        /// fixed support address; other calls go to Email1 to Email3 joined with ';'. EmailTs is
        /// always the copy. A successful send records DateEmailBackup, which the same-day check
        /// reads.
        /// </summary>
        private void SendEmail(int priority = 1, string msgErro = "", bool error = false, string stackTrace = "")
        {
            if (!fileConfiguration.SenderEmail)
                return;

            if (string.IsNullOrEmpty(fileConfiguration.Email1) && string.IsNullOrEmpty(fileConfiguration.Email2) && string.IsNullOrEmpty(fileConfiguration.Email3))
                return;

            if (fileConfiguration.DateEmailBackup != null)
            {
                // With ErrorEmail true and an e-mail already sent this morning, every further call
                // today returns here.
                if ((fileConfiguration.DateEmailBackup.Value.Date >= DateTime.Now.Date) && fileConfiguration.ErrorEmail)
                    return;
            }

            this.PositionBackup = backupStepEnum.EnviandoEMail;
            string sendTo = string.Empty;
            string hostName = Dns.GetHostEntry(Environment.MachineName).HostName;
            string strBody = string.Empty;
            List<string> strIn = new List<string>();

            // Either the error flag or a stack text routes the mail to the support address only,
            // so customer addresses receive only success mails.
            if (error || !string.IsNullOrEmpty(stackTrace))
            {
                sendTo = "tsbm@cloudbackup.example" + ";";
            }
            else
            {
                if (!string.IsNullOrEmpty(fileConfiguration.Email1))
                {
                    sendTo = fileConfiguration.Email1 + ";";
                }

                if (!string.IsNullOrEmpty(fileConfiguration.Email2))
                {
                    sendTo += fileConfiguration.Email2 + ";";
                }
                if (!string.IsNullOrEmpty(fileConfiguration.Email3))
                {
                    sendTo += fileConfiguration.Email3 + ";";
                }
            }

            string recpCopy = fileConfiguration.EmailTs;
            string subject;

            // Of the error calls in this class, only the two in ScheduledBackupStart_CanExecute
            // leave stackTrace empty and get the 'ERRO' subject with msgErro and the recovery
            // steps. The others pass ex.FullMessage(); when that text is not empty they get the
            // web-service subject and body, where msgErro is not used.
            if (!error)
            {
                subject = string.Format(
                    "FenteDex - Backup Manager (Realização de Backup) (Posto: {0} - CNPJ: {1})",
                    fileConfiguration.CompanyName,
                    fileConfiguration.CompanyCnpj);
            }
            else if (!string.IsNullOrEmpty(stackTrace))
            {
                subject = string.Format(
                    "FenteDex - Backup Manager (Falha no WS) (Posto: {0} - CNPJ: {1})",
                    fileConfiguration.CompanyName,
                    fileConfiguration.CompanyCnpj);
            }
            else
            {
                subject = string.Format(
                    "ERRO: FenteDex - Backup Manager  (Posto: {0} - CNPJ: {1})",
                    fileConfiguration.CompanyName,
                    fileConfiguration.CompanyCnpj);
            }

            strIn.Add(subject);

            if (error && string.IsNullOrEmpty(stackTrace))
            {
                strIn.Add("<hr/>");
                strIn.Add("Erro na geração do Backup: " + Environment.NewLine + strBody + Environment.NewLine + msgErro);
                strIn.Add(Environment.NewLine);
                strIn.Add("Para tentar solucionar siga os procedimentos abaixo:");
                strIn.Add(Environment.NewLine);
                strIn.Add("1º Acesse o menu Iniciar > Programas > FenteDex Informática > Backup Manager");
                strIn.Add(Environment.NewLine);
                strIn.Add("2º Execute o programa 'Backup Manager Client'");
                strIn.Add(Environment.NewLine);
                strIn.Add("3º Ao abrir, clique no botão 'Realizar Backup'");
                strIn.Add(Environment.NewLine);
                strIn.Add("Aguarde até o término do backup e verifique se no 'Display do programa' aparece a mensagem 'Backup realizado com sucesso.'");
                strIn.Add(Environment.NewLine);
                strIn.Add(Environment.NewLine);
                strIn.Add("Se a mensagem for diferente da citada acima, entre em contato com o suporte técnico da FenteDex. Tel:(00) 0000-0000.");
                strIn.Add("<br> <hr/>");
            }
            else if (!string.IsNullOrEmpty(stackTrace))
            {
                strIn.Add("<hr/>");
                strIn.Add("Existe um erro na comunicação do Backup Manager com o WebService da FenteDex.");
                strIn.Add(Environment.NewLine);
                strIn.Add("Entre em contato com o suporte técnico da FenteDex ou verifique a sua conexão com a internet.");
                strIn.Add(Environment.NewLine);
                strIn.Add("Um programa de 'Firewall' ou 'Antivírus' pode barrar o envio desta informação.");
                strIn.Add(Environment.NewLine);
                strIn.Add(stackTrace);
                strIn.Add(Environment.NewLine);
                strIn.Add("<hr/>");
            }
            else
            {
                // The success line is set here, after the subject was added, and Aggregate below
                // puts it in front of the collected lines.
                strBody = $"Backup gerado com sucesso {DateTime.Now:dd/MM/yyyy HH:mm:ss}" + "<br>";
            }
            strIn.Add(Environment.NewLine);
            strIn.Add("Versão: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            strIn.Add("Nome do Servidor: " + Environment.MachineName);
            strIn.Add("Nome da Rede/Domínio: " + Environment.UserDomainName);
            strIn.Add("Nome do Usuário do S.O.: " + Environment.UserName);
            strIn.Add("Versão do S.O.: " + Environment.OSVersion?.ToString());

            strIn.Add(Environment.Is64BitOperatingSystem ? "Processamento do S.O: 64 Bits <br>" : "Processamento do S.O: 32 Bits");

            //Pegando informações do HD
            strIn.AddRange(treatmentsFiles.GetSpaceHDInfoForEmail().Where(itemHd => !string.IsNullOrEmpty(itemHd)));

            // Each collected line is appended with a trailing '<br>', so the body is HTML text
            // that starts from strBody.
            strBody = strIn.Aggregate(strBody, (current, item) => current + (item + "<br>"));

            TreatmentsEmail treatmentsEmail = new TreatmentsEmail();
            if (treatmentsEmail.SenderMail(sendTo, recpCopy, subject, strBody, priority, fileConfiguration))
            {
                this.fileConfiguration.SentEmailMessage = "E-mail enviado com sucesso!";
                this.fileConfiguration.DateEmailBackup = DateTime.Now;
                this.fileConfiguration.Save();
                Events.EvtLog.WriteEntry("E-mail enviado e-mail para " + sendTo, EventLogEntryType.Information);
            }
            else
            {
                Events.EvtLog.WriteEntry("Erro (20): Falha ao enviar e-mail para " + sendTo + ". Verifique as configurações de Firewall ou Roteador.", EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// TypeSchedule 1: the day after BackupStartDateTime at HourFixSchedule, built as
        /// 'dd/MM/yyyy ' text plus the hour and parsed with Convert.ToDateTime, so a run started at
        /// 23:00 with '02:00' is due three hours later. Cloud customers get now plus
        /// IntervalSchedule, and others get BackupStartDateTime plus IntervalSchedule; '06:30' adds
        /// 6 h 30 min. In the last case, a null BackupStartDateTime gives a null schedule.
        /// </summary>
        private void SetNextBackupScheduleFixedOrInterval()
        {
            //horário fixo uma vez ao dia
            if (fileConfiguration.TypeSchedule == 1)
                this.fileConfiguration.NextBackupSchedule = Convert.ToDateTime(this.fileConfiguration.BackupStartDateTime?.AddDays(1).ToString("dd/MM/yyyy ") + this.fileConfiguration.HourFixSchedule);

            //agendando pelo maior tempo estimado de transferencia
            else if (this.IsBackupCloud)
                this.fileConfiguration.NextBackupSchedule = DateTime.Now.AddHours(Convert.ToDouble(this.fileConfiguration.IntervalSchedule.Substring(0, 2))).AddMinutes(Convert.ToDouble(this.fileConfiguration.IntervalSchedule.Substring(3, 2)));

            //intervalo fixo por x horas ao dia
            else
                this.fileConfiguration.NextBackupSchedule = this.fileConfiguration.BackupStartDateTime?.AddHours(Convert.ToDouble(this.fileConfiguration.IntervalSchedule.Substring(0, 2))).AddMinutes(Convert.ToDouble(this.fileConfiguration.IntervalSchedule.Substring(3, 2)));

        }

        /// <summary>
        /// Builds the status record, posts it to the redundant servers and returns whether they
        /// accepted it. A false result makes UpdateTechAdminDB throw and take its error path. On
        /// success, sets SendInformationTS and WServiceUpdate, clears WsEmail and saves.
        /// </summary>
        private bool UpdateTechAdminDB_Send(string message)
        {
            string msg;

            #region Adicionando Dados para também enviar para o Painel da FenteDex

            var totalTime = TimeSpan.Zero;
            // The total is summed only when all three time texts exist; 00:10:00, 00:05:00 and
            // 00:20:00 give 00:35:00. Otherwise it stays zero.
            if (!string.IsNullOrEmpty(fileConfiguration.TimeBackup)
                     && !string.IsNullOrEmpty(fileConfiguration.TimeCompaction)
                     && !string.IsNullOrEmpty(fileConfiguration.TimeUpload))
            {
                totalTime = TimeSpan.Parse(fileConfiguration.TimeBackup)
                                    .Add(TimeSpan.Parse(fileConfiguration.TimeCompaction))
                                    .Add(TimeSpan.Parse(fileConfiguration.TimeUpload));
            }

            var schedule = new ScheduleInfo()
            {
                CompanyName = fileConfiguration.CompanyName,
                CompanyCNPJ = fileConfiguration.CompanyCnpj,
                Version = fileConfiguration.VersionTsbm,
                TotalBackupTime = totalTime.ToString(),
                DateLastMaster = fileConfiguration.LastBackupMaster < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : fileConfiguration.LastBackupMaster,
                MessageBackup = !string.IsNullOrEmpty(message) ? message : (fileConfiguration.BackupCompletedMessage ?? "NÃO INFORMADO")
            };

            // Dates earlier than SqlDateTime.MinValue, such as DateTime.MinValue defaults, are
            // raised to that minimum. A null date leaves the record's default value.
            if (fileConfiguration.LastBackupSchedule != null)
            {
                schedule.LastBackup = fileConfiguration.LastBackupSchedule < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : fileConfiguration.LastBackupSchedule.Value;
            }

            if (fileConfiguration.NextBackupSchedule != null)
            {
                schedule.NextBackup = fileConfiguration.NextBackupSchedule < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : fileConfiguration.NextBackupSchedule.Value;
            }

            if (fileConfiguration.LastBackupMaster != null)
            {
                schedule.DateLastMaster = fileConfiguration.LastBackupMaster < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : fileConfiguration.LastBackupMaster;
            }

            //Enviando informações para o servidor da FenteDex
            var urlServidores = new List<string> { CONST_SERVIDORTS_01, CONST_SERVIDORTS_02 };
            // Reports the message passed in, or else BackupCompletedMessage, or 'NÃO INFORMADO'
            // when that is null.
            var sucesso = FenteDexHelper.TsPostResponseRedundacy<bool>("scheduleinfo", urlServidores, schedule);
            if (sucesso)
            {
                Settings.Default.SendInformationTS = true;
                Settings.Default.Save();
                msg = "WSUpdate: " + schedule.MessageBackup;
                Events.EvtLog.WriteEntry(msg, EventLogEntryType.Information);
                fileConfiguration.WServiceUpdate = true;
                fileConfiguration.WsEmail = false;
                fileConfiguration.Save();
            }
            #endregion

            return sucesso;
        }
    }
}
