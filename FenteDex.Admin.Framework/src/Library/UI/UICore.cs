/*
 * Fills a Janus explorer bar with items taken from attributes on a user control's public methods,
 * runs the method behind an item label, and shows user controls in pages of a Janus tab control.
 * ShowAttributes reflects over the control and adds one item per attribute to group 0, 1 or 2
 * according to the attribute type. It also stores label-to-method pairs in a static map.
 * InvokeMethod reads that map, so it works only after ShowAttributes has run for a control of the
 * same type. TabPageSetup brings forward the existing page whose title matches the control's Tag,
 * or else creates one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.ExplorerBar;
using Janus.Windows.UI.Tab;

namespace FenteDex.Admin.Framework.Library.UI
{
    /// <summary>
    ///     Definição dos Atributos para o Explorer Bar
    /// </summary>
    #region ExplorerBarSetup

    public static class ExplorerBarSetup
    {
        #region Local variable(s)
        /// <summary>
        /// Maps item labels to methods. ShowAttributes replaces it with a new map for each non-null
        /// control, and InvokeMethod reads it.
        /// </summary>
        private static Dictionary<string, MethodInfo> _myDictionary;
        #endregion

        #region Private Methods
        private static void ResetExplorerBarItens(ExplorerBar eb)
        {
            foreach (ExplorerBarGroup g in eb.Groups)
                g.Items.Clear();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Calls the method registered under key on uc with no arguments. An unknown key, or a map
        /// that was never filled, does nothing.
        /// </summary>
        public static void InvokeMethod(UserControl uc, string key)
        {
            if (_myDictionary != null && _myDictionary.Count > 0)
                if (_myDictionary.ContainsKey(key))
                {
                    MethodInfo method;
                    _myDictionary.TryGetValue(key, out method);

                    method.Invoke(uc, new object[] { });
                }
        }

        /// <summary>
        /// A null control clears every group and leaves the label map from the previous call in
        /// place. Otherwise each attribute on a public method of uc becomes one item. Detalhes
        /// items are labels and the other types are buttons.
        /// </summary>
        public static void ShowAttributes(UserControl uc, ExplorerBar eb)
        {
            if (uc == null)
                ResetExplorerBarItens(eb);
            else
            {
                var methods = uc.GetType().GetMethods();
                _myDictionary = new Dictionary<string, MethodInfo>();

                ResetExplorerBarItens(eb);

                foreach (MethodInfo m in methods)
                {
                    foreach (ExplorerBarAttribute n in m.GetCustomAttributes(typeof(ExplorerBarAttribute), false))
                    {
                        var item = new ExplorerBarItem(n.Rotulo, n.Tipo == ExplorerBarAttributeType.Detalhes ? ItemType.ItemLabel : ItemType.Button);
                        item.Cursor = eb.Groups[0].Cursor;

                        // The image index is the icon's enum value minus one, so an icon whose
                        // value is 1 uses image 0.
                        if (n.Icon != ExplorerBarAttributeIcon.None)
                            item.ImageIndex = (int)n.Icon - 1;

                        if (n.ToolTipText != null)
                            item.ToolTipText = n.ToolTipText;

                        // Tarefas goes to group 0, OutrasOpcoes to group 1 and every other type to
                        // group 2, so the bar needs at least three groups.
                        eb.Groups[n.Tipo == ExplorerBarAttributeType.Tarefas ? 0 : (n.Tipo == ExplorerBarAttributeType.OutrasOpcoes) ? 1 : 2].Items.Add(item);
                        // When two attributes share a label, both items are shown, but only the
                        // first method found is registered.
                        if (!_myDictionary.ContainsKey(n.Rotulo))
                            _myDictionary.Add(n.Rotulo, m);
                    }
                }
            }

            // Each group is expanded only when it has items, so an empty group, or every group
            // after a null control, is collapsed.
            eb.Groups[2].Expanded = eb.Groups[2].Items.Count > 0;
            eb.Groups[1].Expanded = eb.Groups[1].Items.Count > 0;
            eb.Groups[0].Expanded = eb.Groups[0].Items.Count > 0;
        }
        #endregion
    }

    /// <summary>
    /// Marks a public parameterless method to appear in the explorer bar under Rotulo. The type
    /// defaults to Tarefas and the icon to None when they are not given.
    /// </summary>
    public class ExplorerBarAttribute : Attribute
    {
        #region Local variable(s)
        private string _rotulo = "";
        #endregion

        #region Private Methods
        private void SetExplorerBarAttributes(string rotulo, ExplorerBarAttributeType tipo, ExplorerBarAttributeIcon icon, string toolTipText = null)
        {
            _rotulo = rotulo;
            Tipo = tipo;
            Icon = icon;
            ToolTipText = toolTipText;
        }
        #endregion

        #region Public Methods
        public ExplorerBarAttribute(string rotulo, string tooltipText = null)
        {
            SetExplorerBarAttributes(rotulo, ExplorerBarAttributeType.Tarefas, ExplorerBarAttributeIcon.None, tooltipText);
        }

        public ExplorerBarAttribute(string rotulo, ExplorerBarAttributeType tipo, string tooltipText = null)
        {
            SetExplorerBarAttributes(rotulo, tipo, ExplorerBarAttributeIcon.None, tooltipText);
        }

        public ExplorerBarAttribute(string rotulo, ExplorerBarAttributeType tipo, ExplorerBarAttributeIcon icon, string tooltipText = null)
        {
            SetExplorerBarAttributes(rotulo, tipo, icon, tooltipText);
        }
        #endregion

        #region Public Properties
        public string Rotulo
        {
            get { return _rotulo; }
        }

        public string ToolTipText { get; private set; }

        public ExplorerBarAttributeType Tipo { get; private set; }

        public ExplorerBarAttributeIcon Icon { get; private set; }
        #endregion
    }
    #endregion

    /// <summary>
    /// Shows a user control in its own tab page. Both Show overloads do the same thing.
    /// </summary>
    public static class TabPageSetup
    {
        public static void Show(UserControl uc, UITab t)
        {
            ShowTp(uc, t);
        }

        public static void Show(UserControl uc, UITab t, ExplorerBar eb)
        {
            ShowTp(uc, t);
        }

        /// <summary>
        /// The control's Tag must be non-null. A new page is titled with the Tag minus any "**",
        /// and the control fills the page with a transparent background. Found or new, the page
        /// becomes the selected tab.
        /// </summary>
        private static void ShowTp(UserControl uc, UITab t)
        {
            UITabPage tp = SearchTabPage(uc, t);

            if (tp == null)
            {
                uc.Dock = DockStyle.Fill;
                uc.BackColor = System.Drawing.Color.Transparent;

                tp = new UITabPage(uc.Tag.ToString().Replace("**", string.Empty));
                tp.Controls.Add(uc);
                t.TabPages.Add(tp);
            }
            t.SelectedTab = tp;
        }

        /// <summary>
        /// A Tag longer than two characters that starts with "**" skips the search, so each call
        /// opens a new page. Otherwise a page matches when its title, with every " *" removed,
        /// equals the Tag.
        /// </summary>
        private static UITabPage SearchTabPage(UserControl uc, UITab t)
        {
            if (uc.Tag.ToString().Length <= 2 || uc.Tag.ToString().Substring(0, 2) != "**")
                foreach (UITabPage tp in t.TabPages)
                    if (tp.Text.Replace(" *", "") == uc.Tag.ToString())
                        return tp;

            return null;
        }
    }
}
