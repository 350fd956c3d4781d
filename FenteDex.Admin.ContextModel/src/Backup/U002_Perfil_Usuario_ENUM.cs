/*
 * Lists user profile levels numbered 1 to 4, each with a Description equal to its own name.
 */
using System.ComponentModel;

namespace FenteDex.Admin.ContextModel.Backup
{
    public enum U002_Perfil_Usuario_ENUM
    {
        [Description("Administrador")] Administrador = 1,
        [Description("Gerente")] Gerente = 2,
        [Description("Supervisor")] Supervisor = 3,
        [Description("Suporte")] Suporte = 4
    }
}
