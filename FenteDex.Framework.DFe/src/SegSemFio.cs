/*
 * Wireless security modes whose Description strings hold each member's text form, for example
 * "WPA-PERSONAL" for WpaPersonal.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum SegSemFio
    {
        [Description("")]
        None,
        [Description("WEP")]
        Wep,
        [Description("WPA-PERSONAL")]
        WpaPersonal,
        [Description("WPA-ENTERPRISE")]
        WpaEnterprise
    }
}
