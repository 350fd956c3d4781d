// Stand-in for the Janus WinForms controls (not served by any registry) that the report screens use: the tab
// control and the command bar, over plain WinForms controls, with the designer's initialization interface.
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public class UITab : TabControl, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(false);
    }
}

namespace Janus.Windows.UI.CommandBars
{
    public class UICommandBar : ToolStrip, ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(false);
    }
}
