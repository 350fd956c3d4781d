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
    }
}
