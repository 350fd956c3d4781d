/*
 * Vertical text alignment; field headers are drawn at Topo and numeric values at Base.
 */
namespace FenteDex.Framework.DFe
{
    public enum AlinhamentoVertical
    {
        Topo,
        Centro,
        Base
    }
}
