/*
 * Entity codes skip 1 and 2, so only 0, 3 and 4 have names.
 */
namespace FenteDex.Framework.DFe
{
    public enum CteEntidades
    {
        Remetente = 0,
        Destinatario = 3,
        Outros = 4
    }
}
