/*
 * Two-member enum with implicit values: Proprio is 0 and Terceiros is 1.
 */
namespace FenteDex.Framework.DFe.PAF
{
    public enum enum_Ippt
    {
        Proprio,
        Terceiros
    }
}
