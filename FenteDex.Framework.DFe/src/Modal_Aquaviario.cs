/*
 * Waterway modal item kinds coded 0 to 4; TerminalCarregamento is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum Modal_Aquaviario
    {
        TerminalCarregamento = 0,
        TerminalDescarregamento = 1,
        UnidadeCarga = 2,
        UnidadeTransporte = 3,
        ComboioEmbarcacao = 4,
    }
}
