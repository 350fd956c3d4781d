/*
 * Addressing modes whose Description strings give each one's text; IPFixo is an alias with IPFIX's
 * value 2, so both names give the same value.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum TipoLan
    {
        [Description("DHCP")]
        DHCP,
        [Description("PPPoE")]
        PPPoE,
        [Description("IPFIX")]
        IPFIX,
        // Name used by the SAT screen.
        [Description("IPFIX")]
        IPFixo = IPFIX,
    }
}
