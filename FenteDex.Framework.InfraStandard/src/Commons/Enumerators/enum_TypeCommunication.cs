/*
 * None is 2, so a value never set means BancoDados, not None.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_TypeCommunication
    {
        BancoDados = 0,
        WebService = 1,
        None = 2,
    }
}
