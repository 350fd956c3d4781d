namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Ordinals from 0. BeltaDex is the default value.
    /// </summary>
    public enum enum_NotMappedEFCore
    {
        BeltaDex = 0,
        Sync_Portal = 1,
        Sync_Integration = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Default = BeltaDex,
        False = 3,
        None = 4,
        NotInitialize = 5,
        Service = 6,
        SynchExport = 7,
        SynchPS = 8,
        Update = 9,
        cf = 10,
        isToSynchronize = 11,
        readOnly = 12,
    }
}
