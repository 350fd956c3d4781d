/*
 * Copies the settings held in the shared static _settingFile into the Properties.Settings.Default
 * store, and runs commands against local Windows services. SettingFile_Save copies one group of
 * fields, or every group, depending on an enum_ServiceOrApp selector. It then saves the store and
 * calls ReloadSetting with the same selector, so _settingFile must hold the wanted values before
 * the call. Service_SetCommand stops, starts or restarts a named service on this machine through
 * Service_Stop and Service_Start. Service_DoesExist checks by exact service name whether such a
 * service is installed.
 */
using System;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using FenteDex.Framework.InfraStandard.Commons;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseController : VmBase
    {
        /// <summary>
        /// Returns true once the chosen groups are copied, the store is saved and ReloadSetting has
        /// run. Any exception along the way, including one from GetCrypto or ReloadSetting, is
        /// swallowed and reported as false. Each block below has its own selector test, so All
        /// passes every test and writes every block, while a single selector such as Service_Backup
        /// writes only its own block. A selector that matches none of the tests writes nothing, but
        /// the method still saves and reloads.
        /// </summary>
        public static bool SettingFile_Save(Enumerators.enum_ServiceOrApp eServiceOrApp = Enumerators.enum_ServiceOrApp.All)
        {
            try
            {

                // Only the All selector reaches this block, so database credentials, the web
                // service address and the Service_ and App_ flags are never written by a
                // single-group save. Among the credentials, only the password goes through
                // GetCrypto; the others are copied as they are.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All)
                {
                    // Credenciais
                    Properties.Settings.Default.Cred_DatabaseName = _settingFile.Cred_Database;
                    Properties.Settings.Default.Cred_ServerName = _settingFile.Cred_ServerName;
                    Properties.Settings.Default.Cred_UserId = _settingFile.Cred_User;
                    // GetCrypto is called with true for five values in this method: this password,
                    // the A3 PIN, the sync web-service password and the two backup passwords. The
                    // stored values for these keys are therefore whatever GetCrypto returns, not
                    // the text held in _settingFile.
                    Properties.Settings.Default.Cred_Pwd = GetCrypto(_settingFile.Cred_Password, true);
                    Properties.Settings.Default.Cred_UrlWs = _settingFile.Cred_UrlWs;
                    Properties.Settings.Default.Service_Boleto = _settingFile.Service_Boleto;
                    Properties.Settings.Default.Service_DFe = _settingFile.Service_DFe;
                    Properties.Settings.Default.Service_SuperManager = _settingFile.Service_SuperManager;
                    Properties.Settings.Default.Service_UpdateService = _settingFile.Service_UpdateService;
                    Properties.Settings.Default.Service_TankMonitor = _settingFile.Service_TankMonitor;
                    Properties.Settings.Default.Service_SyncService = _settingFile.Service_SyncService;
                    Properties.Settings.Default.Service_BackupManager = _settingFile.Service_BackupManager;
                    Properties.Settings.Default.Service_Mobile = _settingFile.Service_Mobile;
                    Properties.Settings.Default.App_DigitalWallet = _settingFile.App_DigitalWallet;
                    Properties.Settings.Default.App_Etiquetas = _settingFile.App_Etiquetas;
                    Properties.Settings.Default.App_Delivery = _settingFile.App_Delivery;
                }
                // The Service_DFe selector writes the local DFe settings, the SAT settings and the
                // certificate-update values, and no other single selector touches them.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_DFe)
                {
                    // Configurações Local
                    Properties.Settings.Default.Config_Dfe_Ambiente = _settingFile.Config_Dfe_Ambiente;
                    Properties.Settings.Default.Config_Dfe_PaginaOrientacao = _settingFile.Config_Dfe_PaginaOrientacao;
                    Properties.Settings.Default.Config_Dfe_PastaXml = _settingFile.Config_Dfe_PastaXml;
                    Properties.Settings.Default.Config_Dfe_PinCertificadoA3 = GetCrypto(_settingFile.Config_Dfe_PinCertificadoA3, true);
                    Properties.Settings.Default.Config_Dfe_IsUseTimeSefaz = _settingFile.Config_Dfe_IsUseTimeSefaz;
                    Properties.Settings.Default.Config_Dfe_IsLocalSystemA3 = _settingFile.Config_Dfe_IsLocalSystemA3;

                    // SAT
                    Properties.Settings.Default.Config_Dfe_Sat_CodigoAtivacao = _settingFile.Config_Dfe_Sat_CodigoAtivacao;
                    Properties.Settings.Default.Config_Dfe_Sat_AssinaturaDeVinculo = _settingFile.Config_Dfe_Sat_AssinaturaDeVinculo;
                    Properties.Settings.Default.Config_Dfe_Sat_DllFile = _settingFile.Config_Dfe_Sat_DllFile;
                    Properties.Settings.Default.Config_Dfe_Sat_VersaoLayout = _settingFile.Config_Dfe_Sat_VersaoLayout;
                    Properties.Settings.Default.Config_Dfe_Sat_Fabricante = _settingFile.Config_Dfe_Sat_Fabricante;
                    // The PortaCom setting is filled from Config_Dfe_Sat_ComUsage, so both names
                    // have to be kept in step when either is renamed.
                    Properties.Settings.Default.Config_Dfe_Sat_PortaCom = _settingFile.Config_Dfe_Sat_ComUsage;

                    // Controle de Atualização do Certificado
                    Properties.Settings.Default.Config_Dfe_Certificate_IsUpdate = _settingFile.Config_Dfe_Ctrl_Certificate_IsUpdate;

                    // The update date is nullable on _settingFile, and a null leaves the stored
                    // date as it was. A null in memory therefore never clears the saved value. For
                    // example, a previously saved date with a null in-memory date is still the
                    // saved date after this call.
                    if (_settingFile.Config_Dfe_Ctrl_Certificate_dtUpdate.HasValue == true)
                        Properties.Settings.Default.Config_Dfe_Certificate_dtUpdate = _settingFile.Config_Dfe_Ctrl_Certificate_dtUpdate.Value;
                }
                // The SuperManager selector writes the SuperManager last-sync date.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_SuperManager)
                {
                    // Config SuperManager (Controle de Sincronização dos Dados com a Nuvem)
                    if (_settingFile.Config_SuperManager_Ctrl_DtUltSync.HasValue == true)
                        Properties.Settings.Default.Config_SuperManager_DtUltSync = _settingFile.Config_SuperManager_Ctrl_DtUltSync.Value;
                }
                // This block is chosen by App_DigitalWalletClient and holds the print options, the
                // IsHomologacao flag and the Tef_ values. All of these are plain copies with no
                // GetCrypto step.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.App_DigitalWalletClient)
                {
                    // Config DigitalWallet
                    Properties.Settings.Default.Config_DigitalWallet_IsPrintAwaysQrCode = _settingFile.Config_DigitalWallet_IsPrintAwaysQrCode;
                    Properties.Settings.Default.Config_DigitalWallet_IsPrintByTheClient = _settingFile.Config_DigitalWallet_IsPrintByTheClient;
                    Properties.Settings.Default.Config_DigitalWallet_IsPrintQuestionReceiptClient = _settingFile.Config_DigitalWallet_IsPrintQuestionReceiptClient;
                    Properties.Settings.Default.Config_DigitalWallet_ParametroDeImpressao = _settingFile.Config_DigitalWallet_ParametroDeImpressao;
                    Properties.Settings.Default.Config_DigitalWallet_TipoImpressao = _settingFile.Config_DigitalWallet_TipoImpressao;
                    Properties.Settings.Default.Config_DigitalWallet_IsHomologacao = _settingFile.Config_DigitalWallet_IsHomologacao;

                    // Config Tef - POSTO MATRIZ
                    Properties.Settings.Default.Config_DigitalWallet_Tef_Ip = _settingFile.Config_DigitalWallet_Tef_Ip;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_CodigoEmpresa = _settingFile.Config_DigitalWallet_Tef_CodigoEmpresa;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_Terminal = _settingFile.Config_DigitalWallet_Tef_Terminal;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_PinpadPorta = _settingFile.Config_DigitalWallet_Tef_PinpadPorta;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_Mensagem = _settingFile.Config_DigitalWallet_Tef_Mensagem;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsPinpadVerificar = _settingFile.Config_DigitalWallet_Tef_IsPinpadVerificar;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsPinpadQrCode = _settingFile.Config_DigitalWallet_Tef_IsPinpadQrCode;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_NomeVpnServico = _settingFile.Config_DigitalWallet_Tef_NomeVpnServico;
                    // The TLS registration token is copied as it is, unlike the values elsewhere
                    // in this method that go through GetCrypto.
                    Properties.Settings.Default.Config_DigitalWallet_Tef_TokenRegistroTLS = _settingFile.Config_DigitalWallet_Tef_TokenRegistroTLS;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsTLS = _settingFile.Config_DigitalWallet_Tef_IsTLS;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_ProxyTLS = _settingFile.Config_DigitalWallet_Tef_ProxyTLS;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsSaveLogCmd = _settingFile.Config_DigitalWallet_Tef_IsSaveLogCmd;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsCapturarCPF = _settingFile.Config_DigitalWallet_Tef_IsCapturarCPF;
                    Properties.Settings.Default.Config_DigitalWallet_Tef_IsPermitirDigitarCartao = _settingFile.Config_DigitalWallet_Tef_IsPermitirDigitarCartao;
                }
                // The Service_Sync selector writes the sync settings, and Config_Sync_WsPassword
                // is the only value in this block passed through GetCrypto.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Sync)
                {
                    // Config Sync
                    Properties.Settings.Default.Config_Sync_Companie = _settingFile.Config_Sync_Companie;
                    Properties.Settings.Default.Config_Sync_Service = _settingFile.Config_Sync_Service;
                    Properties.Settings.Default.Config_Sync_Interval = _settingFile.Config_Sync_Interval;
                    Properties.Settings.Default.Config_Sync_FilesExport = _settingFile.Config_Sync_FilesExport;
                    Properties.Settings.Default.Config_Sync_FilesImport = _settingFile.Config_Sync_FilesImport;
                    Properties.Settings.Default.Config_Sync_WsExport = _settingFile.Config_Sync_WsExport;
                    Properties.Settings.Default.Config_Sync_WsImport = _settingFile.Config_Sync_WsImport;
                    Properties.Settings.Default.Config_Sync_WsUser = _settingFile.Config_Sync_WsUser;
                    Properties.Settings.Default.Config_Sync_WsPassword = GetCrypto(_settingFile.Config_Sync_WsPassword, true);
                    Properties.Settings.Default.Config_Sync_WsDateInitialUpload = _settingFile.Config_Sync_WsDateInitialUpload;
                }
                // This is the largest block. It mixes user options (paths, e-mail addresses,
                // proxy, schedule type) with run-state values such as next and last schedule
                // times, the sizes of the last backups and step timings. A save with
                // Service_Backup or All therefore also writes back whatever run state _settingFile
                // currently holds.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Backup)
                {
                    // Config Backup
                    Properties.Settings.Default.Config_Bkp_FileDatabase = _settingFile.Config_Bkp_FileDatabase;
                    Properties.Settings.Default.Config_Bkp_CompanyName = _settingFile.Config_Bkp_CompanyName;
                    Properties.Settings.Default.Config_Bkp_CompanyCnpj = _settingFile.Config_Bkp_CompanyCnpj;
                    Properties.Settings.Default.Config_Bkp_PathBackup = _settingFile.Config_Bkp_PathBackup;
                    Properties.Settings.Default.Config_Bkp_FileBackup = _settingFile.Config_Bkp_FileBackup;
                    Properties.Settings.Default.Config_Bkp_QuantityBackup = _settingFile.Config_Bkp_QuantityBackup;
                    Properties.Settings.Default.Config_Bkp_DifferentialBackup = _settingFile.Config_Bkp_DifferentialBackup;
                    Properties.Settings.Default.Config_Bkp_MadeMasterBackup = _settingFile.Config_Bkp_MadeMasterBackup;
                    Properties.Settings.Default.Config_Bkp_MasterBackupEveryDay = _settingFile.Config_Bkp_MasterBackupEveryDay;
                    Properties.Settings.Default.Config_Bkp_MaxServerMemory = _settingFile.Config_Bkp_MaxServerMemory;
                    Properties.Settings.Default.Config_Bkp_MadeDailyBackup = _settingFile.Config_Bkp_MadeDailyBackup;
                    Properties.Settings.Default.Config_Bkp_SenderEmail = _settingFile.Config_Bkp_SenderEmail;
                    Properties.Settings.Default.Config_Bkp_DateEmailBackup = _settingFile.Config_Bkp_DateEmailBackup;
                    Properties.Settings.Default.Config_Bkp_Email1 = _settingFile.Config_Bkp_Email1;
                    Properties.Settings.Default.Config_Bkp_Email2 = _settingFile.Config_Bkp_Email2;
                    Properties.Settings.Default.Config_Bkp_Email3 = _settingFile.Config_Bkp_Email3;
                    Properties.Settings.Default.Config_Bkp_BackupCompletedMessage = _settingFile.Config_Bkp_BackupCompletedMessage;
                    Properties.Settings.Default.Config_Bkp_SentEmailMessage = _settingFile.Config_Bkp_SentEmailMessage;
                    Properties.Settings.Default.Config_Bkp_DatabaseCheckMessage = _settingFile.Config_Bkp_DatabaseCheckMessage;
                    Properties.Settings.Default.Config_Bkp_Proxy = _settingFile.Config_Bkp_Proxy;
                    Properties.Settings.Default.Config_Bkp_ProxyPort = _settingFile.Config_Bkp_ProxyPort;
                    Properties.Settings.Default.Config_Bkp_ProxyUser = _settingFile.Config_Bkp_ProxyUser;
                    // The proxy password and, further down, Config_Bkp_PasswordNetwork go through
                    // GetCrypto, while the proxy user and the network user are copied as they are.
                    Properties.Settings.Default.Config_Bkp_ProxyPass = GetCrypto(_settingFile.Config_Bkp_ProxyPass, true);
                    Properties.Settings.Default.Config_Bkp_TypeSchedule = _settingFile.Config_Bkp_TypeSchedule;
                    Properties.Settings.Default.Config_Bkp_HourFixSchedule = _settingFile.Config_Bkp_HourFixSchedule;
                    Properties.Settings.Default.Config_Bkp_IntervalSchedule = _settingFile.Config_Bkp_IntervalSchedule;
                    // The schedule values are copied straight across, and nothing here ties
                    // NextBackupSchedule to LastBackupSchedule or to the schedule type.
                    Properties.Settings.Default.Config_Bkp_NextBackupSchedule = _settingFile.Config_Bkp_NextBackupSchedule;
                    Properties.Settings.Default.Config_Bkp_LastBackupSchedule = _settingFile.Config_Bkp_LastBackupSchedule;
                    Properties.Settings.Default.Config_Bkp_BackupStartDateTime = _settingFile.Config_Bkp_BackupStartDateTime;
                    Properties.Settings.Default.Config_Bkp_LastBackupMaster = _settingFile.Config_Bkp_LastBackupMaster;
                    Properties.Settings.Default.Config_Bkp_TypeZip = _settingFile.Config_Bkp_TypeZip;
                    Properties.Settings.Default.Config_Bkp_PartitionZip = _settingFile.Config_Bkp_PartitionZip;
                    Properties.Settings.Default.Config_Bkp_SizeZipPartition = _settingFile.Config_Bkp_SizeZipPartition;
                    Properties.Settings.Default.Config_Bkp_StartingZipPartition = _settingFile.Config_Bkp_StartingZipPartition;
                    Properties.Settings.Default.Config_Bkp_BeltaDex = _settingFile.Config_Bkp_BeltaDex;
                    Properties.Settings.Default.Config_Bkp_Initialized = _settingFile.Config_Bkp_Initialized;
                    Properties.Settings.Default.Config_Bkp_ShutdownPc = _settingFile.Config_Bkp_ShutdownPc;
                    Properties.Settings.Default.Config_Bkp_TimeShutdownPc = _settingFile.Config_Bkp_TimeShutdownPc;
                    Properties.Settings.Default.Config_Bkp_ConfiguredSystem = _settingFile.Config_Bkp_ConfiguredSystem;
                    Properties.Settings.Default.Config_Bkp_WServiceTsbm = _settingFile.Config_Bkp_WServiceTsbm;
                    Properties.Settings.Default.Config_Bkp_WServiceUpdate = _settingFile.Config_Bkp_WServiceUpdate;
                    Properties.Settings.Default.Config_Bkp_BackupAttemptError = _settingFile.Config_Bkp_BackupAttemptError;
                    Properties.Settings.Default.Config_Bkp_WsEmail = _settingFile.Config_Bkp_WsEmail;
                    Properties.Settings.Default.Config_Bkp_ErrorEmail = _settingFile.Config_Bkp_ErrorEmail;
                    Properties.Settings.Default.Config_Bkp_LetterUnit = _settingFile.Config_Bkp_LetterUnit;
                    Properties.Settings.Default.Config_Bkp_DoRearrangingIndex = _settingFile.Config_Bkp_DoRearrangingIndex;
                    Properties.Settings.Default.Config_Bkp_LastRearrangingIndex = _settingFile.Config_Bkp_LastRearrangingIndex;
                    Properties.Settings.Default.Config_Bkp_NextRearrangingIndex = _settingFile.Config_Bkp_NextRearrangingIndex;
                    Properties.Settings.Default.Config_Bkp_HourIndex = _settingFile.Config_Bkp_HourIndex;
                    Properties.Settings.Default.Config_Bkp_ActiveCloud = _settingFile.Config_Bkp_ActiveCloud;
                    Properties.Settings.Default.Config_Bkp_OnlyBeltaDex = _settingFile.Config_Bkp_OnlyBeltaDex;
                    Properties.Settings.Default.Config_Bkp_SizeFileCloud = _settingFile.Config_Bkp_SizeFileCloud;
                    Properties.Settings.Default.Config_Bkp_ServerWsCloud = _settingFile.Config_Bkp_ServerWsCloud;
                    Properties.Settings.Default.Config_Bkp_FileSent = _settingFile.Config_Bkp_FileSent;
                    Properties.Settings.Default.Config_Bkp_TransferFiles = _settingFile.Config_Bkp_TransferFiles;
                    Properties.Settings.Default.Config_Bkp_TimeBackup = _settingFile.Config_Bkp_TimeBackup;
                    Properties.Settings.Default.Config_Bkp_TimeCompaction = _settingFile.Config_Bkp_TimeCompaction;
                    Properties.Settings.Default.Config_Bkp_TimeUpload = _settingFile.Config_Bkp_TimeUpload;
                    Properties.Settings.Default.Config_Bkp_NextDiskVerify = _settingFile.Config_Bkp_NextDiskVerify;
                    Properties.Settings.Default.Config_Bkp_TimeTotal = _settingFile.Config_Bkp_TimeTotal;
                    Properties.Settings.Default.Config_Bkp_UseProxy = _settingFile.Config_Bkp_UseProxy;
                    Properties.Settings.Default.Config_Bkp_ActiveShrink = _settingFile.Config_Bkp_ActiveShrink;
                    Properties.Settings.Default.Config_Bkp_ForceProgramClosure = _settingFile.Config_Bkp_ForceProgramClosure;
                    Properties.Settings.Default.Config_Bkp_SizeLastMaster = _settingFile.Config_Bkp_SizeLastMaster;
                    Properties.Settings.Default.Config_Bkp_SizeLastDiff = _settingFile.Config_Bkp_SizeLastDiff;
                    Properties.Settings.Default.Config_Bkp_PercentageMadeMasterBackup = _settingFile.Config_Bkp_PercentageMadeMasterBackup;
                    Properties.Settings.Default.Config_Bkp_TypeGenerateMadeMasterBackup = _settingFile.Config_Bkp_TypeGenerateMadeMasterBackup;
                    Properties.Settings.Default.Config_Bkp_DateLastUpload = _settingFile.Config_Bkp_DateLastUpload;
                    Properties.Settings.Default.Config_Bkp_UserNetwork = _settingFile.Config_Bkp_UserNetwork;
                    Properties.Settings.Default.Config_Bkp_PasswordNetwork = GetCrypto(_settingFile.Config_Bkp_PasswordNetwork, true);
                    Properties.Settings.Default.Config_Bkp_CompressNtfs = _settingFile.Config_Bkp_CompressNtfs;
                    Properties.Settings.Default.Config_Bkp_SendInformationTS = _settingFile.Config_Bkp_SendInformationTS;
                    Properties.Settings.Default.Config_Bkp_LifeTimeUpload = _settingFile.Config_Bkp_LifeTimeUpload;
                    Properties.Settings.Default.Config_Bkp_MessageCustomerAuth = _settingFile.Config_Bkp_MessageCustomerAuth;
                    Properties.Settings.Default.Config_Bkp_MessageCustomerAuthDate = _settingFile.Config_Bkp_MessageCustomerAuthDate;
                    Properties.Settings.Default.Config_Bkp_MessageNextBackup = _settingFile.Config_Bkp_MessageNextBackup;
                    Properties.Settings.Default.Config_Bkp_IsPathArqMortoCfg = _settingFile.Config_Bkp_IsPathArqMortoCfg;
                    Properties.Settings.Default.Config_Bkp_IsPathBackupCfg = _settingFile.Config_Bkp_IsPathBackupCfg;
                    Properties.Settings.Default.Config_Bkp_IsPathChuncksCfg = _settingFile.Config_Bkp_IsPathChuncksCfg;
                    Properties.Settings.Default.Config_Bkp_IsPathTmpCfg = _settingFile.Config_Bkp_IsPathTmpCfg;
                    Properties.Settings.Default.Config_Bkp_FreeMemory = _settingFile.Config_Bkp_FreeMemory;
                }
                // The Service_Mobile selector writes only these two mobile keys.
                if (eServiceOrApp == Enumerators.enum_ServiceOrApp.All || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Mobile)
                {
                    // Config Mobile
                    Properties.Settings.Default.Config_Mobile_WServiceTsm = _settingFile.Config_Mobile_WServiceTsm;
                    Properties.Settings.Default.Config_Mobile_PortaWs = _settingFile.Config_Mobile_PortaWs;
                }
                // Save persists every key assigned above, and keys not assigned in this call keep
                // whatever value Settings.Default already held. If an assignment above throws,
                // control jumps to the catch before this line. The partly updated values then
                // exist only in memory until a later Save.
                Properties.Settings.Default.Save();

                // ReloadSetting runs after Save and gets the same selector, so the reload can be
                // limited to the group just written. If it throws, the method returns false even
                // though the save has already happened.
                ReloadSetting(eServiceOrApp);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Looks up the service named nameCtrl on the local machine and applies Operation to it;
        /// idServico is only passed on, as a string, to Service_Stop and Service_Start. Every
        /// failure is swallowed, including a name with no installed service, where reading Status
        /// throws InvalidOperationException. The call always ends with a one-second pause.
        /// </summary>
        public void Service_SetCommand(string nameCtrl, enum_StatesSvc Operation, int idServico)
        {
            try
            {
                ServiceController serviceController = new ServiceController
                {
                    MachineName = Environment.MachineName,
                    ServiceName = nameCtrl
                };

                // There is no default branch, so an Operation outside these three does nothing but
                // still waits in the finally block.
                switch (Operation)
                {
                    // Stop acts only when the service is Running; a service in any other state,
                    // such as Paused or StartPending, is left alone.
                    case enum_StatesSvc.Parar:
                       if (serviceController.Status == ServiceControllerStatus.Running)
                            Console.Write(Service_Stop(serviceController, idServico.ToString()));
                        break;
                    // Start first stops a running service and waits on .Result, so the stop task
                    // finishes before Service_Start is called. A service that is not Running goes
                    // straight to Service_Start.
                    case enum_StatesSvc.Iniciar:
                        if (serviceController.Status == ServiceControllerStatus.Running)
                            Console.Write(Service_Stop(serviceController, idServico.ToString()).Result);
                        Console.Write(Service_Start(serviceController, idServico.ToString()));
                        break;
                    // Restart differs from Start in that it calls Service_Start only when the
                    // refreshed status is Stopped. A service still in StopPending after the stop,
                    // or in any other state, is not started.
                    case enum_StatesSvc.Reiniciar:
                        if (serviceController.Status == ServiceControllerStatus.Running)
                            Console.Write(Service_Stop(serviceController, idServico.ToString()).Result);
                        // ServiceController caches Status after the first read. Without Refresh,
                        // the check below would still see the Running value read above, and the
                        // start would be skipped.
                        serviceController.Refresh();
                        if (serviceController.Status == ServiceControllerStatus.Stopped)
                            Console.Write(Service_Start(serviceController, idServico.ToString()));
                        break;
                }
            }
            catch
            {
                // non operation
            }
            finally
            {
                // Runs after every path, including a swallowed exception, so each call takes at
                // least one second, and a caller looping over several services pays this once per
                // service.
                Thread.Sleep(TimeSpan.FromSeconds(1));
            }
        }
        /// <summary>
        /// Enumerates every service on this machine and compares ServiceName with ==, which is an
        /// exact, case-sensitive match. A display name, or a name that differs only in letter case,
        /// returns false.
        /// </summary>
        public bool Service_DoesExist(string serviceName) => ServiceController.GetServices(Environment.MachineName).FirstOrDefault(s => s.ServiceName == serviceName) != null; 
    }
}
