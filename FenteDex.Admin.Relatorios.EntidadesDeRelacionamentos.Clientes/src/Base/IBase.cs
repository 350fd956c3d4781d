using System;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.FrameworkAdmin.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Tab;

namespace FenteDex.Admin.Relatorios.Base
{
    /// <summary>
    /// Base of the report screens: a bar on top, the report viewer beside the filter tabs, an error
    /// provider and the information panel texts. A screen loads its data in RefreshReportData, which
    /// F5 repeats on any control that SetEvents wired.
    /// </summary>
    public class IBase : UserControl
    {
        protected readonly CrystalReportViewer crystalReportViewer1 = new CrystalReportViewer { Dock = DockStyle.Fill };
        protected readonly UICommandBar bar1 = new UICommandBar { Dock = DockStyle.Fill };
        protected readonly SplitContainer splitContainer1 = new SplitContainer { Dock = DockStyle.Fill };
        protected readonly SplitContainer splitContainer2 = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        protected readonly UITab uiTab1 = new UITab { Dock = DockStyle.Fill };
        protected readonly ErrorProvider errorProvider1 = new ErrorProvider();
        protected readonly InfoPainelExtender infoPainelExtender1 = new InfoPainelExtender();

        public IBase()
        {
            splitContainer1.Panel1.Controls.Add(crystalReportViewer1);
            splitContainer1.Panel2.Controls.Add(uiTab1);
            splitContainer2.Panel1.Controls.Add(bar1);
            splitContainer2.Panel2.Controls.Add(splitContainer1);
            Controls.Add(splitContainer2);
        }

        public virtual void RefreshReportData() { }

        protected void SetEvents(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                control.KeyDown += (sender, e) => { if (e.KeyCode == Keys.F5) RefreshReportData(); };
                SetEvents(control.Controls);
            }
        }

        /// <summary>Shows the failure beside the viewer; the previous report stays in it.</summary>
        protected void SetError(Exception exception) =>
            errorProvider1.SetError(crystalReportViewer1, ErrorManager.GetFullErrorMessage(exception));
    }
}
