/*
 * Show reuses the tab whose title matches the control's Tag, or creates a filling tab around the
 * control, then selects it and reports through IsNew which case happened. Tags starting with "**"
 * skip the search, so they always get a new tab titled without the "**".
 */
using System;
using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public class TabPageSetupNew
    {
        public void Show(UserControl uc, Syncfusion.Windows.Forms.Tools.TabControlAdv t, out bool IsNew)
        {
            TabPageAdv tabPage = SearchTabPage(uc, t);

            if (tabPage == null)
            {
                uc.Dock = DockStyle.Fill;
                uc.BackColor = System.Drawing.Color.Transparent;
                tabPage = new TabPageAdv(uc.Tag.ToString().Replace("**", string.Empty));
                tabPage.Controls.Add(uc);
                t.TabPages.Add(tabPage);
                IsNew = true;
            }
            else
            {
                IsNew = false;
            }


            t.SelectedTab = tabPage;

        }

        private TabPageAdv SearchTabPage(UserControl uc, Syncfusion.Windows.Forms.Tools.TabControlAdv t)
        {
            // A Tag of two characters or fewer is always searched, even "**" itself.
            if (uc.Tag.ToString().Length <= 2 || uc.Tag.ToString().Substring(0, 2) != "**")
            {
                foreach (TabPageAdv tabpage in t.TabPages)
                    if (tabpage.Text.Replace(" *", "") == uc.Tag.ToString())
                        return tabpage;
            }

            return null;
        }

    }
}
