/*
 * Holds the service's per-user settings in the .NET ApplicationSettingsBase store. Each property
 * reads and writes the base indexer under its own name and casts the value to its declared type.
 * Values set here live only in memory until Save is called on the instance. SettingConfig_SS
 * copies them when it is built, so later changes reach the protocols only through a new
 * SettingConfig_SS. Defaults come from the string in each DefaultSettingValue attribute, converted
 * to the property type.
 */
namespace FenteDex.SynchService.ViewModel.Properties
{
    /// <summary>
    /// User settings of the synch service (connection to the local database, integration chosen,
    /// replication and web service addresses). Passwords are kept encrypted.
    /// </summary>
    public sealed partial class CommonFile : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once and wrapped by Synchronized, so every caller of Default shares one instance
        /// whose indexer access is thread-safe.
        /// </summary>
        private static CommonFile defaultInstance = ((CommonFile)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CommonFile())));

        public static CommonFile Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped, so each Windows user keeps a separate value that can be written at run
        /// time. The empty default means an unset server reads as an empty string, which
        /// IsValidCredential treats as missing.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Credential_Server
        {
            // The indexer key must match the property name exactly; a key with no declared setting
            // throws instead of returning null.
            get { return ((string)(this["Credential_Server"])); }
            set { this["Credential_Server"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Credential_DataBase
        {
            get { return ((string)(this["Credential_DataBase"])); }
            set { this["Credential_DataBase"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Credential_UserId
        {
            get { return ((string)(this["Credential_UserId"])); }
            set { this["Credential_UserId"] = value; }
        }

        /// <summary>
        /// A fresh user has an empty password, so IsValidCredential stays false until one is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Credential_Password
        {
            get { return ((string)(this["Credential_Password"])); }
            set { this["Credential_Password"] = value; }
        }

        /// <summary>
        /// Default 10. SettingConfig_SS.IsValidLocal needs a value above zero, so saving 0 or a
        /// negative number marks the local setup invalid.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int Local_IntervalImport
        {
            get { return ((int)(this["Local_IntervalImport"])); }
            set { this["Local_IntervalImport"] = value; }
        }

        /// <summary>
        /// Default 0, read as an int against Resources.CompanyIntegration, where 0 is BeltaDex.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Local_CompanyIntegration
        {
            get { return ((int)(this["Local_CompanyIntegration"])); }
            set { this["Local_CompanyIntegration"] = value; }
        }

        /// <summary>
        /// Default 2, read against Resources.TypeService, where 2 is Replication.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Local_TypeIntegration
        {
            get { return ((int)(this["Local_TypeIntegration"])); }
            set { this["Local_TypeIntegration"] = value; }
        }

        /// <summary>
        /// Required, together with a positive interval, for IsValidLocal.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Local_UrlWsUs
        {
            get { return ((string)(this["Local_UrlWsUs"])); }
            set { this["Local_UrlWsUs"] = value; }
        }

        /// <summary>
        /// The export and import folders are only valid together: IsValidSettingExchangeFiles needs
        /// both to be non-empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_FilesExport
        {
            get { return ((string)(this["Setting_FilesExport"])); }
            set { this["Setting_FilesExport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_FilesImport
        {
            get { return ((string)(this["Setting_FilesImport"])); }
            set { this["Setting_FilesImport"] = value; }
        }

        /// <summary>
        /// All six Rpl settings, from the server to both web service addresses, must be non-empty
        /// for IsValidSettingReplication to be true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_RplServer
        {
            get { return ((string)(this["Setting_RplServer"])); }
            set { this["Setting_RplServer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_RplDataBase
        {
            get { return ((string)(this["Setting_RplDataBase"])); }
            set { this["Setting_RplDataBase"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_RplUserId
        {
            get { return ((string)(this["Setting_RplUserId"])); }
            set { this["Setting_RplUserId"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_RplPassword
        {
            get { return ((string)(this["Setting_RplPassword"])); }
            set { this["Setting_RplPassword"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_Rpl_WSExport
        {
            get { return ((string)(this["Setting_Rpl_WSExport"])); }
            set { this["Setting_Rpl_WSExport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_Rpl_WSImport
        {
            get { return ((string)(this["Setting_Rpl_WSImport"])); }
            set { this["Setting_Rpl_WSImport"] = value; }
        }

        /// <summary>
        /// The web-service check needs this export address plus the user and password;
        /// Setting_WSImport is not part of that check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_WSExport
        {
            get { return ((string)(this["Setting_WSExport"])); }
            set { this["Setting_WSExport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_WSImport
        {
            get { return ((string)(this["Setting_WSImport"])); }
            set { this["Setting_WSImport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_WSUser
        {
            get { return ((string)(this["Setting_WSUser"])); }
            set { this["Setting_WSUser"] = value; }
        }

        /// <summary>
        /// Checked by IsValidSettingExchangeWebService together with Setting_WSUser and
        /// Setting_WSExport.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting_WSPassword
        {
            get { return ((string)(this["Setting_WSPassword"])); }
            set { this["Setting_WSPassword"] = value; }
        }

        /// <summary>
        /// The default string is parsed into a DateTime with a midnight time, so an unset value
        /// carries that fixed date rather than DateTime.MinValue.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime Setting_WSDateInitial
        {
            get { return ((global::System.DateTime)(this["Setting_WSDateInitial"])); }
            set { this["Setting_WSDateInitial"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Setting_WsTankTracker
        {
            // The attribute string False converts to bool false, so this stays off unless it is
            // saved as true.
            get { return ((bool)(this["Setting_WsTankTracker"])); }
            set { this["Setting_WsTankTracker"] = value; }
        }

        /// <summary>The portal-admin web API that receives the Portal export's status (PortalLog).</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://portal-admin.example/webapi-admin")]
        public string Setting_WSPortalAdmin
        {
            // Unlike the other string settings, this one has a non-empty default, so an address is
            // available before the user sets one.
            get { return ((string)(this["Setting_WSPortalAdmin"])); }
            set { this["Setting_WSPortalAdmin"] = value; }
        }
    }
}
