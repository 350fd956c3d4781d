/*
 * Numbers the log categories from 1 to 5; no member is zero.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DFe_IdLog
    {
        Geral = 1,
        Eventos = 2,
        Outros = 3,
        Status = 4,
        Autorizacoes = 5
    }
}
