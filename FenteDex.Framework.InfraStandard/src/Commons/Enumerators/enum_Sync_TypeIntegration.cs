/*
 * Export is 0 and Import is implicitly 1. Each member's Description attribute holds its display
 * label.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Sync_TypeIntegration
    {
        [Description("Exportação")]
        Export = 0,
        [Description("Importação")]
        Import,
    }
}
