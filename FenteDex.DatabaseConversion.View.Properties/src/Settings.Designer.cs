namespace FenteDex.DatabaseConversion.View.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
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
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Destino_LocalBanco {
            get {
                return ((string)(this["Credenciais_Destino_LocalBanco"]));
            }
            set {
                this["Credenciais_Destino_LocalBanco"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Destino_Usuario {
            get {
                return ((string)(this["Credenciais_Destino_Usuario"]));
            }
            set {
                this["Credenciais_Destino_Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Destino_Senha {
            get {
                return ((string)(this["Credenciais_Destino_Senha"]));
            }
            set {
                this["Credenciais_Destino_Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Destino_BancoDados {
            get {
                return ((string)(this["Credenciais_Destino_BancoDados"]));
            }
            set {
                this["Credenciais_Destino_BancoDados"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Sistema_Origem {
            get {
                return ((int)(this["Sistema_Origem"]));
            }
            set {
                this["Sistema_Origem"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Tipo_BancoDados {
            get {
                return ((int)(this["Tipo_BancoDados"]));
            }
            set {
                this["Tipo_BancoDados"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Oracle_TnsNames {
            get {
                return ((string)(this["Credenciais_Oracle_TnsNames"]));
            }
            set {
                this["Credenciais_Oracle_TnsNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Oracle_Usuario {
            get {
                return ((string)(this["Credenciais_Oracle_Usuario"]));
            }
            set {
                this["Credenciais_Oracle_Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Oracle_Senha {
            get {
                return ((string)(this["Credenciais_Oracle_Senha"]));
            }
            set {
                this["Credenciais_Oracle_Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Firebird_Servidor {
            get {
                return ((string)(this["Credenciais_Firebird_Servidor"]));
            }
            set {
                this["Credenciais_Firebird_Servidor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Firebird_Usuario {
            get {
                return ((string)(this["Credenciais_Firebird_Usuario"]));
            }
            set {
                this["Credenciais_Firebird_Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Firebird_Senha {
            get {
                return ((string)(this["Credenciais_Firebird_Senha"]));
            }
            set {
                this["Credenciais_Firebird_Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Firebird_BancoDados {
            get {
                return ((string)(this["Credenciais_Firebird_BancoDados"]));
            }
            set {
                this["Credenciais_Firebird_BancoDados"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Postgres_Servidor {
            get {
                return ((string)(this["Credenciais_Postgres_Servidor"]));
            }
            set {
                this["Credenciais_Postgres_Servidor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Postgres_Usuario {
            get {
                return ((string)(this["Credenciais_Postgres_Usuario"]));
            }
            set {
                this["Credenciais_Postgres_Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Postgres_Senha {
            get {
                return ((string)(this["Credenciais_Postgres_Senha"]));
            }
            set {
                this["Credenciais_Postgres_Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Credenciais_Postgres_Porta {
            get {
                return ((int)(this["Credenciais_Postgres_Porta"]));
            }
            set {
                this["Credenciais_Postgres_Porta"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Postgres_BancoDados {
            get {
                return ((string)(this["Credenciais_Postgres_BancoDados"]));
            }
            set {
                this["Credenciais_Postgres_BancoDados"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Sqlserver_Servidor {
            get {
                return ((string)(this["Credenciais_Sqlserver_Servidor"]));
            }
            set {
                this["Credenciais_Sqlserver_Servidor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Sqlserver_Usuario {
            get {
                return ((string)(this["Credenciais_Sqlserver_Usuario"]));
            }
            set {
                this["Credenciais_Sqlserver_Usuario"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Sqlserver_Senha {
            get {
                return ((string)(this["Credenciais_Sqlserver_Senha"]));
            }
            set {
                this["Credenciais_Sqlserver_Senha"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Credenciais_Sqlserver_BancoDados {
            get {
                return ((string)(this["Credenciais_Sqlserver_BancoDados"]));
            }
            set {
                this["Credenciais_Sqlserver_BancoDados"] = value;
            }
        }
    }
}
