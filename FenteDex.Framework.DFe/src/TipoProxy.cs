/*
 * Three values 0 to 2 whose Description strings hold that digit; three more names alias them with
 * the same text.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum TipoProxy
    {
        [Description("0")]
        None,
        [Description("1")]
        ProxyConfiguracao,
        [Description("2")]
        ProxyTransparente,
        // Names used by the SAT screen.
        [Description("0")]
        NoProxy = None,
        /// <summary>
        /// Equal to ProxyConfiguracao (1), so either name gives the same stored value.
        /// </summary>
        [Description("1")]
        ComProxyConfigurado = ProxyConfiguracao,
        [Description("2")]
        ComProxyTransparente = ProxyTransparente
    }
}
