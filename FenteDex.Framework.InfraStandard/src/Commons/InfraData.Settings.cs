/*
 * Holds the settings for credentials, optional services and apps, and checks them through
 * IDataErrorInfo. GetValidationError maps a property name to an error message or null, and both
 * the indexer and IsValidateAll call it. Each IsValid property uses reflection to pick the public
 * properties whose names carry a given prefix. It leaves out the ones marked _Ctrl_ and some
 * sub-prefixes, then hands the rest to IsValidateAll together with the flag that turns that
 * service on. A disabled service therefore counts as valid, and a property is checked only if its
 * name matches a prefix and also has a case in the switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Commons
{
    /// <summary>
    /// Settings object whose validity is computed on demand from its current property values;
    /// nothing is cached, so each IsValid read re-runs reflection and the checks.
    /// </summary>
    public class FileSettings : IDataErrorInfo
    {
        #region IsValid

        public bool IsValid
        {
            get
            {
                // The gate is the constant true, so the Cred_ properties are checked whichever
                // services are on. Because the selection uses this.GetType(), a derived type's
                // public Cred_ properties would be included too.
                return this.IsValidateAll(true, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Cred_")));
            }
        }

        public bool IsValid_Sat
        {
            get
            {
                // Runs only when Service_DFe is set; the Sat fields share that flag with
                // IsValid_DFe but form their own set. Fabricante, ComUsage and VersaoLayout have
                // no case, so only CodigoAtivacao, AssinaturaDeVinculo and DllFile can fail; an
                // empty DllFile, for example, makes this false.
                return this.IsValidateAll(Service_DFe, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Dfe_Sat_") && !a.Name.StartsWith("Config_Dfe_Sat_Ctrl_")));
            }
        }

        public bool IsValid_DFe
        {
            get
            {
                // The Sat exclusion keeps the Sat fields out of the plain DFe check, so a DFe
                // setup without Sat can pass. Of the remaining names only PaginaOrientacao,
                // PastaXml and Ambiente have cases.
                return this.IsValidateAll(Service_DFe, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Dfe_") && !a.Name.StartsWith("Config_Dfe_Ctrl_") && !a.Name.StartsWith("Config_Dfe_Sat_")));
            }
        }

        public bool IsValid_SuperManager
        {
            get
            {
                return this.IsValidateAll(Service_SuperManager, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_SuperManager_") && !a.Name.StartsWith("Config_SuperManager_Ctrl_")));
            }
        }

        public bool IsValid_Boleto
        {
            get
            {
                return this.IsValidateAll(Service_Boleto, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Boleto_") && !a.Name.StartsWith("Config_Boleto_Ctrl_")));
            }
        }

        public bool IsValid_TankMonitor
        {
            get
            {
                return this.IsValidateAll(Service_TankMonitor, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_TankMonitor_") && !a.Name.StartsWith("Config_TankMonitor_Ctrl_")));
            }
        }

        public bool IsValid_UpdateService
        {
            get
            {
                return this.IsValidateAll(Service_UpdateService, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Update_") && !a.Name.StartsWith("Config_UpdateService_Ctrl_")));
            }
        }

        public bool IsValid_SyncService
        {
            get
            {
                IEnumerable<PropertyInfo> properties = null;
                // Config_Sync_Service picks which transport's fields are required. With
                // ExchangeFiles every Config_Sync_Ws name is dropped, so an empty
                // Config_Sync_WsUser does not matter, while an empty Config_Sync_FilesExport makes
                // the result false.
                if (this.Config_Sync_Service == (int)enum_Sync_TypeService.ExchangeFiles)
                    properties = this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Sync_") && !a.Name.StartsWith("Config_Sync_Ctrl_") && !a.Name.StartsWith("Config_Sync_Ws"));
                else if (this.Config_Sync_Service == (int)enum_Sync_TypeService.ExchangeWebService)
                    properties = this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Sync_") && !a.Name.StartsWith("Config_Sync_Ctrl_") && !(a.Name.StartsWith("Config_Sync_Files")));
                else
                    properties = this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Sync_") && !a.Name.StartsWith("Config_Sync_Ctrl_") && !(a.Name.StartsWith("Config_Sync_Files") || a.Name.StartsWith("Config_Sync_Ws")));

                return this.IsValidateAll(Service_SyncService, properties);
            }
        }

        public bool IsValid_DigitalWallet
        {
            get
            {
                // Gated by App_DigitalWallet rather than a Service_ flag. Only
                // ParametroDeImpressao and TipoImpressao have cases here.
                return this.IsValidateAll(App_DigitalWallet, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_DigitalWallet_") && !a.Name.StartsWith("Config_DigitalWallet_Ctrl_")));
            }
        }

        public bool IsValid_Mobile
        {
            get
            {
                return this.IsValidateAll(Service_Mobile, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Mobile_") && !a.Name.StartsWith("Config_Mobile_Ctrl_")));
            }
        }

        public bool IsValid_Backup
        {
            get
            {
                return this.IsValidateAll(Service_BackupManager, this.GetType().GetProperties().Where(a => a.Name.StartsWith("Config_Bkp_") && !a.Name.StartsWith("Config_Bkp_Ctrl_")));
            }
        }
        #endregion

        #region IDataErrorInfo members

        /// <summary>
        /// Returns the message for the first rule the named property breaks, or null when it breaks
        /// none or has no case here. The case labels must equal the property names exactly, since
        /// both the reflection-based IsValid checks and the IDataErrorInfo indexer pass names in;
        /// renaming a property without updating its case drops its check without any error.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "Cred_ServerName":
                    // Null and empty both fail; a whitespace-only name passes this test.
                    if (string.IsNullOrEmpty(this.Cred_ServerName))
                        error = "Nome do servidor.";
                    else if (this.Cred_ServerName.ToUpper() == "LOCALHOST" || this.Cred_ServerName.ToUpper() == ".")
                        error = "Nome do servidor deve ser IP ou HostName.";
                    break;

                case "Cred_User":
                    if (string.IsNullOrEmpty(this.Cred_User))
                        error = "Usuário de acesso ao Banco de Dados.";
                    break;

                case "Cred_Password":
                    if (string.IsNullOrEmpty(this.Cred_Password))
                        error = "Senha de acesso ao Banco de Dados.";
                    break;

                case "Cred_Database":
                    if (string.IsNullOrEmpty(this.Cred_Database))
                        error = "Nome do banco de dados.";
                    break;

                case "Cred_UrlWs":
                    if (string.IsNullOrEmpty(this.Cred_UrlWs))
                        error = "Endereço URL de comunicação com servidor.";
                    break;

                case "Config_Dfe_PastaXml":
                    if (string.IsNullOrEmpty(this.Config_Dfe_PastaXml))
                        error = "Define uma pasta para salvar os XMLs.";
                    break;

                // The indexer reports this even when Service_DFe is false; only the IsValid
                // properties apply the service gate.
                case "Config_Dfe_Sat_CodigoAtivacao":
                    if (string.IsNullOrEmpty(this.Config_Dfe_Sat_CodigoAtivacao))
                        error = "Defina um codigo de ativação para o Sat em SP.";
                    break;

                case "Config_Dfe_Sat_AssinaturaDeVinculo":
                    if (string.IsNullOrEmpty(this.Config_Dfe_Sat_AssinaturaDeVinculo))
                        error = "Defina uma assinatura de vinculo para o Sat em SP.";
                    break;

                case "Config_Dfe_Sat_DllFile":
                    if (string.IsNullOrEmpty(this.Config_Dfe_Sat_DllFile))
                        error = "Defina uma DLL de comunicação para o Sat em SP.";
                    break;

                case "Config_Dfe_PaginaOrientacao":
                    // Only negative values fail; zero, which is also the default of an unset int,
                    // passes. The other int checks in this switch follow the same rule.
                    if (this.Config_Dfe_PaginaOrientacao < 0)
                        error = "Defina uma orientação de pagina.";
                    break;

                case "Config_Dfe_Ambiente":
                    if (this.Config_Dfe_Ambiente < 0)
                        error = "Defina o ambiente de comunicação.";
                    break;

                case "Config_DigitalWallet_ParametroDeImpressao":
                    if (string.IsNullOrEmpty(this.Config_DigitalWallet_ParametroDeImpressao))
                        error = "Defina uma impressora para impressão dos comprovantes.";
                    break;

                case "Config_DigitalWallet_TipoImpressao":
                    if (this.Config_DigitalWallet_TipoImpressao < 0)
                        error = "Defina um tipo de comunicação para a impressora de comprovantes.";
                    break;

                // Same non-negative rule as the DFe ints; zero is accepted.
                case "Config_Sync_Companie":
                    if (this.Config_Sync_Companie < 0)
                        error = "Tipo de Empresa comunicadora deve ser informado!";
                    break;

                case "Config_Sync_Service":
                    if (this.Config_Sync_Service < 0)
                        error = "Tipo de Serviço deve ser informado!";
                    break;

                case "Config_Sync_Interval":
                    if (this.Config_Sync_Interval < 0)
                        error = "Intervalo de comunicação deve ser informado!";
                    break;

                // Through IsValid_SyncService this only counts when Config_Sync_Service is
                // ExchangeFiles or another value that keeps the Files fields, but the indexer
                // reports it in any mode.
                case "Config_Sync_FilesExport":
                    if (string.IsNullOrEmpty(this.Config_Sync_FilesExport))
                        error = "Pasta de arquivos de Exportação deve ser informado!";
                    break;

                case "Config_Sync_FilesImport":
                    if (string.IsNullOrEmpty(this.Config_Sync_FilesImport))
                        error = "Pasta de arquivos de Importação deve ser informado!";
                    break;

                case "Config_Sync_WsExport":
                    if (string.IsNullOrEmpty(this.Config_Sync_WsExport))
                        error = "Url de Web Service de Exportação deve ser informado!";
                    break;

                case "Config_Sync_WsImport":
                    if (string.IsNullOrEmpty(this.Config_Sync_WsImport))
                        error = "Url de Web Service de Importação deve ser informado!";
                    break;

                case "Config_Sync_WsUser":
                    if (string.IsNullOrEmpty(this.Config_Sync_WsUser))
                        error = "Usuario do Token do WebService deve ser informado!";
                    break;

                case "Config_Sync_WsPassword":
                    if (string.IsNullOrEmpty(this.Config_Sync_WsPassword))
                        error = "Senha do Token do WebService deve ser informado!";
                    break;

                case "Config_Sync_WsDateInitialUpload":
                    // DateTime.MinValue is the default of a non-nullable DateTime, so a value
                    // never assigned fails here.
                    if (this.Config_Sync_WsDateInitialUpload == DateTime.MinValue)
                        error = "Data inicial de upload deve ser informada!";
                    break;
            }

            return error;
        }

        /// <summary>
        /// Always null: this class reports no object-level error, only per-property ones through
        /// the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// IDataErrorInfo indexer that data binding calls for each bound property name; a null
        /// result means the field shows as valid.
        /// </summary>
        public string this[string columnName]
        {
            get { return this.GetValidationError(columnName); }
        }

        #endregion IDataErrorInfo members

        #region Methods

        /// <summary>
        /// Returns true at once when IsServico is false, and also for an empty list. Otherwise it
        /// stops at the first property with a non-null error and returns false, so the order of the
        /// list changes only how many checks run, not the result.
        /// </summary>
        private bool IsValidateAll(bool IsServico, IEnumerable<System.Reflection.PropertyInfo> listagem)
        {
            if (IsServico)
            {
                foreach (System.Reflection.PropertyInfo pr in listagem)
                {
                    if (this.GetValidationError(pr.Name) != null)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps Config_Dfe_Sat_VersaoLayout to layout version text, e.g. the _007 value gives
        /// "0.07". Any value outside the three cases yields string.Empty, so an empty result means
        /// the stored value matched none of them.
        /// </summary>
        public string GetVersionSat()
        {
            switch (this.Config_Dfe_Sat_VersaoLayout)
            {
                case (int)enum_DFe_Sat_Versao._006:
                    return "0.06";
                case (int)enum_DFe_Sat_Versao._007:
                    return "0.07";
                case (int)enum_DFe_Sat_Versao._008:
                    return "0.08";
                default:
                    return string.Empty;
            }
        }

        #endregion Methods

        #region Servicos
        /// <summary>
        /// Matches the Cred_ prefix that IsValid uses, but has no case in GetValidationError, so it
        /// never affects validity.
        /// </summary>
        public bool Cred_IsConfig { get; set; }
        public string Cred_ServerName { get; set; }
        public string Cred_User { get; set; }
        public string Cred_Password { get; set; }
        public string Cred_Database { get; set; }
        public string Cred_UrlWs { get; set; }

        /// <summary>
        /// Each of these flags is the gate that the matching IsValid_ property passes to
        /// IsValidateAll; while a flag is false that property returns true without checking
        /// anything. Service_DFe gates both IsValid_DFe and IsValid_Sat, and App_Etiquetas and
        /// App_Delivery gate no check in this class.
        /// </summary>
        public bool Service_DFe { get; set; }
        public bool Service_SuperManager { get; set; }
        public bool Service_Boleto { get; set; }
        public bool Service_TankMonitor { get; set; }
        public bool Service_UpdateService { get; set; }
        public bool Service_SyncService { get; set; }
        public bool Service_BackupManager { get; set; }
        public bool Service_Mobile { get; set; }
        public bool App_DigitalWallet { get; set; }
        public bool App_Etiquetas { get; set; }
        public bool App_Delivery { get; set; }
        #endregion Servicos

        #region Serviço DFe e Sat
        public int Config_Dfe_PaginaOrientacao { get; set; }
        public string Config_Dfe_PastaXml { get; set; }

        public int Config_Dfe_Ambiente { get; set; }
        public string Config_Dfe_PinCertificadoA3 { get; set; }
        public string Config_Dfe_UrlServices { get; set; }

        public bool Config_Dfe_IsUseTimeSefaz { get; set; }
        public bool Config_Dfe_IsLocalSystemA3 { get; set; }

        public string Config_Dfe_Sat_CodigoAtivacao { get; set; }
        public string Config_Dfe_Sat_AssinaturaDeVinculo { get; set; }
        public string Config_Dfe_Sat_DllFile { get; set; }
        public int Config_Dfe_Sat_Fabricante { get; set; }
        public string Config_Dfe_Sat_ComUsage { get; set; }
        /// <summary>
        /// Read by GetVersionSat, which compares it with enum_DFe_Sat_Versao values cast to int.
        /// </summary>
        public int Config_Dfe_Sat_VersaoLayout { get; set; }

        /// <summary>
        /// The _Ctrl_ infix keeps these control fields out of the IsValid_DFe set.
        /// </summary>
        public bool Config_Dfe_Ctrl_Certificate_IsUpdate { get; set; }
        public DateTime? Config_Dfe_Ctrl_Certificate_dtUpdate { get; set; }
        #endregion Serviço DFe e Sat

        #region Serviço SuperManager

        /// <summary>
        /// Its Config_SuperManager_Ctrl_ prefix keeps it out of the set IsValid_SuperManager
        /// builds.
        /// </summary>
        public DateTime? Config_SuperManager_Ctrl_DtUltSync { get; set; }

        #endregion Serviço SuperManager

        #region Serviço de Sincronização

        public int Config_Sync_Companie { get; set; }
        /// <summary>
        /// Holds an enum_Sync_TypeService value stored as int; IsValid_SyncService compares it with
        /// ExchangeFiles and ExchangeWebService to choose which fields to require.
        /// </summary>
        public int Config_Sync_Service { get; set; }
        public int Config_Sync_Interval { get; set; }
        public string Config_Sync_FilesExport { get; set; }
        public string Config_Sync_FilesImport { get; set; }
        public string Config_Sync_WsExport { get; set; }
        public string Config_Sync_WsImport { get; set; }
        public string Config_Sync_WsUser { get; set; }
        public string Config_Sync_WsPassword { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue, which GetValidationError rejects
        /// whenever the web service fields are required.
        /// </summary>
        public DateTime Config_Sync_WsDateInitialUpload { get; set; }

        #endregion Serviço de Sincronização

        #region Serviço Backup

        /// <summary>
        /// Every public property with the Config_Bkp_ prefix is in the set IsValid_Backup passes to
        /// IsValidateAll when Service_BackupManager is set.
        /// </summary>
        public string Config_Bkp_FileDatabase { get; set; }
        public string Config_Bkp_CompanyName { get; set; }
        public string Config_Bkp_CompanyCnpj { get; set; }
        public string Config_Bkp_PathBackup { get; set; }
        public string Config_Bkp_FileBackup { get; set; }
        public int Config_Bkp_QuantityBackup { get; set; }
        public bool Config_Bkp_DifferentialBackup { get; set; }
        public bool Config_Bkp_MadeMasterBackup { get; set; }
        public int Config_Bkp_MasterBackupEveryDay { get; set; }
        public int Config_Bkp_MaxServerMemory { get; set; }
        public bool Config_Bkp_MadeDailyBackup { get; set; }
        public bool Config_Bkp_SenderEmail { get; set; }
        public DateTime Config_Bkp_DateEmailBackup { get; set; }
        public string Config_Bkp_Email1 { get; set; }
        public string Config_Bkp_Email2 { get; set; }
        public string Config_Bkp_Email3 { get; set; }
        public string Config_Bkp_BackupCompletedMessage { get; set; }
        public string Config_Bkp_SentEmailMessage { get; set; }
        public string Config_Bkp_DatabaseCheckMessage { get; set; }
        public string Config_Bkp_MessageCustomerAuth { get; set; }
        public DateTime Config_Bkp_MessageCustomerAuthDate { get; set; }
        public string Config_Bkp_MessageNextBackup { get; set; }
        public bool Config_Bkp_IsPathArqMortoCfg { get; set; }
        public bool Config_Bkp_IsPathBackupCfg { get; set; }
        public bool Config_Bkp_IsPathChuncksCfg { get; set; }
        public bool Config_Bkp_IsPathTmpCfg { get; set; }
        public string Config_Bkp_Proxy { get; set; }
        public int Config_Bkp_ProxyPort { get; set; }
        public string Config_Bkp_ProxyUser { get; set; }
        public string Config_Bkp_ProxyPass { get; set; }
        public int Config_Bkp_TypeSchedule { get; set; }
        public string Config_Bkp_HourFixSchedule { get; set; }
        public string Config_Bkp_IntervalSchedule { get; set; }
        public DateTime Config_Bkp_NextBackupSchedule { get; set; }
        public DateTime Config_Bkp_LastBackupSchedule { get; set; }
        public DateTime Config_Bkp_BackupStartDateTime { get; set; }
        public DateTime Config_Bkp_LastBackupMaster { get; set; }
        public int Config_Bkp_TypeZip { get; set; }
        public bool Config_Bkp_PartitionZip { get; set; }
        public int Config_Bkp_SizeZipPartition { get; set; }
        public int Config_Bkp_StartingZipPartition { get; set; }
        public bool Config_Bkp_BeltaDex { get; set; }
        public bool Config_Bkp_Initialized { get; set; }
        public bool Config_Bkp_ShutdownPc { get; set; }
        public string Config_Bkp_TimeShutdownPc { get; set; }
        public bool Config_Bkp_ConfiguredSystem { get; set; }
        public string Config_Bkp_WServiceTsbm { get; set; }
        public bool Config_Bkp_WServiceUpdate { get; set; }
        public int Config_Bkp_BackupAttemptError { get; set; }
        public bool Config_Bkp_WsEmail { get; set; }
        public bool Config_Bkp_ErrorEmail { get; set; }
        public string Config_Bkp_LetterUnit { get; set; }
        public bool Config_Bkp_DoRearrangingIndex { get; set; }
        public DateTime Config_Bkp_LastRearrangingIndex { get; set; }
        public DateTime Config_Bkp_NextRearrangingIndex { get; set; }
        public string Config_Bkp_HourIndex { get; set; }
        public bool Config_Bkp_ActiveCloud { get; set; }
        public bool Config_Bkp_OnlyBeltaDex { get; set; }
        public int Config_Bkp_SizeFileCloud { get; set; }
        public string Config_Bkp_ServerWsCloud { get; set; }
        public bool Config_Bkp_FileSent { get; set; }
        public bool Config_Bkp_TransferFiles { get; set; }
        public string Config_Bkp_TimeBackup { get; set; }
        public string Config_Bkp_TimeCompaction { get; set; }
        public string Config_Bkp_TimeUpload { get; set; }
        public DateTime Config_Bkp_NextDiskVerify { get; set; }
        public string Config_Bkp_TimeTotal { get; set; }
        public bool Config_Bkp_UseProxy { get; set; }
        public bool Config_Bkp_ActiveShrink { get; set; }
        public bool Config_Bkp_ForceProgramClosure { get; set; }
        public decimal Config_Bkp_SizeLastMaster { get; set; }
        public decimal Config_Bkp_SizeLastDiff { get; set; }
        public int Config_Bkp_PercentageMadeMasterBackup { get; set; }
        public bool Config_Bkp_TypeGenerateMadeMasterBackup { get; set; }
        public DateTime Config_Bkp_DateLastUpload { get; set; }
        public string Config_Bkp_UserNetwork { get; set; }
        public string Config_Bkp_PasswordNetwork { get; set; }
        public bool Config_Bkp_CompressNtfs { get; set; }
        public bool Config_Bkp_SendInformationTS { get; set; }
        public TimeSpan Config_Bkp_LifeTimeUpload { get; set; }
        public bool Config_Bkp_FreeMemory { get; set; }

        #endregion Serviço Backup

        #region Aplicativo Carteira Digital

        public bool Config_DigitalWallet_IsPrintByTheClient { get; set; }
        public bool Config_DigitalWallet_IsPrintAwaysQrCode { get; set; }
        public bool Config_DigitalWallet_IsPrintQuestionReceiptClient { get; set; }
        /// <summary>
        /// Must be non-negative for IsValid_DigitalWallet when App_DigitalWallet is set.
        /// </summary>
        public int Config_DigitalWallet_TipoImpressao { get; set; }
        public string Config_DigitalWallet_ParametroDeImpressao { get; set; }
        public bool Config_DigitalWallet_IsHomologacao { get; set; }

        /// <summary>
        /// The Tef fields match the Config_DigitalWallet_ prefix, so IsValid_DigitalWallet passes
        /// them to IsValidateAll, but with no case in GetValidationError each yields null.
        /// </summary>
        public string Config_DigitalWallet_Tef_Ip { get; set; }
        public string Config_DigitalWallet_Tef_CodigoEmpresa { get; set; }
        public string Config_DigitalWallet_Tef_Terminal { get; set; }
        public string Config_DigitalWallet_Tef_PinpadPorta { get; set; }
        public string Config_DigitalWallet_Tef_Mensagem { get; set; }

        public bool Config_DigitalWallet_Tef_IsPinpadVerificar { get; set; }
        public bool Config_DigitalWallet_Tef_IsPinpadQrCode { get; set; }
        public string Config_DigitalWallet_Tef_NomeVpnServico { get; set; }
        public bool Config_DigitalWallet_Tef_IsTLS { get; set; }
        public string Config_DigitalWallet_Tef_TokenRegistroTLS { get; set; }
        public string Config_DigitalWallet_Tef_ProxyTLS { get; set; }
        public bool Config_DigitalWallet_Tef_IsSaveLogCmd { get; set; }
        public bool Config_DigitalWallet_Tef_IsCapturarCPF { get; set; }
        public bool Config_DigitalWallet_Tef_IsPermitirDigitarCartao { get; set; }

        #endregion Aplicativo Carteira Digital

        #region Serviço Mobile

        /// <summary>
        /// Part of the Config_Mobile_ set that IsValid_Mobile hands to IsValidateAll when
        /// Service_Mobile is set.
        /// </summary>
        public int Config_Mobile_PortaWs { get; set; }
        public string Config_Mobile_WServiceTsm { get; set; }
        #endregion Serviço Mobile
    }
}
