/*
 * Each Description string repeats its member's implicit value: "0" for Normal and "1" for
 * SimplesNacional.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.DFe
{
    public enum RegTrib
    {
        [System.ComponentModel.Description("0")]
        Normal,
        [System.ComponentModel.Description("1")]
        SimplesNacional
    }
}
