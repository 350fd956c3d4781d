/*
 * Enumerations choosing the explorer bar group and button icon for attribute-marked methods.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public enum ExplorerBarAttributeType
    {
        Tarefas,
        OutrasOpcoes,
        Detalhes
    }
    public enum ExplorerBarAttributeIcon
    {
        /// <summary>
        /// Non-None values are used as an image index minus one, so Edit selects image 0.
        /// </summary>
        None = 0,
        Edit = 1,
        Delete = 2,
        New = 3,
        Refresh = 4,
        Locked = 5,
        Opened = 6,
        Printer = 7,
        Save = 8,
        First = 9,
        Previous = 10,
        Next = 11,
        Last = 12
    }
}
