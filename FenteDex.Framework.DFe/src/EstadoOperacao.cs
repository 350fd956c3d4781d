/*
 * Operation block states coded 0 to 4, each carrying a System.ComponentModel Description with an
 * uppercase label; Desbloqueado is zero and thus the default.
 */
using System.ComponentModel;

namespace FenteDex.Framework.DFe
{
    public enum EstadoOperacao
    {
        [Description("DESBLOQUEADO")]
        Desbloqueado = 0,
        [Description("BLOQUEIO SEFAZ")]
        BloqueioSEFAZ = 1,
        [Description("BLOQUEIO CONTRIBUINTE")]
        BloqueioContribuinte = 2,
        [Description("BLOQUEIO AUTONOMO")]
        BloqueioAutonomo = 3,
        [Description("BLOQUEIO DESATIVAÇÃO")]
        BloqueioDesativacao = 4
    }
}
