/*
 * Three explorer bar group identifiers, valued 0 to 2 in declared order.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public enum ExplorerBarGroupEnum
    {
        Tarefas,
        OutrasOpcoes,
        Detalhes
    }
}
