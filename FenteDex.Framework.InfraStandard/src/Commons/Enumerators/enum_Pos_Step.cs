/*
 * Ordered steps from 0 to 6. _002_Payment and _002_Cancel share a prefix but hold 2 and 3.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_Step
    {
        _000_None = 0,
        
        _001_Process = 1,

        _002_Payment = 2,

        _002_Cancel = 3,

        _003_CloseSale = 4,

        _004_Dfe = 5,

        _005_Finish = 6
    }
}
