/*
 * Three kinds coded 0 to 2; Carregamento is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum MdfeTipoPassagem
    {
        Carregamento = 0,
        Seguro = 1,
        Descarregamentos = 2
    }
}
