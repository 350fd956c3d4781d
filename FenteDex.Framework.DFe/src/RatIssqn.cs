/*
 * Yes/no flag whose Description attributes hold the one-letter codes S and N.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum RatIssqn
    {
        [Description("S")]
        Sim,
        [Description("N")]
        Nao
    }
}
