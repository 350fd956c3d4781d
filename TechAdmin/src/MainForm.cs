using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FenteDex.Admin.FrameworkAdmin.Library.UI;
using FenteDex.Admin.FrameworkAdmin.Library.UI.MainForm;
using FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.ContasAReceber;
using Syncfusion.Windows.Forms.Tools;

namespace FenteDex.Admin.TechAdmin
{
    /// <summary>
    /// The back office's main form (not in the first commit): a menu of MainMenuItemsEnum, the screens
    /// in tabs and the side panel (ExplorerBar) with the actions of the screen shown. The screens call
    /// back by reflection: InvokeUc (015 Base) and GetImageMenuItem (018 ExplorerBarSetup). Items
    /// whose screens are not in the tree (the FenteDex.Admin.Cadastros assembly and others) stay
    /// inactive.
    /// </summary>
    public class MainForm : Office2007RibbonForm
    {
        static readonly Dictionary<string, string> Groups = new Dictionary<string, string>
        {
            ["Cad"] = "Cadastros", ["Frota"] = "Frota", ["Rpt"] = "Relatórios", ["Trn"] = "Transações",
            ["Ser"] = "Serviços", ["Site"] = "Site", ["Sec"] = "Segurança"
        };

        /// <summary>The screens of the tree: a UserControl opens in a tab, a Form (the wizards) as a dialog.</summary>
        static readonly Dictionary<MainMenuItemsEnum, Func<Login, Control>> Screens = new Dictionary<MainMenuItemsEnum, Func<Login, Control>>
        {
            [MainMenuItemsEnum.Rpt_ER_Clientes_SoftwaresUtilizados] = login => new ListaSoftwaresUtilizados(),
            [MainMenuItemsEnum.Trn_CtasRec_WZTitulos_GerarTitulosMensais] = login => new WGeracaoTitulos(login),
            [MainMenuItemsEnum.Trn_CtasRec_WZTitulos_ArquivoRemessa] = login => new WArquivoRemessa_Auto(login),
            [MainMenuItemsEnum.Trn_CtasRec_WZTitulos_ArquivoRetorno] = login => new WConfirmacaoDeRegistroDeTitulos_Auto(login),
            [MainMenuItemsEnum.Trn_CtasRec_WZTitulos_BaixaAutomatica] = login => new WBaixaDeTitulos_Auto(login),
            [MainMenuItemsEnum.Trn_CtasRec_WZTitulos_BaixaManual] = login => new WBaixaDeTitulos(login),
        };

        readonly Login _login;
        readonly Dictionary<MainMenuItemsEnum, ToolStripMenuItem> _items = new Dictionary<MainMenuItemsEnum, ToolStripMenuItem>();
        readonly ExplorerBarSetup _explorerBarSetup = new ExplorerBarSetup();
        readonly MenuStrip menu = new MenuStrip();
        readonly TabControlAdv tabControlAdv1 = new TabControlAdv { Dock = DockStyle.Fill };
        readonly ExplorerBar explorerBar1 = new ExplorerBar { Dock = DockStyle.Left, Width = 200 };

        public MainForm(Login login)
        {
            _login = login;
            Text = "TechAdmin - " + login.UserName;
            Size = new Size(1024, 700);

            // ExplorerBarSetup indexes the groups by ExplorerBarGroupEnum and writes the details in
            // the first item of the third group.
            foreach (var group in new[] { "Tarefas", "Outras opções", "Detalhes" })
                explorerBar1.Groups.Add(new ExplorerBarGroupItem { Text = group });
            explorerBar1.Groups[2].SubItems.Add(new ButtonItem());

            foreach (MainMenuItemsEnum item in Enum.GetValues(typeof(MainMenuItemsEnum)))
            {
                var name = item.ToString();
                var prefix = name.Split('_')[0];
                if (!Groups.TryGetValue(prefix, out var groupText)) continue;
                var group = menu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(m => m.Text == groupText)
                            ?? (ToolStripMenuItem)menu.Items.Add(groupText);
                var menuItem = new ToolStripMenuItem(name.Substring(prefix.Length + 1).Replace('_', ' ')) { Tag = item, Enabled = Screens.ContainsKey(item) };
                menuItem.Click += (sender, e) => InvokeUc(item);
                group.DropDownItems.Add(menuItem);
                _items[item] = menuItem;
            }

            tabControlAdv1.SelectedIndexChanged += (sender, e) => ShowAttributes();
            Controls.Add(tabControlAdv1);
            Controls.Add(explorerBar1);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        /// <summary>Opens the screen of a menu item; items without a screen do nothing.</summary>
        public void InvokeUc(MainMenuItemsEnum item)
        {
            if (!Screens.TryGetValue(item, out var create))
                return;
            var screen = create(_login);
            if (screen is Form form)
                using (form)
                    form.ShowDialog(this);
            else
                ShowUc((UserControl)screen);
        }

        /// <summary>Shows a screen in its tab (a screen already open keeps its tab) with its actions in the side panel.</summary>
        public void ShowUc(UserControl uc)
        {
            new TabPageSetup().Show(uc, tabControlAdv1, out bool isNew);
            if (!isNew)
                uc.Dispose();
            ShowAttributes();
        }

        public Image GetImageMenuItem(MainMenuItemsEnum item) => _items.TryGetValue(item, out var menuItem) ? menuItem.Image : null;

        void ShowAttributes() =>
            _explorerBarSetup.ShowAttributes(tabControlAdv1.SelectedTab?.Controls.OfType<UserControl>().FirstOrDefault(), explorerBar1);
    }
}
