/*
 * Shows a UserControl inside a TabControlAdv, reusing a tab whose text matches the control's Tag
 * or adding a new tab that the control fills. The tab is then selected, and IsNew reports whether
 * it was created. A Tag longer than two characters that starts with "**" skips the search, so such
 * a control opens a new tab each time.
 */
using Syncfusion.Windows.Forms.Tools;
using System.Drawing;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public class TabPageSetup
    {
        public void Show(UserControl uc, TabControlAdv t, out bool IsNew)
        {
            TabPageAdv tp = SearchTabPage(uc, t);
            if (tp == null)
            {
                uc.Dock = DockStyle.Fill;
                uc.BackColor = Color.Transparent;

                // Every "**" is removed from the Tag for the title, e.g. "**Orders" gives
                // "Orders".
                tp = new TabPageAdv(uc.Tag.ToString().Replace("**", string.Empty));
                tp.Controls.Add(uc);

                t.TabPages.Add(tp);

                IsNew = true;
            }
            else
                IsNew = false;

            t.SelectedTab = tp;
        }


        /// <summary>
        /// Se mandar a String "**" no Tag da UC, não faz a procura.
        /// </summary>
        private TabPageAdv SearchTabPage(UserControl uc, TabControlAdv t)
        {
            if (uc.Tag.ToString().Length <= 2 || uc.Tag.ToString().Substring(0, 2) != "**")
            {
                //Encontrado dentro do TabControl analisando por nome
                foreach (TabPageAdv tp in t.TabPages)
                    if (tp.Text.Replace(" *", "") == uc.Tag.ToString())
                        return tp;

            }
            return null;
        }
    }
}
