/*
 * Icon choices for explorer bar items, with None as 0, so a default-initialized value means no
 * icon.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public enum ExplorerBarIconEnum
    {
        None,
        Edit,
        Delete,
        New,
        Refresh,
        Locked,
        Opened,
        Printer,
        Save,
        First,
        Previous,
        Next,
        Last
    }
}
