/*
 * Operation kinds numbered from 1, so the default value 0 matches none of them.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_Operations
    {
        Administrativo = 1,

        Venda = 2,

        Cancelamento = 3,

        GetInformationPinPad = 4,

        Recarga = 5,

        TransacoesPendentes = 6
    }
}
