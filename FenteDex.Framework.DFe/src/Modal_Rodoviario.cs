/*
 * Road modal item kinds coded 0 to 3; Ciot is zero and thus the default.
 */
namespace FenteDex.Framework.DFe
{
    public enum Modal_Rodoviario
    {
        Ciot = 0,
        ValePedagio = 1,
        Contratante = 2,
        Veiculo = 3,
    }
}
