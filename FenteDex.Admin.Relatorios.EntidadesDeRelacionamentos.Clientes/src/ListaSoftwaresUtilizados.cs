/*
 * Loads the rows of the clients-and-software-used database view into a Crystal report and shows it
 * in the report viewer this form inherits from IBase. The constructor adjusts the inherited
 * layout, creates the report, wires events, then loads the data once; RefreshReportData can be
 * called again to reload.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.UI.Tab;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.Relatorios.Base;

#endregion

namespace FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes
{
    /// <summary>
    ///     Formulário de filtro.
    /// </summary>
    /// <since>09/01/2020</since>
    /// <version>1.0.000</version>
    [ToolboxItem(false)]
    public sealed class ListaSoftwaresUtilizados : IBase
    {
        private readonly CrystalFiles.ListaSoftwaresUtilizados _report;

        #region ST_CONSTRUTOR

        /// <summary>
        ///     Construtor.
        /// </summary>
        /// <since>09/01/2020</since>
        /// <version>1.0.000</version>
        public ListaSoftwaresUtilizados()
        {
            InitializeComponent();
            // The report must exist before RefreshReportData runs, since that method sets its data
            // source.
            _report = new CrystalFiles.ListaSoftwaresUtilizados();
            SetEvents(Controls);
            RefreshReportData();
        }

        #endregion

        #region Overrides of IBase

        public override void RefreshReportData()
        {
            try
            {
                using (var model = new DBModel_TechAdmin())
                {
                    // ToList reads every row while the context is still open; the list is then
                    // turned into a DataTable.
                    _report.SetDataSource(model.vw_rpt_ClientesSoftwaresUtilizados.ToList().ConvertToDataTable());
                }

                crystalReportViewer1.ReportSource = _report;
                crystalReportViewer1.Show();
            }
            catch (Exception exception)
            {
                // Query or viewer failures go to SetError rather than being thrown.
                SetError(exception);
            }
        }

        #endregion

        private void InitializeComponent()
        {
            ((ISupportInitialize)bar1).BeginInit();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ((ISupportInitialize)uiTab1).BeginInit();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            crystalReportViewer1.Size = new Size(714, 472);
            // 
            // bar1
            // 
            bar1.Size = new Size(714, 27);
            // 
            // splitContainer1
            // 
            splitContainer1.Panel2Collapsed = true;
            // 
            // splitContainer2
            // 
            splitContainer2.Size = new Size(714, 518);
            splitContainer2.SplitterDistance = 42;
            // 
            // ListaSoftwaresUtilizados
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            infoPainelExtender1.SetInfoPainelDescription(this, "Aqui você tem uma listagem dos clientes e os softwares por eles utilizados.");
            infoPainelExtender1.SetInfoPainelTitle(this, "Relação de clientes e softwares utiilizados.");
            Name = "ListaSoftwaresUtilizados";
            Tag = "Clientes - Softwares Utilizados";
            ((ISupportInitialize)bar1).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)uiTab1).EndInit();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }
    }
}
