/*
 * Seeds an administrator and a client using two software products, logs in through the Login
 * dialog's private controls, then opens MainForm and walks its menu. It checks the clients x
 * software report tab and its Crystal data rows, a receivables wizard closed by a timer, and a
 * grid screen whose explorer-bar action reselects the report tab. The nested Softwares class
 * supplies that screen, and its ExplorerBar attribute is what fills the Tarefas group.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using DevComponents.DotNetBar;
using FenteDex.Admin.Bases.UC.Grid;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.UI;
using FenteDex.Admin.FrameworkAdmin.Library.UI.MainForm;
using FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes;
using FenteDex.Admin.Security;
using FenteDex.Admin.Transacoes.ContasAReceber;
using FenteDex.Tests;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace FenteDex.Admin.TechAdmin.Tests
{
    /// <summary>
    /// The back office's start (runs under xvfb): the login, then the main form; its menu opens the
    /// clients x software report over the view of the schema script and a receivables wizard, and an
    /// explorer-bar action of a screen reaches the main form's InvokeUc.
    /// </summary>
    public class StartTests : IClassFixture<TechAdminDb>
    {
        /// <summary>A grid screen as the Cadastros assembly writes them, with an action that opens a menu item.</summary>
        public class Softwares : Base
        {
            /// <summary>
            /// Column 0 of the query is the key, and the Tag becomes the tab text checked after
            /// ShowUc.
            /// </summary>
            public Softwares()
            {
                columnPKId = 0;
                query = "SELECT C006_ID, C006_Descricao FROM C006_SoftwaresComercializados";
                Tag = "Softwares";
            }

            /// <summary>
            /// The attribute gives the action's label, group and menu item; the method routes to
            /// that same menu entry through the main form.
            /// </summary>
            [ExplorerBar("Clientes x softwares", ExplorerBarGroupEnum.Tarefas, MainMenuItemsEnum.Rpt_ER_Clientes_SoftwaresUtilizados)]
            public void ClientesSoftwares() => InvokeMainMethod(MainMenuItemsEnum.Rpt_ER_Clientes_SoftwaresUtilizados);
        }

        /// <summary>
        /// Private fields are looked up on the given type because GetField with NonPublic does not
        /// return private fields declared by a base class; the viewer is read this way from
        /// Relatorios.Base.IBase.
        /// </summary>
        static T Field<T>(object o, string name, Type type = null) =>
            (T)(type ?? o.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public void The_login_opens_the_main_form_whose_menu_and_explorer_bar_open_the_screens()
        {
            var hours = "X" + new string('1', 24);
            using (var db = new DBModel_TechAdmin())
            {
                db.C004_GruposDeRelacionamento.Add(new C004_GruposDeRelacionamento { C004_ID = 1, C004_Descricao = "Clientes" });
                db.C003_EntidadesDeRelacionamentos.Add(new C003_EntidadesDeRelacionamentos
                {
                    C003_Nome = "Administrador", C003_DataCadastro = DateTime.Today, C003_IsFuncionario = true, C004_ID = 1,
                    C009_SobreLogin = new C009_SobreLogin
                    {
                        C009_Usuario = "admin", C009_Senha = new EncryptionEngine().Encrypt("s3nha"), C009_Nivel = (short)TsSecurityLevel.Administrador,
                        C009_Horario_D1 = hours, C009_Horario_D2 = hours, C009_Horario_D3 = hours, C009_Horario_D4 = hours,
                        C009_Horario_D5 = hours, C009_Horario_D6 = hours, C009_Horario_D7 = hours
                    }
                });
                var posto = new C003_EntidadesDeRelacionamentos { C003_Nome = "Posto Estrela", C003_DataCadastro = DateTime.Today, C003_IsCliente = true, C004_ID = 1 };
                // Builds are 1.2. plus the name's length, so PDV gives 1.2.3 and Retaguarda gives
                // 1.2.10, the values the report rows are compared with.
                foreach (var software in new[] { "Retaguarda", "PDV" })
                    db.R004_EntidadesDeRelacionamentos_SoftwaresComercializados.Add(new R004_EntidadesDeRelacionamentos_SoftwaresComercializados
                    {
                        C003_EntidadesDeRelacionamentos = posto, R004_Build = "1.2." + software.Length,
                        C006_SoftwaresComercializados = new C006_SoftwaresComercializados { C006_Descricao = software, C006_Versao = "1.2" }
                    });
                db.SaveChanges();
            }

            using (var login = new Login())
            {
                login.Show();
                Field<Control>(login, "txtUsuario").Text = "admin";
                Field<Control>(login, "txtSenha").Text = "s3nha";
                Field<Button>(login, "btnEfetuarLogin").PerformClick();
                // A successful login hides the dialog, which MainForm then takes.
                Assert.False(login.Visible);

                using (var main = new MainForm(login))
                {
                    main.Show();
                    Assert.Equal("TechAdmin - Administrador", main.Text);
                    // Flattens the second level of the menu; each item's Tag holds its
                    // MainMenuItemsEnum.
                    var menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).ToList();
                    Assert.False(menu.Single(m => (MainMenuItemsEnum)m.Tag == MainMenuItemsEnum.Cad_Clientes).Enabled);
                    var tabs = Field<TabControlAdv>(main, "tabControlAdv1");

                    // The report opens in a new selected tab whose first control is the report
                    // screen.
                    menu.Single(m => (MainMenuItemsEnum)m.Tag == MainMenuItemsEnum.Rpt_ER_Clientes_SoftwaresUtilizados).PerformClick();
                    var report = (ListaSoftwaresUtilizados)tabs.SelectedTab.Controls[0];
                    var viewer = Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(report, "crystalReportViewer1", typeof(Relatorios.Base.IBase));
                    var rows = ((ReportDocument)viewer.ReportSource).Database.Tables[0].Data.Rows.Cast<DataRow>();
                    // Each row is turned into description, client and build, then sorted, so the
                    // comparison does not depend on row order.
                    Assert.Equal(new[] { "PDV Posto Estrela 1.2.3", "Retaguarda Posto Estrela 1.2.10" },
                        rows.Select(r => $"{r["C006_Descricao"]} {r["C003_Nome"]} {r["R004_Build"]}").OrderBy(s => s));

                    var wizards = 0;
                    // A Windows Forms timer ticks only while a message loop runs, so counting one
                    // wizard relies on the menu item showing it modally. Each tick closes any open
                    // wizard so PerformClick can return.
                    var timer = new Timer { Interval = 200 };
                    timer.Tick += (s, e) => { foreach (var w in Application.OpenForms.OfType<WArquivoRemessa_Auto>().ToList()) { wizards++; w.Close(); } };
                    timer.Start();
                    menu.Single(m => (MainMenuItemsEnum)m.Tag == MainMenuItemsEnum.Trn_CtasRec_WZTitulos_ArquivoRemessa).PerformClick();
                    timer.Stop();
                    Assert.Equal(1, wizards);

                    main.ShowUc(new Softwares());
                    Assert.Equal("Softwares", tabs.SelectedTab.Text);
                    // The Tarefas group is expected to hold exactly the one action declared on
                    // Softwares.
                    var action = Field<ExplorerBar>(main, "explorerBar1").Groups[(int)ExplorerBarGroupEnum.Tarefas].SubItems.Single();
                    Assert.Equal("Clientes x softwares", action.Text);
                    action.RaiseClick();
                    // The action reselects the report tab opened earlier instead of creating
                    // another.
                    Assert.Same(report, tabs.SelectedTab.Controls[0]);
                }
            }
        }
    }
}
