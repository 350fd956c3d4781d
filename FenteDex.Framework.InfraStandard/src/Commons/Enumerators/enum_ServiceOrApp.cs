/*
 * Identifies a service or application, each labelled by a Description. Service_ members take
 * values 0 to 9 and App members 10 to 12, and their labels drop the prefix, as Service_DFe shows
 * DFe.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_ServiceOrApp
    {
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
        /// App, at 10, heads the application group; App_Sat's label is SatClient, not Sat.
        /// </summary>
        [Description("App")]
        App = 10,

        [Description("DigitalWalletClient")]
        App_DigitalWalletClient = 11,

        [Description("SatClient")]
        App_Sat = 12,

        // Names used by the callers, as new values after the existing ones.
        [Description("FenteDex")]
        FenteDex = 13,
        /// <summary>
        /// Members from FenteDex on, 13 to 19, follow neither prefix pattern. nenhum, at 18, is not
        /// the zero default; Service is.
        /// </summary>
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
    }
}
