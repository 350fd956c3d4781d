/*
 * Designer that gives TSTextBox its smart-tag panel. It builds a collection holding one
 * TSTextBoxActionList on first request and reuses that same instance afterwards.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    internal class TSTextBoxActionListCollection : ControlDesigner
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new TSTextBoxActionList(this.Component));
                }

                return actionLists;
            }
        }

    }
}
