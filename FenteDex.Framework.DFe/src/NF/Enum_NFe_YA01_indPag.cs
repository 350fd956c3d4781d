/*
 * Two-member enum with implicit values: Vista is 0 and Prazo is 1.
 */
namespace FenteDex.Framework.DFe.NF
{
    public enum Enum_NFe_YA01_indPag
    {
        Vista,
        Prazo
    }
}
