/*
 * ShowAttributes empties the ExplorerBar, then reflects over the UserControl's public methods and
 * adds one button per ExplorerBarAttribute to the group indexed by its Tipo. It records
 * label-to-method pairs for the click handler, which invokes the matching method on the stored
 * control. Groups expand only when they have content.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public class ExplorerBarSetup2
    {
        private Dictionary<string, MethodInfo> myDictionary { get; set; }
        private UserControl userControl { get; set; }

        /// <summary>
        /// The sender's string form is used as the dictionary key, so it must equal the attribute
        /// label for a method to run.
        /// </summary>
        private void ButtonItem_Click(object sender, EventArgs e)
        {
            this.InvokeMethod(sender.ToString());
        }
        private void InvokeMethod(string key)
        {
            // Does nothing before the first ShowAttributes call, or when no label matches.
            if (this.myDictionary != null && this.myDictionary.Count > 0 && this.myDictionary.ContainsKey(key))
            {
                MethodInfo methodInfo;
                this.myDictionary.TryGetValue(key, out methodInfo);
                // Passes an empty argument array to the control last given to ShowAttributes.
                methodInfo.Invoke(this.userControl, new object[] { });
            }
        }
        private void ResetExplorerBarItens(ExplorerBar eb)
        {
            // Expects at least three groups; the third keeps its first subitem and only has its
            // text blanked.
            if (eb.Groups.Count > 0)
            {
                eb.Groups[0].SubItems.Clear();
                eb.Groups[1].SubItems.Clear();
                eb.Groups[2].SubItems[0].Text = "";
            }
        }
        public void ShowAttributes(UserControl uc, ExplorerBar eb)
        {
            this.ResetExplorerBarItens(eb);
            this.userControl = uc;
            if (uc != null)
            {
                MethodInfo[] metodos = uc.GetType().GetMethods();

                this.myDictionary = new Dictionary<string, MethodInfo>();
                foreach (MethodInfo metodo in metodos)
                {
                    foreach (ExplorerBarAttribute explorerBarAtt in metodo.GetCustomAttributes(typeof(ExplorerBarAttribute), false))
                    {
                        ButtonItem buttonItem = new ButtonItem() { ButtonStyle = eButtonStyle.ImageAndText };

                        buttonItem.Cursor = eb.Groups[(int)explorerBarAtt.Tipo].Cursor;
                        // Icon None gives -1 (no image); other values shift down by one, so Save
                        // (8) uses image 7.
                        buttonItem.ImageIndex = explorerBarAtt.Icon == ExplorerBarAttributeIcon.None ? -1 : (int)explorerBarAtt.Icon - 1;
                        buttonItem.Text = explorerBarAtt.Rotulo;
                        buttonItem.Tooltip = explorerBarAtt.ToolTipText == null ? string.Empty : explorerBarAtt.ToolTipText;

                        buttonItem.Click += this.ButtonItem_Click;

                        eb.Groups[(int)explorerBarAtt.Tipo].SubItems.Add(buttonItem);

                        // With a duplicate label a button is still added, but every such button
                        // runs the first method recorded.
                        if (!this.myDictionary.ContainsKey(explorerBarAtt.Rotulo))
                            this.myDictionary.Add(explorerBarAtt.Rotulo, metodo);
                    }
                }
            }

            eb.Groups[0].Expanded = eb.Groups[0].SubItems.Count > 0;
            eb.Groups[1].Expanded = eb.Groups[1].SubItems.Count > 0;
            eb.Groups[2].Expanded = !string.IsNullOrEmpty(eb.Groups[2].SubItems[0].Text);
        }
    }
}
