using DevComponents.DotNetBar;
using System.Windows.Forms;
namespace FenteDex.Admin.Bases.UC;

/// <summary>
///  Buttons keyboard shortcuts
/// </summary>
internal class ButtonsShortCuts
{
    /// <summary>
    /// any control thet has Text property (Buttons like this)
    /// </summary>
    public Control ControlObject { get; set; }

    /// <summary>
    /// the short cut key that will map for this button
    /// </summary>
    public eShortcut ShortCut { get; set; }
}
