// Stand-in for DevComponents.DotNetBar (the outside WinForms suite is not served): the forms, buttons,
// explorer bar and group panel members the back office calls, over plain WinForms controls. Styles are kept
// as set and do not change the drawing.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2007, StyleManagerControlled }
    public enum eButtonColor { OrangeWithBackground }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eCornerType { Square, Rounded }
    public enum eStyleBorderType { None, Solid, Etched }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eShortcut
    {
        None = 0,
        F2 = Keys.F2, F5 = Keys.F5, Ins = Keys.Insert,
        Ctrl1 = Keys.Control | Keys.D1, Ctrl2 = Keys.Control | Keys.D2, CtrlA = Keys.Control | Keys.A,
        CtrlDel = Keys.Control | Keys.Delete, CtrlP = Keys.Control | Keys.P, CtrlQ = Keys.Control | Keys.Q
    }

    public class Office2007Form : Form
    {
        public bool EnableGlass { get; set; }

        /// <summary>A ButtonX shortcut of this form presses the button.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (var button in Buttons(this))
                if (button.Enabled && button.Visible && button.Shortcuts.Contains((eShortcut)keyData))
                {
                    button.PerformClick();
                    return true;
                }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal static IEnumerable<ButtonX> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is ButtonX b) yield return b;
                foreach (var inner in Buttons(c)) yield return inner;
            }
        }
    }

    public class Office2007RibbonForm : Office2007Form { }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        /// <summary>
        /// The tooltip text is only stored, unlike DotNetBar, which shows it when the pointer rests
        /// on the button.
        /// </summary>
        public string Tooltip { get; set; }
        public List<eShortcut> Shortcuts { get; } = new List<eShortcut>();
    }

    public class ButtonItem : System.ComponentModel.Component
    {
        public event System.EventHandler Click;
        public eButtonStyle ButtonStyle { get; set; }
        public Cursor Cursor { get; set; }
        public Image Image { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Tag { get; set; }
        public string Text { get; set; }
        public string Tooltip { get; set; }
        public void RaiseClick() => Click?.Invoke(this, System.EventArgs.Empty);
    }

    public class ExplorerBarGroupItem
    {
        public Cursor Cursor { get; set; } = Cursors.Hand;
        public bool Expanded { get; set; }
        public string Text { get; set; }
        public List<ButtonItem> SubItems { get; } = new List<ButtonItem>();
    }

    /// <summary>
    /// The groups and their items are only held in lists and never drawn, unlike the DotNetBar
    /// explorer bar, so nothing here can be clicked and a ButtonItem's Click fires only through
    /// RaiseClick.
    /// </summary>
    public class ExplorerBar : Control
    {
        public List<ExplorerBarGroupItem> Groups { get; } = new List<ExplorerBarGroupItem>();
    }

    public class ElementStyle
    {
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class GroupPanel : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }
}
