/*
 * Selects one of four refresh button properties, valued 0 to 3 in declared order.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public enum ExplorerBarRefreshButtonPropertyEnum
    {
        Enable,
        Image,
        Text,
        Visible
    }
}
