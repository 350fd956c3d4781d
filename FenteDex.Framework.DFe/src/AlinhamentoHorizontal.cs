/*
 * Horizontal text alignment; numeric fields right-align their content by default with Direita.
 */
namespace FenteDex.Framework.DFe
{
    public enum AlinhamentoHorizontal
    {
        Esquerda,
        Centro,
        Direita
    }
}
