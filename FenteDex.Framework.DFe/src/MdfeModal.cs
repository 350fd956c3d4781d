/*
 * Modal codes 1 to 4, with the same names and numbers as CteModal's first four.
 */
namespace FenteDex.Framework.DFe
{
    public enum MdfeModal
    {
        Rodoviario = 1,
        Aereo = 2,
        Aquaviario = 3,
        Ferroviario = 4,
    }
}
