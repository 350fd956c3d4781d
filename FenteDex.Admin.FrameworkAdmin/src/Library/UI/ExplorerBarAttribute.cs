/*
 * An attribute placed on methods to describe an explorer-bar button: caption, group, icon, tooltip
 * and an associated main menu item. Every constructor funnels into SetAttribute, filling omitted
 * values with defaults. The caption doubles as the Key that ExplorerBarSetup uses to find the
 * marked method again when its button is clicked.
 */
using System;
using FenteDex.Admin.FrameworkAdmin.Library.UI.MainForm;

namespace FenteDex.Admin.FrameworkAdmin.Library.UI
{
    public class ExplorerBarAttribute : Attribute
    {
        #region [Propriedades]

        public string Caption { get; private set; } = string.Empty;
        public string Key { get; private set; } = null;
        
        public ExplorerBarGroupEnum Group { get; private set; }
        public ExplorerBarIconEnum Icon { get; private set; }
        public MainMenuItemsEnum MainFormMenuItemAssociation { get; private set; }
        public string ToolTip { get; private set; }
        #endregion


        #region [Construtor]
        /// <summary>
        /// With only a caption, the button goes to the OutrasOpcoes group with no icon, no tooltip
        /// and no menu association.
        /// </summary>
        public ExplorerBarAttribute(string caption) =>
            SetAttribute(caption, ExplorerBarGroupEnum.OutrasOpcoes, ExplorerBarIconEnum.None, "", MainMenuItemsEnum.None);

        /// <summary>
        /// Overloads with a group are told apart by the type of the third argument: a
        /// MainMenuItemsEnum picks this one, a string or nothing picks the tooltip overload.
        /// </summary>
        public ExplorerBarAttribute(string caption, ExplorerBarGroupEnum group, MainMenuItemsEnum itemMenuFormPrincipal) =>
            SetAttribute(caption, group, ExplorerBarIconEnum.None, "", itemMenuFormPrincipal);
        public ExplorerBarAttribute(string caption, ExplorerBarGroupEnum group, string tooltip = "") =>
            SetAttribute(caption, group, ExplorerBarIconEnum.None, tooltip, MainMenuItemsEnum.None);
        public ExplorerBarAttribute(string caption, ExplorerBarGroupEnum group, ExplorerBarIconEnum icon, string tooltip = "") =>
            SetAttribute(caption, group, icon, tooltip, MainMenuItemsEnum.None);        
        #endregion



        #region [Rotinas]

        private void SetAttribute(string caption, ExplorerBarGroupEnum group, ExplorerBarIconEnum icon, string tooltip, MainMenuItemsEnum mainFormMenuItem)
        {
            Caption = caption;
            Group = group;
            Icon = icon;
            // Key is always the caption, so two methods with equal captions end up sharing one
            // key.
            Key = caption;
            MainFormMenuItemAssociation = mainFormMenuItem;
            ToolTip = tooltip;
        }
        #endregion
    }
}
