using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Lan is described as "ETHE", not as its member name.
    /// </summary>
    public enum TipoInterface
    {
        [Description("ETHE")]
        Lan,
        [Description("WIFI")]
        Wifi,
        // Name used by the SAT screen.
        [Description("ETHE")]
        Ethernet = Lan
    }
}
