namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Ordinals from 0. BeltaDex is the default value.
    /// </summary>
    public enum enum_NotMappedEFCore
    {
        BeltaDex = 0,
        Sync_Portal = 1,
        Sync_Integration = 2
    }
}
