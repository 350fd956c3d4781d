/*
 * Battery levels ordered Alto, Medio, Baixo, so higher numbers mean lower levels.
 */
namespace FenteDex.Framework.DFe
{
    public enum NivelBateria
    {
        Alto,
        Medio,
        Baixo
    }
}
