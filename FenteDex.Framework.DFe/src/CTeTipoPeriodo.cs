/*
 * Period kinds coded 0 to 4; SemDefinicao is zero, so it is the default value.
 */
namespace FenteDex.Framework.DFe
{
    public enum CTeTipoPeriodo
    {
        SemDefinicao = 0,
        Na = 1,
        Ate = 2,
        Apartir = 3,
        NoPeriodo = 4
    }
}
