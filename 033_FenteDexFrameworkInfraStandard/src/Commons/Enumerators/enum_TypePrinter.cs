using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Labels come from System.ComponentModel Description, not the DataAnnotations Display
    /// attribute.
    /// </summary>
    public enum enum_TypePrinter
    {
        [Description("USB RAW")]
        Usb_Raw = 0,

        [Description("Serial")]
        Serial = 1,

        [Description("Network")]
        Network = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Serial")]
        COM = Serial,
        [Description("USB RAW")]
        Driver = Usb_Raw,
        [Description("Network")]
        LAN = Network,
    }
}
