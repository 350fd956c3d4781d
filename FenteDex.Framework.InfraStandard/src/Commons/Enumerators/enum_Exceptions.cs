/*
 * Numbers exception kinds from 0 to 5, with the generic Exception as the zero default.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Exceptions
    {
        Exception = 0,
        InvalidProgramException = 1,
        InvalidOperationException = 2,
        CommunicateSrvException = 3,
        DwException = 4,
        InvalidCastException = 5
    }
}
