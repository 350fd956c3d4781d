/*
 * Copies configuration values from Settings.Default into the shared static _settingFile object,
 * either all of them or only one service's or app's group. The file also has a helper that stores
 * and reads a service version string in the Windows registry. ReloadSetting first calls
 * FileSettingOpen, then uses its enum argument to choose which groups to copy: common credentials
 * and service flags, DFe, supervisor sync date, wallet, sync, backup and mobile. Each group is a
 * separate block behind its own condition, so a targeted reload touches only one group.
 * Cred_IsConfig is then recomputed from the object's IsValid, and any exception is written to the
 * console and swallowed.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.CommonsBase.Properties;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseController : VmBase
    {
        #region Métodos Privados

        /// <summary>
        /// Rebuilds the cached settings object from Settings.Default. Passing nenhum, the default,
        /// requests a full copy; passing a specific service or app copies only that group. For
        /// example, ReloadSetting(Service_Backup) on an existing object runs just the backup block
        /// and then refreshes Cred_IsConfig. Nothing is returned, and a failure is never reported
        /// to the caller.
        /// </summary>
        static private void ReloadSetting(FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp eServiceOrApp = Enumerators.enum_ServiceOrApp.nenhum)
        {
            // FileSettingOpen, the object creation and every copy all sit inside this try. An
            // exception at any step stops the copy where it happened; fields assigned before that
            // point keep their new values and the rest keep their old ones.
            try
            {
                // Runs on every reload, targeted or full, before the cached object is checked or
                // created.
                FileSettingOpen();

                // Only nenhum chooses a full reload. On an existing object, any other value
                // narrows the copy to the block whose condition names it. A value that no block
                // names copies no group and only reaches the Cred_IsConfig refresh at the end.
                bool bUpdateAll = eServiceOrApp == FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp.nenhum;

                // A missing object forces a full reload even for a targeted call. Otherwise a new
                // FileSettings would hold only the requested group, with every other group left as
                // the constructor set it. For example, a first call to ReloadSetting(Service_DFe)
                // still fills every group.
                if (_settingFile == null)
                {
                    _settingFile = new FileSettings();
                    bUpdateAll = true;
                }

                // Atualiza propriedades comuns
                if (bUpdateAll)
                {
                    // Any occurrence of tsusrest5 in the web service URL is rewritten to tsusrest
                    // before the copy, so a URL ending in /tsusrest5/api ends in /tsusrest/api.
                    // Replace changes every occurrence, not only the first. The rewrite is made on
                    // Settings.Default itself, so later reads of that setting also see the new
                    // form. If the URL is null, Contains throws and the catch ends the reload
                    // before any field is copied.
                    if (Settings.Default.Cred_UrlWs.Contains("tsusrest5"))
                    {
                        Settings.Default.Cred_UrlWs = Settings.Default.Cred_UrlWs.Replace("tsusrest5", "tsusrest");
                    }

                    // Source and target names differ here: Cred_DatabaseName feeds Cred_Database
                    // and Cred_UserId feeds Cred_User, so searching for one name will not find the
                    // other.
                    _settingFile.Cred_Database = Settings.Default.Cred_DatabaseName;
                    _settingFile.Cred_ServerName = Settings.Default.Cred_ServerName;
                    _settingFile.Cred_User = Settings.Default.Cred_UserId;
                    // The password goes through GetCrypto with false before it is stored. The same
                    // call is applied to the DFe A3 PIN, the sync web service password, the backup
                    // proxy password and the backup network password; every other value is copied
                    // unchanged.
                    _settingFile.Cred_Password = GetCrypto(Settings.Default.Cred_Pwd, false);
                    _settingFile.Cred_UrlWs = Settings.Default.Cred_UrlWs;

                    // Service and app flags are copied only on a full reload, so a targeted call
                    // never changes them.
                    _settingFile.Service_Boleto = Settings.Default.Service_Boleto;
                    _settingFile.Service_DFe = Settings.Default.Service_DFe;
                    _settingFile.Service_SuperManager = Settings.Default.Service_SuperManager;
                    _settingFile.Service_UpdateService = Settings.Default.Service_UpdateService;
                    _settingFile.Service_TankMonitor = Settings.Default.Service_TankMonitor;
                    _settingFile.Service_SyncService = Settings.Default.Service_SyncService;
                    _settingFile.Service_BackupManager = Settings.Default.Service_BackupManager;
                    _settingFile.Service_Mobile = Settings.Default.Service_Mobile;

                    _settingFile.App_DigitalWallet = Settings.Default.App_DigitalWallet;
                    _settingFile.App_Etiquetas = Settings.Default.App_Etiquetas;
                    _settingFile.App_Delivery = Settings.Default.App_Delivery;
                }

                // Atualiza propriedades de DFe
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_DFe)
                {                   
                    // The DFe group runs on a full reload or when Service_DFe is passed.
                    _settingFile.Config_Dfe_Ambiente = Settings.Default.Config_Dfe_Ambiente;

                    _settingFile.Config_Dfe_PaginaOrientacao = Settings.Default.Config_Dfe_PaginaOrientacao;
                    _settingFile.Config_Dfe_PastaXml = Settings.Default.Config_Dfe_PastaXml;

                    // The A3 PIN goes through GetCrypto with false, like the other secret values.
                    _settingFile.Config_Dfe_PinCertificadoA3 = GetCrypto(Settings.Default.Config_Dfe_PinCertificadoA3, false);
                    _settingFile.Config_Dfe_IsUseTimeSefaz = Settings.Default.Config_Dfe_IsUseTimeSefaz;
                    _settingFile.Config_Dfe_IsLocalSystemA3 = Settings.Default.Config_Dfe_IsLocalSystemA3;

                    _settingFile.Config_Dfe_Sat_CodigoAtivacao = Settings.Default.Config_Dfe_Sat_CodigoAtivacao;
                    _settingFile.Config_Dfe_Sat_AssinaturaDeVinculo = Settings.Default.Config_Dfe_Sat_AssinaturaDeVinculo;
                    _settingFile.Config_Dfe_Sat_DllFile = Settings.Default.Config_Dfe_Sat_DllFile;
                    _settingFile.Config_Dfe_Sat_VersaoLayout = Settings.Default.Config_Dfe_Sat_VersaoLayout;

                    // These three settings land in fields named differently from their source:
                    // Config_Dfe_Certificate_dtUpdate goes to
                    // Config_Dfe_Ctrl_Certificate_dtUpdate, Config_Dfe_Certificate_IsUpdate to
                    // Config_Dfe_Ctrl_Certificate_IsUpdate, and Config_Dfe_Sat_PortaCom to
                    // Config_Dfe_Sat_ComUsage.
                    _settingFile.Config_Dfe_Ctrl_Certificate_dtUpdate = Settings.Default.Config_Dfe_Certificate_dtUpdate;
                    _settingFile.Config_Dfe_Ctrl_Certificate_IsUpdate = Settings.Default.Config_Dfe_Certificate_IsUpdate;
                    _settingFile.Config_Dfe_Sat_ComUsage = Settings.Default.Config_Dfe_Sat_PortaCom;

                    _settingFile.Config_Dfe_Sat_Fabricante = Settings.Default.Config_Dfe_Sat_Fabricante;
                }

                // Atualiza propriedades do Max Supervisor
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_SuperManager)
                {
                    // Service_SuperManager copies only the last sync date, into a field whose name
                    // has a Ctrl part that its source name lacks.
                    _settingFile.Config_SuperManager_Ctrl_DtUltSync = Settings.Default.Config_SuperManager_DtUltSync;
                }

                // Atualiza propriedades de Wallet
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.App_DigitalWalletClient)
                {
                    // The enum value App_DigitalWalletClient selects this group. The
                    // App_DigitalWallet setting copied in the common block is a separate value and
                    // plays no part in the choice, so a targeted call must pass the client value
                    // to refresh these fields.
                    _settingFile.Config_DigitalWallet_IsPrintAwaysQrCode = Settings.Default.Config_DigitalWallet_IsPrintAwaysQrCode;
                    _settingFile.Config_DigitalWallet_IsPrintQuestionReceiptClient = Settings.Default.Config_DigitalWallet_IsPrintQuestionReceiptClient;
                    _settingFile.Config_DigitalWallet_IsPrintByTheClient = Settings.Default.Config_DigitalWallet_IsPrintByTheClient;

                    _settingFile.Config_DigitalWallet_ParametroDeImpressao = Settings.Default.Config_DigitalWallet_ParametroDeImpressao;
                    _settingFile.Config_DigitalWallet_TipoImpressao = Settings.Default.Config_DigitalWallet_TipoImpressao;
                    _settingFile.Config_DigitalWallet_IsHomologacao = Settings.Default.Config_DigitalWallet_IsHomologacao;

                    _settingFile.Config_DigitalWallet_Tef_Ip = Settings.Default.Config_DigitalWallet_Tef_Ip;
                    _settingFile.Config_DigitalWallet_Tef_CodigoEmpresa = Settings.Default.Config_DigitalWallet_Tef_CodigoEmpresa;
                    _settingFile.Config_DigitalWallet_Tef_Terminal = Settings.Default.Config_DigitalWallet_Tef_Terminal;
                    _settingFile.Config_DigitalWallet_Tef_PinpadPorta = Settings.Default.Config_DigitalWallet_Tef_PinpadPorta;
                    _settingFile.Config_DigitalWallet_Tef_Mensagem = Settings.Default.Config_DigitalWallet_Tef_Mensagem;
                    _settingFile.Config_DigitalWallet_Tef_IsPinpadVerificar = Settings.Default.Config_DigitalWallet_Tef_IsPinpadVerificar;
                    _settingFile.Config_DigitalWallet_Tef_IsPinpadQrCode = Settings.Default.Config_DigitalWallet_Tef_IsPinpadQrCode;
                    _settingFile.Config_DigitalWallet_Tef_NomeVpnServico = Settings.Default.Config_DigitalWallet_Tef_NomeVpnServico;
                    _settingFile.Config_DigitalWallet_Tef_TokenRegistroTLS = Settings.Default.Config_DigitalWallet_Tef_TokenRegistroTLS;
                    _settingFile.Config_DigitalWallet_Tef_IsTLS = Settings.Default.Config_DigitalWallet_Tef_IsTLS;
                    _settingFile.Config_DigitalWallet_Tef_ProxyTLS = Settings.Default.Config_DigitalWallet_Tef_ProxyTLS;
                    _settingFile.Config_DigitalWallet_Tef_IsSaveLogCmd = Settings.Default.Config_DigitalWallet_Tef_IsSaveLogCmd;

                    _settingFile.Config_DigitalWallet_Tef_IsCapturarCPF = Settings.Default.Config_DigitalWallet_Tef_IsCapturarCPF;
                    _settingFile.Config_DigitalWallet_Tef_IsPermitirDigitarCartao = Settings.Default.Config_DigitalWallet_Tef_IsPermitirDigitarCartao;
                }

                // Atualiza propriedades de Sync
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Sync)
                {
                    // Service_Sync selects this group, while the matching flag in the common block
                    // is named Service_SyncService.
                    _settingFile.Config_Sync_Companie = Settings.Default.Config_Sync_Companie;
                    _settingFile.Config_Sync_Service = Settings.Default.Config_Sync_Service;

                    _settingFile.Config_Sync_Interval = Settings.Default.Config_Sync_Interval;
                    _settingFile.Config_Sync_FilesExport = Settings.Default.Config_Sync_FilesExport;
                    _settingFile.Config_Sync_FilesImport = Settings.Default.Config_Sync_FilesImport;

                    _settingFile.Config_Sync_WsExport = Settings.Default.Config_Sync_WsExport;
                    _settingFile.Config_Sync_WsImport = Settings.Default.Config_Sync_WsImport;

                    _settingFile.Config_Sync_WsUser = Settings.Default.Config_Sync_WsUser;
                    // The sync web service password goes through GetCrypto with false; the user
                    // name beside it is copied as is.
                    _settingFile.Config_Sync_WsPassword = GetCrypto(Settings.Default.Config_Sync_WsPassword, false);
                    _settingFile.Config_Sync_WsDateInitialUpload = Settings.Default.Config_Sync_WsDateInitialUpload;
                }

                // Atualiza propriedades de Backup
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Backup)
                {
                    // The backup group runs for Service_Backup or on a full reload. Besides paths,
                    // proxy and schedule options, it copies schedule timestamps such as
                    // Config_Bkp_NextBackupSchedule and Config_Bkp_LastBackupSchedule. A backup
                    // reload therefore replaces those with whatever Settings.Default holds at the
                    // time of the call.
                    _settingFile.Config_Bkp_FileDatabase = Settings.Default.Config_Bkp_FileDatabase;

                    _settingFile.Config_Bkp_CompanyName = Settings.Default.Config_Bkp_CompanyName;
                    _settingFile.Config_Bkp_CompanyCnpj = Settings.Default.Config_Bkp_CompanyCnpj;
                    _settingFile.Config_Bkp_PathBackup = Settings.Default.Config_Bkp_PathBackup;
                    _settingFile.Config_Bkp_FileBackup = Settings.Default.Config_Bkp_FileBackup;
                    _settingFile.Config_Bkp_QuantityBackup = Settings.Default.Config_Bkp_QuantityBackup;

                    _settingFile.Config_Bkp_DifferentialBackup = Settings.Default.Config_Bkp_DifferentialBackup;
                    _settingFile.Config_Bkp_MadeMasterBackup = Settings.Default.Config_Bkp_MadeMasterBackup;
                    _settingFile.Config_Bkp_MasterBackupEveryDay = Settings.Default.Config_Bkp_MasterBackupEveryDay;
                    _settingFile.Config_Bkp_MaxServerMemory = Settings.Default.Config_Bkp_MaxServerMemory;
                    _settingFile.Config_Bkp_MadeDailyBackup = Settings.Default.Config_Bkp_MadeDailyBackup;
                    _settingFile.Config_Bkp_SenderEmail = Settings.Default.Config_Bkp_SenderEmail;
                    _settingFile.Config_Bkp_DateEmailBackup = Settings.Default.Config_Bkp_DateEmailBackup;
                    _settingFile.Config_Bkp_Email1 = Settings.Default.Config_Bkp_Email1;
                    _settingFile.Config_Bkp_Email2 = Settings.Default.Config_Bkp_Email2;
                    _settingFile.Config_Bkp_Email3 = Settings.Default.Config_Bkp_Email3;
                    _settingFile.Config_Bkp_BackupCompletedMessage = Settings.Default.Config_Bkp_BackupCompletedMessage;
                    _settingFile.Config_Bkp_SentEmailMessage = Settings.Default.Config_Bkp_SentEmailMessage;
                    _settingFile.Config_Bkp_DatabaseCheckMessage = Settings.Default.Config_Bkp_DatabaseCheckMessage;
                    _settingFile.Config_Bkp_Proxy = Settings.Default.Config_Bkp_Proxy;
                    _settingFile.Config_Bkp_ProxyPort = Settings.Default.Config_Bkp_ProxyPort;
                    _settingFile.Config_Bkp_ProxyUser = Settings.Default.Config_Bkp_ProxyUser;
                    // The proxy password goes through GetCrypto with false, while the proxy host,
                    // port and user are copied unchanged.
                    _settingFile.Config_Bkp_ProxyPass = GetCrypto(Settings.Default.Config_Bkp_ProxyPass, false);
                    _settingFile.Config_Bkp_TypeSchedule = Settings.Default.Config_Bkp_TypeSchedule;
                    _settingFile.Config_Bkp_HourFixSchedule = Settings.Default.Config_Bkp_HourFixSchedule;
                    _settingFile.Config_Bkp_IntervalSchedule = Settings.Default.Config_Bkp_IntervalSchedule;

                    _settingFile.Config_Bkp_NextBackupSchedule = Settings.Default.Config_Bkp_NextBackupSchedule;
                    _settingFile.Config_Bkp_LastBackupSchedule = Settings.Default.Config_Bkp_LastBackupSchedule;
                    _settingFile.Config_Bkp_BackupStartDateTime = Settings.Default.Config_Bkp_BackupStartDateTime;
                    _settingFile.Config_Bkp_LastBackupMaster = Settings.Default.Config_Bkp_LastBackupMaster;

                    _settingFile.Config_Bkp_TypeZip = Settings.Default.Config_Bkp_TypeZip;
                    _settingFile.Config_Bkp_PartitionZip = Settings.Default.Config_Bkp_PartitionZip;
                    _settingFile.Config_Bkp_SizeZipPartition = Settings.Default.Config_Bkp_SizeZipPartition;
                    _settingFile.Config_Bkp_StartingZipPartition = Settings.Default.Config_Bkp_StartingZipPartition;
                    _settingFile.Config_Bkp_BeltaDex = Settings.Default.Config_Bkp_BeltaDex;
                    _settingFile.Config_Bkp_Initialized = Settings.Default.Config_Bkp_Initialized;
                    _settingFile.Config_Bkp_ShutdownPc = Settings.Default.Config_Bkp_ShutdownPc;
                    _settingFile.Config_Bkp_TimeShutdownPc = Settings.Default.Config_Bkp_TimeShutdownPc;
                    _settingFile.Config_Bkp_ConfiguredSystem = Settings.Default.Config_Bkp_ConfiguredSystem;
                    _settingFile.Config_Bkp_WServiceTsbm = Settings.Default.Config_Bkp_WServiceTsbm;
                    _settingFile.Config_Bkp_WServiceUpdate = Settings.Default.Config_Bkp_WServiceUpdate;
                    _settingFile.Config_Bkp_BackupAttemptError = Settings.Default.Config_Bkp_BackupAttemptError;
                    _settingFile.Config_Bkp_WsEmail = Settings.Default.Config_Bkp_WsEmail;
                    _settingFile.Config_Bkp_ErrorEmail = Settings.Default.Config_Bkp_ErrorEmail;
                    _settingFile.Config_Bkp_LetterUnit = Settings.Default.Config_Bkp_LetterUnit;
                    _settingFile.Config_Bkp_DoRearrangingIndex = Settings.Default.Config_Bkp_DoRearrangingIndex;
                    _settingFile.Config_Bkp_LastRearrangingIndex = Settings.Default.Config_Bkp_LastRearrangingIndex;
                    _settingFile.Config_Bkp_NextRearrangingIndex = Settings.Default.Config_Bkp_NextRearrangingIndex;
                    _settingFile.Config_Bkp_HourIndex = Settings.Default.Config_Bkp_HourIndex;
                    _settingFile.Config_Bkp_ActiveCloud = Settings.Default.Config_Bkp_ActiveCloud;
                    _settingFile.Config_Bkp_OnlyBeltaDex = Settings.Default.Config_Bkp_OnlyBeltaDex;
                    _settingFile.Config_Bkp_SizeFileCloud = Settings.Default.Config_Bkp_SizeFileCloud;
                    _settingFile.Config_Bkp_ServerWsCloud = Settings.Default.Config_Bkp_ServerWsCloud;

                    _settingFile.Config_Bkp_FileSent = Settings.Default.Config_Bkp_FileSent;

                    _settingFile.Config_Bkp_TransferFiles = Settings.Default.Config_Bkp_TransferFiles;

                    _settingFile.Config_Bkp_TimeBackup = Settings.Default.Config_Bkp_TimeBackup;
                    _settingFile.Config_Bkp_TimeCompaction = Settings.Default.Config_Bkp_TimeCompaction;
                    _settingFile.Config_Bkp_TimeUpload = Settings.Default.Config_Bkp_TimeUpload;

                    _settingFile.Config_Bkp_NextDiskVerify = Settings.Default.Config_Bkp_NextDiskVerify;

                    _settingFile.Config_Bkp_TimeTotal = Settings.Default.Config_Bkp_TimeTotal;
                    _settingFile.Config_Bkp_UseProxy = Settings.Default.Config_Bkp_UseProxy;
                    _settingFile.Config_Bkp_ActiveShrink = Settings.Default.Config_Bkp_ActiveShrink;
                    _settingFile.Config_Bkp_ForceProgramClosure = Settings.Default.Config_Bkp_ForceProgramClosure;
                    _settingFile.Config_Bkp_SizeLastMaster = Settings.Default.Config_Bkp_SizeLastMaster;
                    _settingFile.Config_Bkp_SizeLastDiff = Settings.Default.Config_Bkp_SizeLastDiff;

                    _settingFile.Config_Bkp_PercentageMadeMasterBackup = Settings.Default.Config_Bkp_PercentageMadeMasterBackup;
                    _settingFile.Config_Bkp_TypeGenerateMadeMasterBackup = Settings.Default.Config_Bkp_TypeGenerateMadeMasterBackup;
                    _settingFile.Config_Bkp_DateLastUpload = Settings.Default.Config_Bkp_DateLastUpload;

                    _settingFile.Config_Bkp_UserNetwork = Settings.Default.Config_Bkp_UserNetwork;
                    // The network password goes through GetCrypto with false, like every other
                    // password field in this method.
                    _settingFile.Config_Bkp_PasswordNetwork = GetCrypto(Settings.Default.Config_Bkp_PasswordNetwork, false);

                    _settingFile.Config_Bkp_CompressNtfs = Settings.Default.Config_Bkp_CompressNtfs;
                    _settingFile.Config_Bkp_SendInformationTS = Settings.Default.Config_Bkp_SendInformationTS;

                    _settingFile.Config_Bkp_LifeTimeUpload = Settings.Default.Config_Bkp_LifeTimeUpload;

                    _settingFile.Config_Bkp_MessageCustomerAuth = Settings.Default.Config_Bkp_MessageCustomerAuth;
                    _settingFile.Config_Bkp_MessageCustomerAuthDate = Settings.Default.Config_Bkp_MessageCustomerAuthDate;
                    _settingFile.Config_Bkp_MessageNextBackup = Settings.Default.Config_Bkp_MessageNextBackup;

                    _settingFile.Config_Bkp_IsPathArqMortoCfg = Settings.Default.Config_Bkp_IsPathArqMortoCfg;
                    _settingFile.Config_Bkp_IsPathBackupCfg = Settings.Default.Config_Bkp_IsPathBackupCfg;
                    _settingFile.Config_Bkp_IsPathChuncksCfg = Settings.Default.Config_Bkp_IsPathChuncksCfg;
                    _settingFile.Config_Bkp_IsPathTmpCfg = Settings.Default.Config_Bkp_IsPathTmpCfg;
                    _settingFile.Config_Bkp_FreeMemory = Settings.Default.Config_Bkp_FreeMemory;
                }

                // Atualiza propriedades de Mobile
                if (bUpdateAll || eServiceOrApp == Enumerators.enum_ServiceOrApp.Service_Mobile)
                {
                    // The mobile group holds only the web service flag and port and runs for
                    // Service_Mobile. After this block, Cred_IsConfig is set from IsValid on every
                    // call that reaches the end, whichever groups ran. It must stay after all the
                    // blocks so that it reflects the values just copied.
                    _settingFile.Config_Mobile_WServiceTsm = Settings.Default.Config_Mobile_WServiceTsm;
                    _settingFile.Config_Mobile_PortaWs = Settings.Default.Config_Mobile_PortaWs;
                }

                // Atualiza propriedades de controle
                _settingFile.Cred_IsConfig = _settingFile.IsValid;
            }
            catch (System.Exception ex)
            {
                // The exception is only written to the console and the method returns normally, so
                // callers cannot tell a failed reload from a successful one. Cred_IsConfig keeps
                // its previous value, because it is assigned only at the end of the try.
                Console.Write(ex);
            }
        }

        #endregion
        #region Métodos Públicos

        /// <summary>
        /// Guarda e recupera a versão do serviço no Registro do Windows
        /// </summary>
        /// <param name="sNamespace">Nome do serviço</param>
        /// <param name="value">Versão do serviço a ser guardada</param>
        /// <returns>Retorna a versão do serviço guardada no registro</returns>
        public string Regedit_VersionService(string sNamespace, string value = "")
        {
            // A non-empty value is written first and then read back, so the returned string is
            // what the registry holds after the write. An empty value skips the write and acts as
            // a pure read. The value is only stored when creating the Service key under
            // SOFTWARE\FenteDex reports success.
            if ( !string.IsNullOrEmpty(value) )
                if ( Commons.Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service") )
                    Commons.Regedit.SetValue(@"SOFTWARE\FenteDex\Service", sNamespace, value, Microsoft.Win32.RegistryValueKind.String);

            // sNamespace is the value name under the single Service key, so each service keeps its
            // own version entry. The result is whatever GetValue returns for that name; on a
            // read-only call this is the version stored earlier.
            return Commons.Regedit.GetValue(@"SOFTWARE\FenteDex\Service", sNamespace);
        }

        #endregion
    }
}
