/*
 * Two-member enum: Positivo is 0, so it is the default, and Negativo is 1.
 */
namespace FenteDex.Framework.DFe.PAF
{
    public enum enum_SituacaoEstoque
    {
        Positivo,
        Negativo
    }
}
