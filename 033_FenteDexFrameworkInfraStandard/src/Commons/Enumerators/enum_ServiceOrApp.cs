using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_ServiceOrApp
    {
        /// <summary>
        /// Services take values 0 to 9 and apps take 10 to 12. Description holds a short name for
        /// each.
        /// </summary>
        [Description("Service")]
        Service = 0,

        [Description("DFe")]
        Service_DFe = 1,

        [Description("SuperManager")]
        Service_SuperManager = 2,

        [Description("Update")]
        Service_Update = 3,

        [Description("TankMonitor")]
        Service_TankMonitor = 4,

        [Description("Boleto")]
        Service_Boleto = 5,

        [Description("PosCard")]
        Service_PosCard = 6,

        [Description("Sync")]
        Service_Sync = 7,

        [Description("Backup")]
        Service_Backup = 8,

        [Description("Mobile")]
        Service_Mobile = 9,


        /// <summary>
        /// App starts the app range at 10. Any new service must stay below it.
        /// </summary>
        [Description("App")]
        App = 10,

        [Description("DigitalWalletClient")]
        App_DigitalWalletClient = 11,

        [Description("SatClient")]
        App_Sat = 12,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Service")]
        SERVICE = Service,
        [Description("Service")]
        Services = Service,
        [Description("Service")]
        sService = Service,
        [Description("Service")]
        Server = Service,
        [Description("Service")]
        TsService = Service,
        [Description("DFe")]
        DFE = Service_DFe,
        [Description("DFe")]
        DFe = Service_DFe,
        [Description("DFe")]
        SV_DFe = Service_DFe,
        [Description("DFe")]
        ServiceDfeCommunication = Service_DFe,
        [Description("DFe")]
        SrvDFeCommunication = Service_DFe,
        [Description("DFe")]
        Timer_DFe = Service_DFe,
        [Description("SuperManager")]
        SV_SuperManager = Service_SuperManager,
        [Description("SuperManager")]
        MaxSupervisor = Service_SuperManager,
        [Description("TankMonitor")]
        SV_TankMonitor = Service_TankMonitor,
        [Description("TankMonitor")]
        TankManager = Service_TankMonitor,
        [Description("Boleto")]
        SV_Boleto = Service_Boleto,
        [Description("Update")]
        SV_UpdateService = Service_Update,
        [Description("Sync")]
        Sincronizador = Service_Sync,
        [Description("Sync")]
        SyncService = Service_Sync,
        [Description("Backup")]
        BKP = Service_Backup,
        [Description("Backup")]
        Backup = Service_Backup,
        [Description("Backup")]
        BackupManager = Service_Backup,
        [Description("Backup")]
        SV_BackupManager = Service_Backup,
        [Description("Backup")]
        SrvBackupManager = Service_Backup,
        [Description("Backup")]
        ServiceBkpDB = Service_Backup,
        [Description("Backup")]
        ServicesBackup = Service_Backup,
        [Description("Backup")]
        FenteDex_BancoDeDados = Service_Backup,
        [Description("Mobile")]
        Mobile = Service_Mobile,
        [Description("App")]
        APP = App,
        [Description("App")]
        Aplicativo = App,
        [Description("App")]
        AppWindow = App,
        [Description("DigitalWalletClient")]
        DigitalWallet = App_DigitalWalletClient,
        [Description("DigitalWalletClient")]
        DigitalWalletClient = App_DigitalWalletClient,
        [Description("DigitalWalletClient")]
        Dw = App_DigitalWalletClient,
        [Description("DigitalWalletClient")]
        CLIENT = App_DigitalWalletClient,
        [Description("DigitalWalletClient")]
        Tef = App_DigitalWalletClient,
        [Description("FenteDex")]
        FenteDex = 13,
        [Description("Macro")]
        Macro = 14,
        [Description("PDV")]
        PDV = 15,
        [Description("AppBackup")]
        AppBackup = 16,
        [Description("All")]
        All = 17,
        [Description("nenhum")]
        nenhum = 18,
        [Description("WorkerService")]
        WorkerService = 19,
        [Description("FenteDex")]
        WINDOW = FenteDex,
        [Description("AppBackup")]
        BackupApp = AppBackup,
    }
}
