/*
 * Output choices for a report, with Print as the default 0.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_ReportAction
    {
        Print = 0,

        PrintClient = 1,

        SendEmail = 2
    }
}
