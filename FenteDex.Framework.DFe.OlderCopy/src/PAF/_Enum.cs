/*
 * Two-valued enums whose zero members, Proprio and Positivo, are their defaults.
 */
namespace FenteDex.Framework.DFe.PAF
{
    public enum enum_Ippt
    {
        Proprio = 0,
        Terceiros = 1
    }
    public enum enum_SituacaoEstoque
    {
        Positivo = 0,
        Negativo = 1
    }
}
