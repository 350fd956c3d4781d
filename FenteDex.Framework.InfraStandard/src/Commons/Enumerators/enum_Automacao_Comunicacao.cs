using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Automacao_Comunicacao
    {
        /// <summary>
        /// Descriptions hold display text; SERIAL is zero and thus the default.
        /// </summary>
        [Description("Serial")]
        SERIAL,
        [Description("Ethernet")]
        ETHERNET,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Serial")]
        COM = SERIAL,
        [Description("Serial")]
        Serial = SERIAL,
        [Description("Ethernet")]
        ETH = ETHERNET,
        [Description("Ethernet")]
        Ethernet = ETHERNET,
    }
}
