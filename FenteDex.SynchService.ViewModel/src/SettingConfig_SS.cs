/*
 * Takes a snapshot of CommonFile into plain properties so that one object can be passed to the
 * protocols. Its IsValid checks group the fields each integration kind needs. Nothing is written
 * back, so edits to this object do not change the stored settings.
 */
using System;
using FenteDex.SynchService.ViewModel.Properties;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// The service settings (Properties.CommonFile) as one object handed to the protocols.
    /// </summary>
    public class SettingConfig_SS
    {
        /// <summary>
        /// Leaves strings null, ints zero and the date at DateTime.MinValue, so every IsValid check
        /// starts out false.
        /// </summary>
        public SettingConfig_SS()
        {
        }

        /// <summary>
        /// Copies each value once, at construction. The Rpl settings land in properties named Rp,
        /// and Local_IntervalImport becomes LocalInterval.
        /// </summary>
        public SettingConfig_SS(CommonFile file)
        {
            CredentialServer = file.Credential_Server;
            CredentialDataBase = file.Credential_DataBase;
            CredentialUserId = file.Credential_UserId;
            CredentialPassword = file.Credential_Password;
            LocalInterval = file.Local_IntervalImport;
            LocalCompanyIntegration = file.Local_CompanyIntegration;
            LocalTypeIntegration = file.Local_TypeIntegration;
            LocalUrlWsUs = file.Local_UrlWsUs;
            SettingFilesExport = file.Setting_FilesExport;
            SettingFilesImport = file.Setting_FilesImport;
            SettingRpServer = file.Setting_RplServer;
            SettingRpDataBase = file.Setting_RplDataBase;
            SettingRpUserId = file.Setting_RplUserId;
            SettingRpPassword = file.Setting_RplPassword;
            SettingRpWsExport = file.Setting_Rpl_WSExport;
            SettingRpWsImport = file.Setting_Rpl_WSImport;
            SettingWsExport = file.Setting_WSExport;
            SettingWsImport = file.Setting_WSImport;
            SettingWsUser = file.Setting_WSUser;
            SettingWsPassword = file.Setting_WSPassword;
            SettingWsDateInitial = file.Setting_WSDateInitial;
            SettingWsTankTracker = file.Setting_WsTankTracker;
            SettingWsPortalAdmin = file.Setting_WSPortalAdmin;
        }

        public string CredentialServer { get; set; }
        public string CredentialDataBase { get; set; }
        public string CredentialUserId { get; set; }
        /// <summary>Stored encrypted (Cripto.DoEncryption).</summary>
        public string CredentialPassword { get; set; }

        /// <summary>Minutes between two synchronisations.</summary>
        public int LocalInterval { get; set; }
        /// <summary>Resources.CompanyIntegration.</summary>
        public int LocalCompanyIntegration { get; set; }
        /// <summary>Resources.TypeService.</summary>
        public int LocalTypeIntegration { get; set; }
        /// <summary>
        /// Checked only by IsValidLocal, alongside the interval.
        /// </summary>
        public string LocalUrlWsUs { get; set; }

        public string SettingFilesExport { get; set; }
        public string SettingFilesImport { get; set; }

        public string SettingRpServer { get; set; }
        public string SettingRpDataBase { get; set; }
        public string SettingRpUserId { get; set; }
        public string SettingRpPassword { get; set; }
        public string SettingRpWsExport { get; set; }
        public string SettingRpWsImport { get; set; }

        public string SettingWsExport { get; set; }
        public string SettingWsImport { get; set; }
        public string SettingWsUser { get; set; }
        public string SettingWsPassword { get; set; }
        public DateTime SettingWsDateInitial { get; set; }
        public bool SettingWsTankTracker { get; set; }
        public string SettingWsPortalAdmin { get; set; }

        /// <summary>
        /// IsNullOrEmpty lets whitespace through, so a server given as a single space counts as
        /// set.
        /// </summary>
        public bool IsValidCredential => !string.IsNullOrEmpty(CredentialServer) && !string.IsNullOrEmpty(CredentialDataBase)
            && !string.IsNullOrEmpty(CredentialUserId) && !string.IsNullOrEmpty(CredentialPassword);

        /// <summary>
        /// With the CommonFile defaults (interval 10, empty URL), this is false until the URL is
        /// filled in.
        /// </summary>
        public bool IsValidLocal => LocalInterval > 0 && !string.IsNullOrEmpty(LocalUrlWsUs);

        /// <summary>
        /// Needs both folders; if either is empty, the whole exchange-files setup is invalid.
        /// </summary>
        public bool IsValidSettingExchangeFiles => !string.IsNullOrEmpty(SettingFilesExport) && !string.IsNullOrEmpty(SettingFilesImport);

        /// <summary>
        /// Only the export address and the credentials are checked, so an empty SettingWsImport
        /// still passes.
        /// </summary>
        public bool IsValidSettingExchangeWebService => !string.IsNullOrEmpty(SettingWsExport) && !string.IsNullOrEmpty(SettingWsUser)
            && !string.IsNullOrEmpty(SettingWsPassword);

        /// <summary>
        /// Needs all six replication values; for example, having everything set except
        /// SettingRpWsImport gives false.
        /// </summary>
        public bool IsValidSettingReplication => !string.IsNullOrEmpty(SettingRpServer) && !string.IsNullOrEmpty(SettingRpDataBase)
            && !string.IsNullOrEmpty(SettingRpUserId) && !string.IsNullOrEmpty(SettingRpPassword)
            && !string.IsNullOrEmpty(SettingRpWsExport) && !string.IsNullOrEmpty(SettingRpWsImport);
    }
}
