/*
 * Three options with implicit values: Update 0, ClearStamp 1, Destroy 2.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Sync_InterfaceOptionsBD
    {
        Update,
        ClearStamp,
        Destroy
    }
}
