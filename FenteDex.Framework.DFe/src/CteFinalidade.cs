/*
 * Four purposes coded 0 to 3; Normal is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum CteFinalidade
    {
        Normal = 0,
        Complementar = 1,
        Anulacao = 2,
        Substituicao = 3
    }
}
