/*
 * Two administrative functions, 0 and 1, whose Description labels repeat the member names.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_FuncoesAdm
    {
        [Description("Reimpressão")]
        Reimpressão = 0,

        [Description("Cancelamento")]
        Cancelamento = 1
    }
}
