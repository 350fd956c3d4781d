/*
 * Printer connection kinds with explicit codes 0 to 2, each with a Description label.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_TypePrinter
    {
        [Description("USB RAW")]
        Usb_Raw = 0,

        [Description("Serial")]
        Serial = 1,

        [Description("Network")]
        Network = 2,
    }
}
