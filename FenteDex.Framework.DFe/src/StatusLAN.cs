/*
 * Two-state enum whose Description strings give the upper-case text for each member.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum StatusLan
    {
        [Description("CONECTADO")]
        Conectado,
        [Description("NÃO CONECTADO")]
        NaoConectado
    }
}
