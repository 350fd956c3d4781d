/*
 * Event data that names which edit-bar button was involved; the parameterless constructor leaves
 * Button at its default value.
 */
using System;

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    public class EditBarEventArgs : EventArgs
    {
        public EditBarEventArgs()
        {
        }

        public EditBarEventArgs(TsEditBarButtons button)
        {
            this.Button = button;
        }
        public TsEditBarButtons Button { get; private set; }
    }
}
