namespace FenteDex.Framework.CommonsBase.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Cred_ServerName {
            get {
                return ((string)(this["Cred_ServerName"]));
            }
            set {
                this["Cred_ServerName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Cred_UserId {
            get {
                return ((string)(this["Cred_UserId"]));
            }
            set {
                this["Cred_UserId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Cred_Pwd {
            get {
                return ((string)(this["Cred_Pwd"]));
            }
            set {
                this["Cred_Pwd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Cred_DatabaseName {
            get {
                return ((string)(this["Cred_DatabaseName"]));
            }
            set {
                this["Cred_DatabaseName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://primary.vendor-services.example/tsusrest/Service.svc/;http://secondary.vendor-services." +
            "example/tsusrest/Service.svc/")]
        public string Cred_UrlWs {
            get {
                return ((string)(this["Cred_UrlWs"]));
            }
            set {
                this["Cred_UrlWs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_DFe {
            get {
                return ((bool)(this["Service_DFe"]));
            }
            set {
                this["Service_DFe"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_SuperManager {
            get {
                return ((bool)(this["Service_SuperManager"]));
            }
            set {
                this["Service_SuperManager"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_Boleto {
            get {
                return ((bool)(this["Service_Boleto"]));
            }
            set {
                this["Service_Boleto"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_TankMonitor {
            get {
                return ((bool)(this["Service_TankMonitor"]));
            }
            set {
                this["Service_TankMonitor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_PosCard {
            get {
                return ((bool)(this["Service_PosCard"]));
            }
            set {
                this["Service_PosCard"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Service_UpdateService {
            get {
                return ((bool)(this["Service_UpdateService"]));
            }
            set {
                this["Service_UpdateService"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_SyncService {
            get {
                return ((bool)(this["Service_SyncService"]));
            }
            set {
                this["Service_SyncService"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_BackupManager {
            get {
                return ((bool)(this["Service_BackupManager"]));
            }
            set {
                this["Service_BackupManager"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Service_Mobile {
            get {
                return ((bool)(this["Service_Mobile"]));
            }
            set {
                this["Service_Mobile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool App_DigitalWallet {
            get {
                return ((bool)(this["App_DigitalWallet"]));
            }
            set {
                this["App_DigitalWallet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool App_Etiquetas {
            get {
                return ((bool)(this["App_Etiquetas"]));
            }
            set {
                this["App_Etiquetas"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool App_Delivery {
            get {
                return ((bool)(this["App_Delivery"]));
            }
            set {
                this["App_Delivery"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Dfe_PaginaOrientacao {
            get {
                return ((int)(this["Config_Dfe_PaginaOrientacao"]));
            }
            set {
                this["Config_Dfe_PaginaOrientacao"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_PastaXml {
            get {
                return ((string)(this["Config_Dfe_PastaXml"]));
            }
            set {
                this["Config_Dfe_PastaXml"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Dfe_Ambiente {
            get {
                return ((int)(this["Config_Dfe_Ambiente"]));
            }
            set {
                this["Config_Dfe_Ambiente"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_PinCertificadoA3 {
            get {
                return ((string)(this["Config_Dfe_PinCertificadoA3"]));
            }
            set {
                this["Config_Dfe_PinCertificadoA3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Dfe_IsUseTimeSefaz {
            get {
                return ((bool)(this["Config_Dfe_IsUseTimeSefaz"]));
            }
            set {
                this["Config_Dfe_IsUseTimeSefaz"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_Sat_CodigoAtivacao {
            get {
                return ((string)(this["Config_Dfe_Sat_CodigoAtivacao"]));
            }
            set {
                this["Config_Dfe_Sat_CodigoAtivacao"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Dfe_IsLocalSystemA3 {
            get {
                return ((bool)(this["Config_Dfe_IsLocalSystemA3"]));
            }
            set {
                this["Config_Dfe_IsLocalSystemA3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_Sat_DllFile {
            get {
                return ((string)(this["Config_Dfe_Sat_DllFile"]));
            }
            set {
                this["Config_Dfe_Sat_DllFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Dfe_Sat_VersaoLayout {
            get {
                return ((int)(this["Config_Dfe_Sat_VersaoLayout"]));
            }
            set {
                this["Config_Dfe_Sat_VersaoLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Dfe_Certificate_IsUpdate {
            get {
                return ((bool)(this["Config_Dfe_Certificate_IsUpdate"]));
            }
            set {
                this["Config_Dfe_Certificate_IsUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime Config_Dfe_Certificate_dtUpdate {
            get {
                return ((global::System.DateTime)(this["Config_Dfe_Certificate_dtUpdate"]));
            }
            set {
                this["Config_Dfe_Certificate_dtUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_Sat_AssinaturaDeVinculo {
            get {
                return ((string)(this["Config_Dfe_Sat_AssinaturaDeVinculo"]));
            }
            set {
                this["Config_Dfe_Sat_AssinaturaDeVinculo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Dfe_Sat_Fabricante {
            get {
                return ((int)(this["Config_Dfe_Sat_Fabricante"]));
            }
            set {
                this["Config_Dfe_Sat_Fabricante"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Dfe_Sat_PortaCom {
            get {
                return ((string)(this["Config_Dfe_Sat_PortaCom"]));
            }
            set {
                this["Config_Dfe_Sat_PortaCom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime Config_SuperManager_DtUltSync {
            get {
                return ((global::System.DateTime)(this["Config_SuperManager_DtUltSync"]));
            }
            set {
                this["Config_SuperManager_DtUltSync"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_IsPrintAwaysQrCode {
            get {
                return ((bool)(this["Config_DigitalWallet_IsPrintAwaysQrCode"]));
            }
            set {
                this["Config_DigitalWallet_IsPrintAwaysQrCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_DigitalWallet_ParametroDeImpressao {
            get {
                return ((string)(this["Config_DigitalWallet_ParametroDeImpressao"]));
            }
            set {
                this["Config_DigitalWallet_ParametroDeImpressao"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_DigitalWallet_TipoImpressao {
            get {
                return ((int)(this["Config_DigitalWallet_TipoImpressao"]));
            }
            set {
                this["Config_DigitalWallet_TipoImpressao"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_DigitalWallet_IpExterno {
            get {
                return ((string)(this["Config_DigitalWallet_IpExterno"]));
            }
            set {
                this["Config_DigitalWallet_IpExterno"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_IsPrintByTheClient {
            get {
                return ((bool)(this["Config_DigitalWallet_IsPrintByTheClient"]));
            }
            set {
                this["Config_DigitalWallet_IsPrintByTheClient"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_IsHomologacao {
            get {
                return ((bool)(this["Config_DigitalWallet_IsHomologacao"]));
            }
            set {
                this["Config_DigitalWallet_IsHomologacao"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Sync_Companie {
            get {
                return ((int)(this["Config_Sync_Companie"]));
            }
            set {
                this["Config_Sync_Companie"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Sync_Service {
            get {
                return ((int)(this["Config_Sync_Service"]));
            }
            set {
                this["Config_Sync_Service"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int Config_Sync_Interval {
            get {
                return ((int)(this["Config_Sync_Interval"]));
            }
            set {
                this["Config_Sync_Interval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_FilesExport {
            get {
                return ((string)(this["Config_Sync_FilesExport"]));
            }
            set {
                this["Config_Sync_FilesExport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_FilesImport {
            get {
                return ((string)(this["Config_Sync_FilesImport"]));
            }
            set {
                this["Config_Sync_FilesImport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_WsExport {
            get {
                return ((string)(this["Config_Sync_WsExport"]));
            }
            set {
                this["Config_Sync_WsExport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_WsImport {
            get {
                return ((string)(this["Config_Sync_WsImport"]));
            }
            set {
                this["Config_Sync_WsImport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_WsUser {
            get {
                return ((string)(this["Config_Sync_WsUser"]));
            }
            set {
                this["Config_Sync_WsUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Sync_WsPassword {
            get {
                return ((string)(this["Config_Sync_WsPassword"]));
            }
            set {
                this["Config_Sync_WsPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Sync_WsDateInitialUpload {
            get {
                return ((global::System.DateTime)(this["Config_Sync_WsDateInitialUpload"]));
            }
            set {
                this["Config_Sync_WsDateInitialUpload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1010")]
        public int Config_Mobile_PortaWs {
            get {
                return ((int)(this["Config_Mobile_PortaWs"]));
            }
            set {
                this["Config_Mobile_PortaWs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://primary.vendor-services.example/wstechadminV3/api/;http://secondary.vendor-services.example/" +
            "wstechadminV3/api/")]
        public string Config_Mobile_WServiceTsm {
            get {
                return ((string)(this["Config_Mobile_WServiceTsm"]));
            }
            set {
                this["Config_Mobile_WServiceTsm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int Config_PosCard_PortBase {
            get {
                return ((int)(this["Config_PosCard_PortBase"]));
            }
            set {
                this["Config_PosCard_PortBase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("www.vendor-site.example")]
        public string Config_PosCard_NomeTerminal {
            get {
                return ((string)(this["Config_PosCard_NomeTerminal"]));
            }
            set {
                this["Config_PosCard_NomeTerminal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_PosCard_IsUtilizarFormaPgtoDinheiro {
            get {
                return ((bool)(this["Config_PosCard_IsUtilizarFormaPgtoDinheiro"]));
            }
            set {
                this["Config_PosCard_IsUtilizarFormaPgtoDinheiro"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_PosCard_IsDesfazimentoAutomatico {
            get {
                return ((bool)(this["Config_PosCard_IsDesfazimentoAutomatico"]));
            }
            set {
                this["Config_PosCard_IsDesfazimentoAutomatico"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_PosCard_IsWebServiceAtivo {
            get {
                return ((bool)(this["Config_PosCard_IsWebServiceAtivo"]));
            }
            set {
                this["Config_PosCard_IsWebServiceAtivo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_PosCard_Config_VersaoPTI {
            get {
                return ((int)(this["Config_PosCard_Config_VersaoPTI"]));
            }
            set {
                this["Config_PosCard_Config_VersaoPTI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_PosCard_WebService_Port {
            get {
                return ((string)(this["Config_PosCard_WebService_Port"]));
            }
            set {
                this["Config_PosCard_WebService_Port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_PosCard_WebService_Host {
            get {
                return ((string)(this["Config_PosCard_WebService_Host"]));
            }
            set {
                this["Config_PosCard_WebService_Host"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_SentEmailMessage {
            get {
                return ((string)(this["Config_Bkp_SentEmailMessage"]));
            }
            set {
                this["Config_Bkp_SentEmailMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_DatabaseCheckMessage {
            get {
                return ((string)(this["Config_Bkp_DatabaseCheckMessage"]));
            }
            set {
                this["Config_Bkp_DatabaseCheckMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_Proxy {
            get {
                return ((string)(this["Config_Bkp_Proxy"]));
            }
            set {
                this["Config_Bkp_Proxy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_ProxyUser {
            get {
                return ((string)(this["Config_Bkp_ProxyUser"]));
            }
            set {
                this["Config_Bkp_ProxyUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_ProxyPass {
            get {
                return ((string)(this["Config_Bkp_ProxyPass"]));
            }
            set {
                this["Config_Bkp_ProxyPass"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12:00")]
        public string Config_Bkp_HourFixSchedule {
            get {
                return ((string)(this["Config_Bkp_HourFixSchedule"]));
            }
            set {
                this["Config_Bkp_HourFixSchedule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("06:00")]
        public string Config_Bkp_IntervalSchedule {
            get {
                return ((string)(this["Config_Bkp_IntervalSchedule"]));
            }
            set {
                this["Config_Bkp_IntervalSchedule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("23:00")]
        public string Config_Bkp_TimeShutdownPc {
            get {
                return ((string)(this["Config_Bkp_TimeShutdownPc"]));
            }
            set {
                this["Config_Bkp_TimeShutdownPc"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://primary.vendor-services.example/tsbmrest/service.svc/;http://secondary.vendor-services." +
            "example/tsbmrest/service.svc/")]
        public string Config_Bkp_WServiceTsbm {
            get {
                return ((string)(this["Config_Bkp_WServiceTsbm"]));
            }
            set {
                this["Config_Bkp_WServiceTsbm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_LetterUnit {
            get {
                return ((string)(this["Config_Bkp_LetterUnit"]));
            }
            set {
                this["Config_Bkp_LetterUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("23:00")]
        public string Config_Bkp_HourIndex {
            get {
                return ((string)(this["Config_Bkp_HourIndex"]));
            }
            set {
                this["Config_Bkp_HourIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_TimeBackup {
            get {
                return ((string)(this["Config_Bkp_TimeBackup"]));
            }
            set {
                this["Config_Bkp_TimeBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_TimeCompaction {
            get {
                return ((string)(this["Config_Bkp_TimeCompaction"]));
            }
            set {
                this["Config_Bkp_TimeCompaction"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        public string Config_Bkp_TimeUpload {
            get {
                return ((string)(this["Config_Bkp_TimeUpload"]));
            }
            set {
                this["Config_Bkp_TimeUpload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_TimeTotal {
            get {
                return ((string)(this["Config_Bkp_TimeTotal"]));
            }
            set {
                this["Config_Bkp_TimeTotal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_UserNetwork {
            get {
                return ((string)(this["Config_Bkp_UserNetwork"]));
            }
            set {
                this["Config_Bkp_UserNetwork"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_PasswordNetwork {
            get {
                return ((string)(this["Config_Bkp_PasswordNetwork"]));
            }
            set {
                this["Config_Bkp_PasswordNetwork"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_Email1 {
            get {
                return ((string)(this["Config_Bkp_Email1"]));
            }
            set {
                this["Config_Bkp_Email1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_Email2 {
            get {
                return ((string)(this["Config_Bkp_Email2"]));
            }
            set {
                this["Config_Bkp_Email2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_Email3 {
            get {
                return ((string)(this["Config_Bkp_Email3"]));
            }
            set {
                this["Config_Bkp_Email3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_BackupCompletedMessage {
            get {
                return ((string)(this["Config_Bkp_BackupCompletedMessage"]));
            }
            set {
                this["Config_Bkp_BackupCompletedMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_FileDatabase {
            get {
                return ((string)(this["Config_Bkp_FileDatabase"]));
            }
            set {
                this["Config_Bkp_FileDatabase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_CompanyName {
            get {
                return ((string)(this["Config_Bkp_CompanyName"]));
            }
            set {
                this["Config_Bkp_CompanyName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_CompanyCnpj {
            get {
                return ((string)(this["Config_Bkp_CompanyCnpj"]));
            }
            set {
                this["Config_Bkp_CompanyCnpj"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_PathBackup {
            get {
                return ((string)(this["Config_Bkp_PathBackup"]));
            }
            set {
                this["Config_Bkp_PathBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_FileBackup {
            get {
                return ((string)(this["Config_Bkp_FileBackup"]));
            }
            set {
                this["Config_Bkp_FileBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int Config_Bkp_QuantityBackup {
            get {
                return ((int)(this["Config_Bkp_QuantityBackup"]));
            }
            set {
                this["Config_Bkp_QuantityBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("90")]
        public int Config_Bkp_MasterBackupEveryDay {
            get {
                return ((int)(this["Config_Bkp_MasterBackupEveryDay"]));
            }
            set {
                this["Config_Bkp_MasterBackupEveryDay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Bkp_ProxyPort {
            get {
                return ((int)(this["Config_Bkp_ProxyPort"]));
            }
            set {
                this["Config_Bkp_ProxyPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int Config_Bkp_TypeSchedule {
            get {
                return ((int)(this["Config_Bkp_TypeSchedule"]));
            }
            set {
                this["Config_Bkp_TypeSchedule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Config_Bkp_TypeZip {
            get {
                return ((int)(this["Config_Bkp_TypeZip"]));
            }
            set {
                this["Config_Bkp_TypeZip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int Config_Bkp_SizeZipPartition {
            get {
                return ((int)(this["Config_Bkp_SizeZipPartition"]));
            }
            set {
                this["Config_Bkp_SizeZipPartition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int Config_Bkp_StartingZipPartition {
            get {
                return ((int)(this["Config_Bkp_StartingZipPartition"]));
            }
            set {
                this["Config_Bkp_StartingZipPartition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Config_Bkp_BackupAttemptError {
            get {
                return ((int)(this["Config_Bkp_BackupAttemptError"]));
            }
            set {
                this["Config_Bkp_BackupAttemptError"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Config_Bkp_SizeFileCloud {
            get {
                return ((int)(this["Config_Bkp_SizeFileCloud"]));
            }
            set {
                this["Config_Bkp_SizeFileCloud"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int Config_Bkp_PercentageMadeMasterBackup {
            get {
                return ((int)(this["Config_Bkp_PercentageMadeMasterBackup"]));
            }
            set {
                this["Config_Bkp_PercentageMadeMasterBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_DifferentialBackup {
            get {
                return ((bool)(this["Config_Bkp_DifferentialBackup"]));
            }
            set {
                this["Config_Bkp_DifferentialBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_MadeMasterBackup {
            get {
                return ((bool)(this["Config_Bkp_MadeMasterBackup"]));
            }
            set {
                this["Config_Bkp_MadeMasterBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_MadeDailyBackup {
            get {
                return ((bool)(this["Config_Bkp_MadeDailyBackup"]));
            }
            set {
                this["Config_Bkp_MadeDailyBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_SenderEmail {
            get {
                return ((bool)(this["Config_Bkp_SenderEmail"]));
            }
            set {
                this["Config_Bkp_SenderEmail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_PartitionZip {
            get {
                return ((bool)(this["Config_Bkp_PartitionZip"]));
            }
            set {
                this["Config_Bkp_PartitionZip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_BeltaDex {
            get {
                return ((bool)(this["Config_Bkp_BeltaDex"]));
            }
            set {
                this["Config_Bkp_BeltaDex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_Initialized {
            get {
                return ((bool)(this["Config_Bkp_Initialized"]));
            }
            set {
                this["Config_Bkp_Initialized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_ShutdownPc {
            get {
                return ((bool)(this["Config_Bkp_ShutdownPc"]));
            }
            set {
                this["Config_Bkp_ShutdownPc"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_ConfiguredSystem {
            get {
                return ((bool)(this["Config_Bkp_ConfiguredSystem"]));
            }
            set {
                this["Config_Bkp_ConfiguredSystem"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_WServiceUpdate {
            get {
                return ((bool)(this["Config_Bkp_WServiceUpdate"]));
            }
            set {
                this["Config_Bkp_WServiceUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_WsEmail {
            get {
                return ((bool)(this["Config_Bkp_WsEmail"]));
            }
            set {
                this["Config_Bkp_WsEmail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_ErrorEmail {
            get {
                return ((bool)(this["Config_Bkp_ErrorEmail"]));
            }
            set {
                this["Config_Bkp_ErrorEmail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_DoRearrangingIndex {
            get {
                return ((bool)(this["Config_Bkp_DoRearrangingIndex"]));
            }
            set {
                this["Config_Bkp_DoRearrangingIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_ActiveCloud {
            get {
                return ((bool)(this["Config_Bkp_ActiveCloud"]));
            }
            set {
                this["Config_Bkp_ActiveCloud"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_OnlyBeltaDex {
            get {
                return ((bool)(this["Config_Bkp_OnlyBeltaDex"]));
            }
            set {
                this["Config_Bkp_OnlyBeltaDex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_FileSent {
            get {
                return ((bool)(this["Config_Bkp_FileSent"]));
            }
            set {
                this["Config_Bkp_FileSent"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_TransferFiles {
            get {
                return ((bool)(this["Config_Bkp_TransferFiles"]));
            }
            set {
                this["Config_Bkp_TransferFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_UseProxy {
            get {
                return ((bool)(this["Config_Bkp_UseProxy"]));
            }
            set {
                this["Config_Bkp_UseProxy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_ActiveShrink {
            get {
                return ((bool)(this["Config_Bkp_ActiveShrink"]));
            }
            set {
                this["Config_Bkp_ActiveShrink"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_ForceProgramClosure {
            get {
                return ((bool)(this["Config_Bkp_ForceProgramClosure"]));
            }
            set {
                this["Config_Bkp_ForceProgramClosure"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_Bkp_TypeGenerateMadeMasterBackup {
            get {
                return ((bool)(this["Config_Bkp_TypeGenerateMadeMasterBackup"]));
            }
            set {
                this["Config_Bkp_TypeGenerateMadeMasterBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_CompressNtfs {
            get {
                return ((bool)(this["Config_Bkp_CompressNtfs"]));
            }
            set {
                this["Config_Bkp_CompressNtfs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_SendInformationTS {
            get {
                return ((bool)(this["Config_Bkp_SendInformationTS"]));
            }
            set {
                this["Config_Bkp_SendInformationTS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Config_Bkp_SizeLastMaster {
            get {
                return ((decimal)(this["Config_Bkp_SizeLastMaster"]));
            }
            set {
                this["Config_Bkp_SizeLastMaster"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal Config_Bkp_SizeLastDiff {
            get {
                return ((decimal)(this["Config_Bkp_SizeLastDiff"]));
            }
            set {
                this["Config_Bkp_SizeLastDiff"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_DateEmailBackup {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_DateEmailBackup"]));
            }
            set {
                this["Config_Bkp_DateEmailBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_NextBackupSchedule {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_NextBackupSchedule"]));
            }
            set {
                this["Config_Bkp_NextBackupSchedule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_LastBackupSchedule {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_LastBackupSchedule"]));
            }
            set {
                this["Config_Bkp_LastBackupSchedule"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_BackupStartDateTime {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_BackupStartDateTime"]));
            }
            set {
                this["Config_Bkp_BackupStartDateTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_LastBackupMaster {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_LastBackupMaster"]));
            }
            set {
                this["Config_Bkp_LastBackupMaster"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_LastRearrangingIndex {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_LastRearrangingIndex"]));
            }
            set {
                this["Config_Bkp_LastRearrangingIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_NextRearrangingIndex {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_NextRearrangingIndex"]));
            }
            set {
                this["Config_Bkp_NextRearrangingIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime Config_Bkp_NextDiskVerify {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_NextDiskVerify"]));
            }
            set {
                this["Config_Bkp_NextDiskVerify"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime Config_Bkp_DateLastUpload {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_DateLastUpload"]));
            }
            set {
                this["Config_Bkp_DateLastUpload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        public global::System.TimeSpan Config_Bkp_LifeTimeUpload {
            get {
                return ((global::System.TimeSpan)(this["Config_Bkp_LifeTimeUpload"]));
            }
            set {
                this["Config_Bkp_LifeTimeUpload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_ServerWsCloud {
            get {
                return ((string)(this["Config_Bkp_ServerWsCloud"]));
            }
            set {
                this["Config_Bkp_ServerWsCloud"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_MessageCustomerAuth {
            get {
                return ((string)(this["Config_Bkp_MessageCustomerAuth"]));
            }
            set {
                this["Config_Bkp_MessageCustomerAuth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/0001 12:00:00")]
        public global::System.DateTime Config_Bkp_MessageCustomerAuthDate {
            get {
                return ((global::System.DateTime)(this["Config_Bkp_MessageCustomerAuthDate"]));
            }
            set {
                this["Config_Bkp_MessageCustomerAuthDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_Bkp_MessageNextBackup {
            get {
                return ((string)(this["Config_Bkp_MessageNextBackup"]));
            }
            set {
                this["Config_Bkp_MessageNextBackup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_IsPathArqMortoCfg {
            get {
                return ((bool)(this["Config_Bkp_IsPathArqMortoCfg"]));
            }
            set {
                this["Config_Bkp_IsPathArqMortoCfg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_IsPathBackupCfg {
            get {
                return ((bool)(this["Config_Bkp_IsPathBackupCfg"]));
            }
            set {
                this["Config_Bkp_IsPathBackupCfg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_IsPathChuncksCfg {
            get {
                return ((bool)(this["Config_Bkp_IsPathChuncksCfg"]));
            }
            set {
                this["Config_Bkp_IsPathChuncksCfg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_IsPathTmpCfg {
            get {
                return ((bool)(this["Config_Bkp_IsPathTmpCfg"]));
            }
            set {
                this["Config_Bkp_IsPathTmpCfg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2147483647")]
        public int Config_Bkp_MaxServerMemory {
            get {
                return ((int)(this["Config_Bkp_MaxServerMemory"]));
            }
            set {
                this["Config_Bkp_MaxServerMemory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_Bkp_FreeMemory {
            get {
                return ((bool)(this["Config_Bkp_FreeMemory"]));
            }
            set {
                this["Config_Bkp_FreeMemory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.0.1")]
        public string Config_DigitalWallet_Tef_Ip {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_Ip"]));
            }
            set {
                this["Config_DigitalWallet_Tef_Ip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000")]
        public string Config_DigitalWallet_Tef_CodigoEmpresa {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_CodigoEmpresa"]));
            }
            set {
                this["Config_DigitalWallet_Tef_CodigoEmpresa"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("000001")]
        public string Config_DigitalWallet_Tef_Terminal {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_Terminal"]));
            }
            set {
                this["Config_DigitalWallet_Tef_Terminal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_DigitalWallet_Tef_IsPinpadVerificar {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsPinpadVerificar"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsPinpadVerificar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Config_DigitalWallet_Tef_IsPinpadQrCode {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsPinpadQrCode"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsPinpadQrCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AUTO_USB")]
        public string Config_DigitalWallet_Tef_PinpadPorta {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_PinpadPorta"]));
            }
            set {
                this["Config_DigitalWallet_Tef_PinpadPorta"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BeltaDex")]
        public string Config_DigitalWallet_Tef_Mensagem {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_Mensagem"]));
            }
            set {
                this["Config_DigitalWallet_Tef_Mensagem"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GSurfRSA Listener")]
        public string Config_DigitalWallet_Tef_NomeVpnServico {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_NomeVpnServico"]));
            }
            set {
                this["Config_DigitalWallet_Tef_NomeVpnServico"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_Tef_IsTLS {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsTLS"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsTLS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1111-2222-3333-4444")]
        public string Config_DigitalWallet_Tef_TokenRegistroTLS {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_TokenRegistroTLS"]));
            }
            set {
                this["Config_DigitalWallet_Tef_TokenRegistroTLS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Config_DigitalWallet_Tef_ProxyTLS {
            get {
                return ((string)(this["Config_DigitalWallet_Tef_ProxyTLS"]));
            }
            set {
                this["Config_DigitalWallet_Tef_ProxyTLS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_Tef_IsSaveLogCmd {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsSaveLogCmd"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsSaveLogCmd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_Tef_IsCapturarCPF {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsCapturarCPF"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsCapturarCPF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_IsPrintQuestionReceiptClient {
            get {
                return ((bool)(this["Config_DigitalWallet_IsPrintQuestionReceiptClient"]));
            }
            set {
                this["Config_DigitalWallet_IsPrintQuestionReceiptClient"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(FenteDex.Framework.Infra.SettingsManager))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Config_DigitalWallet_Tef_IsPermitirDigitarCartao {
            get {
                return ((bool)(this["Config_DigitalWallet_Tef_IsPermitirDigitarCartao"]));
            }
            set {
                this["Config_DigitalWallet_Tef_IsPermitirDigitarCartao"] = value;
            }
        }
    }
}
