/*
 * Vehicle roles coded 1 and 2; zero, the default, names neither Tracao nor Reboque.
 */
namespace FenteDex.Framework.DFe
{
    public enum Modal_Rodoviario_Veiculo
    {
        Tracao = 1,

        Reboque = 2,
    };
}
