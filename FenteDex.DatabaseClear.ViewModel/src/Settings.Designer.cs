namespace FenteDex.DatabaseClear.ViewModel.Properties {
    
    /// <summary>
    /// The saved connection of the wizard's first page (the password as Cripto stores it), kept
    /// by the suite's settings provider.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalBanco {
            get {
                return ((string)(this["LocalBanco"]));
            }
            set {
                this["LocalBanco"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Usuario {
            get {
                return ((string)(this["Usuario"]));
            }
            set {
                this["Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Senha {
            get {
                return ((string)(this["Senha"]));
            }
            set {
                this["Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BancoDados {
            get {
                return ((string)(this["BancoDados"]));
            }
            set {
                this["BancoDados"] = value;
            }
        }
    }
}
