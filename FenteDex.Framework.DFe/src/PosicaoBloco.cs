/*
 * Block placement, Topo or Base; Topo is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum PosicaoBloco
    {
        Topo,
        Base
    }
}
