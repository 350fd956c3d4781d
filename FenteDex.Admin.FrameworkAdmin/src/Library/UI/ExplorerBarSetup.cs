/*
 * Fills an ExplorerBar with buttons built from ExplorerBarAttribute marks on the public methods of
 * a UserControl, and runs the marked method when its button is clicked. ShowAttributes clears the
 * bar, then for each attribute builds a button, adds it to the group whose index equals the
 * attribute's Group value, and records the method under the attribute's Key. Finally, groups are
 * expanded or collapsed by content. The key-to-method dictionary and the current control persist
 * between calls, so a click invokes the method on the control from the latest ShowAttributes call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public class ExplorerBarSetup
    {

        /// <summary>
        /// Maps each attribute Key to the first method registered under it; a fresh dictionary is
        /// built for each non-null control.
        /// </summary>
        private Dictionary<string, MethodInfo> myDictionary { get; set; }


        private UserControl UC { get; set; }



        
        #region [Rotinas]
        public void ShowAttributes(UserControl uc, ExplorerBar eb)
        {
            ResetGroupItens(eb);

            UC = uc;

            if (uc != null)
            {
                //Pega métodos da UC
                MethodInfo[] methods = uc.GetType().GetMethods();
                myDictionary = new Dictionary<string, MethodInfo>();



                foreach (var method in methods)
                {
                    // Passing false ignores attributes inherited from overridden methods.
                    foreach (ExplorerBarAttribute attributes in method.GetCustomAttributes(typeof(ExplorerBarAttribute), false))
                    {
                        ButtonItem btn = CreateNewButton(eb, attributes);

                        //Carrega novo ítem na barra
                        PublishButton(eb, attributes, btn);

                        SaveMethod(attributes.Key, method);
                    }
                }
            }

            //Esconde grupos vazios
            CollapseOrExpandGroups(eb);
        }


        private void PublishButton(ExplorerBar eb, ExplorerBarAttribute attributes, ButtonItem btn)
        {
            bool will_add_button = true;

            // The Group enum's numeric value is used directly as the index into eb.Groups.
            int i_group = (int)attributes.Group;

            foreach (ButtonItem itens in eb.Groups[i_group].SubItems)
            {
                // Tags are compared after ToUpper, so captions "Save" and "SAVE" yield a single
                // button in that group.
                if (btn.Tag.ToString().ToUpper() == itens.Tag.ToString().ToUpper())
                {
                    will_add_button = false;
                    break;
                }
            }

            if (will_add_button)
                eb.Groups[i_group].SubItems.Add(btn);
        }


        private ButtonItem CreateNewButton(ExplorerBar eb, ExplorerBarAttribute attributes)
        {
            ButtonItem btn = new ButtonItem()
            {
                ButtonStyle = eButtonStyle.ImageAndText,
            };

            btn.Cursor = eb.Groups[(int)attributes.Group].Cursor;
            btn.Image = attributes.MainFormMenuItemAssociation == MainForm.MainMenuItemsEnum.None ? null : GetImage(eb, attributes.MainFormMenuItemAssociation);
            btn.ImageFixedSize = new System.Drawing.Size(16, 15);

            // Icon values are shifted down by one to an image-list index, e.g. an icon whose value
            // is 3 uses index 2; None becomes -1.
            btn.ImageIndex = attributes.Icon == ExplorerBarIconEnum.None ? -1 : (int)(attributes.Icon - 1);

            btn.Tag = attributes.Key;
            btn.Text = attributes.Caption;
            btn.Tooltip = attributes.ToolTip;

            btn.Click += ButtonItem_Click;

            return btn;
        }


        private Image GetImage(ExplorerBar eb, MainForm.MainMenuItemsEnum menuItem)
        {
            var mainForm = this.GetMainForm(eb.Parent);

            // Uses reflection to call GetImageMenuItem on the ribbon form above the bar, passing
            // the menu item; with no such form found, the result is null and the button gets no
            // image.
            object image = mainForm?.GetType().InvokeMember("GetImageMenuItem", System.Reflection.BindingFlags.InvokeMethod, null, mainForm, new object[] { menuItem });
            return (Image)image;
        }

        /// <summary>
        /// Walks up the parent chain recursively and returns the first Office2007RibbonForm, or
        /// null once the top is passed.
        /// </summary>
        private Control GetMainForm(Control parent)
        {
            if (parent == null)
                return null;

            if (parent is DevComponents.DotNetBar.Office2007RibbonForm)
                return parent;
            else
                return this.GetMainForm(parent.Parent);

        }


        private void CollapseOrExpandGroups(ExplorerBar eb)
        {
            // Groups 0 and 1 expand only when they received buttons; group 2 expands when its
            // first item has text.
            eb.Groups[0].Expanded = eb.Groups[0].SubItems.Count > 0;
            eb.Groups[1].Expanded = eb.Groups[1].SubItems.Count > 0;
            eb.Groups[2].Expanded = !string.IsNullOrEmpty(eb.Groups[2].SubItems[0].Text);
        }


        private void ButtonItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the attribute Key, linking the click back to the method saved under
            // that key.
            InvokeMethod(((ButtonItem)sender).Tag?.ToString());
        }


        private void InvokeMethod(string key)
        {
            // Keys absent from the dictionary make the click do nothing.
            if (myDictionary != null &&
                    myDictionary.Count > 0 &&
                     myDictionary.ContainsKey(key))
            {
                myDictionary.TryGetValue(key, out MethodInfo method);
                // Invoked on UC with an empty argument array, which suits only methods without
                // parameters.
                method.Invoke(UC, new object[] { });
            }
        }


        private void SaveMethod(string key, MethodInfo method)
        {
            // When several methods share a key, the first one found keeps it.
            if (!myDictionary.ContainsKey(key))
                myDictionary.Add(key, method);
        }


        private void ResetGroupItens(ExplorerBar eb)
        {
            // Clearing is skipped when the bar has no groups; otherwise groups 0 and 1 lose their
            // buttons and the first item of group 2 gets empty text.
            if (eb.Groups.Count > 0)
            {
                eb.Groups[0].SubItems.Clear();
                eb.Groups[1].SubItems.Clear();
                eb.Groups[2].SubItems[0].Text = "";
            }
        }
        #endregion
    }
}
