namespace FenteDex.Admin.Bases.UC.Grid
{
    partial class Base
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo gridBordersInfo1 = new Syncfusion.WinForms.DataGrid.Styles.GridBordersInfo();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonX();
            this.btnAdd = new DevComponents.DotNetBar.ButtonX();
            this.btnEdit = new DevComponents.DotNetBar.ButtonX();
            this.btnDelete = new DevComponents.DotNetBar.ButtonX();
            this.btnActions = new DevComponents.DotNetBar.ButtonX();
            this.contextMenuActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnExportPDF = new DevComponents.DotNetBar.ButtonX();
            this.btnExportEXCEL = new DevComponents.DotNetBar.ButtonX();
            this.btnPrint = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.sfDataGrid1 = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.sfDataPager1 = new Syncfusion.WinForms.DataPager.SfDataPager();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sfDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(625, 544);
            this.splitContainer1.SplitterDistance = 30;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 12;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Controls.Add(this.btnRefresh, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAdd, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDelete, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnActions, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExportPDF, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExportEXCEL, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrint, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 9, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(625, 30);
            this.tableLayoutPanel1.TabIndex = 2;
            this.tableLayoutPanel1.TabStop = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRefresh.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnRefresh.Image = global::FenteDex.Admin.Bases.Properties.Resources.refresh;
            this.btnRefresh.Location = new System.Drawing.Point(3, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.F5});
            this.btnRefresh.Size = new System.Drawing.Size(24, 24);
            this.btnRefresh.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Tooltip = "Atualizar";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnAdd.Image = global::FenteDex.Admin.Bases.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(33, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.Ins});
            this.btnAdd.Size = new System.Drawing.Size(24, 24);
            this.btnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAdd.TabIndex = 4;
            this.btnAdd.TabStop = false;
            this.btnAdd.Tooltip = "Inserir novo";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEdit.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEdit.Image = global::FenteDex.Admin.Bases.Properties.Resources.edit;
            this.btnEdit.Location = new System.Drawing.Point(63, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.F2});
            this.btnEdit.Size = new System.Drawing.Size(24, 24);
            this.btnEdit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEdit.TabIndex = 5;
            this.btnEdit.TabStop = false;
            this.btnEdit.Tooltip = "Editar";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDelete.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDelete.Image = global::FenteDex.Admin.Bases.Properties.Resources.trash;
            this.btnDelete.Location = new System.Drawing.Point(93, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.CtrlDel});
            this.btnDelete.Size = new System.Drawing.Size(24, 24);
            this.btnDelete.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDelete.TabIndex = 6;
            this.btnDelete.TabStop = false;
            this.btnDelete.Tooltip = "Excluir";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnActions
            // 
            this.btnActions.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnActions.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnActions.ContextMenuStrip = this.contextMenuActions;
            this.btnActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnActions.Image = global::FenteDex.Admin.Bases.Properties.Resources.actions;
            this.btnActions.Location = new System.Drawing.Point(123, 3);
            this.btnActions.Name = "btnActions";
            this.btnActions.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.CtrlA});
            this.btnActions.Size = new System.Drawing.Size(24, 24);
            this.btnActions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnActions.TabIndex = 7;
            this.btnActions.TabStop = false;
            this.btnActions.Tooltip = "Outras ações";
            this.btnActions.Visible = false;
            this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
            // 
            // contextMenuActions
            // 
            this.contextMenuActions.Name = "contextMenuActions";
            this.contextMenuActions.Size = new System.Drawing.Size(61, 4);
            // 
            // btnExportPDF
            // 
            this.btnExportPDF.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExportPDF.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnExportPDF.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExportPDF.Image = global::FenteDex.Admin.Bases.Properties.Resources.pdf;
            this.btnExportPDF.Location = new System.Drawing.Point(508, 3);
            this.btnExportPDF.Name = "btnExportPDF";
            this.btnExportPDF.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.Ctrl1});
            this.btnExportPDF.Size = new System.Drawing.Size(24, 24);
            this.btnExportPDF.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnExportPDF.TabIndex = 8;
            this.btnExportPDF.TabStop = false;
            this.btnExportPDF.Tooltip = "Exportar PDF";
            this.btnExportPDF.Click += new System.EventHandler(this.btnExportPDF_Click);
            // 
            // btnExportEXCEL
            // 
            this.btnExportEXCEL.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExportEXCEL.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnExportEXCEL.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExportEXCEL.Image = global::FenteDex.Admin.Bases.Properties.Resources.excel;
            this.btnExportEXCEL.Location = new System.Drawing.Point(538, 3);
            this.btnExportEXCEL.Name = "btnExportEXCEL";
            this.btnExportEXCEL.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.Ctrl2});
            this.btnExportEXCEL.Size = new System.Drawing.Size(24, 24);
            this.btnExportEXCEL.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnExportEXCEL.TabIndex = 9;
            this.btnExportEXCEL.TabStop = false;
            this.btnExportEXCEL.Tooltip = "Exportar EXCEL";
            this.btnExportEXCEL.Click += new System.EventHandler(this.btnExportEXCEL_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPrint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPrint.Image = global::FenteDex.Admin.Bases.Properties.Resources.print;
            this.btnPrint.Location = new System.Drawing.Point(568, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.CtrlP});
            this.btnPrint.Size = new System.Drawing.Size(24, 24);
            this.btnPrint.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnPrint.TabIndex = 10;
            this.btnPrint.TabStop = false;
            this.btnPrint.Tooltip = "Imprimir";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.Image = global::FenteDex.Admin.Bases.Properties.Resources.close;
            this.btnClose.Location = new System.Drawing.Point(598, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Shortcuts.AddRange(new DevComponents.DotNetBar.eShortcut[] {
            DevComponents.DotNetBar.eShortcut.CtrlQ});
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 11;
            this.btnClose.TabStop = false;
            this.btnClose.Tooltip = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.sfDataGrid1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.sfDataPager1);
            this.splitContainer2.Size = new System.Drawing.Size(625, 513);
            this.splitContainer2.SplitterDistance = 487;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 13;
            // 
            // sfDataGrid1
            // 
            this.sfDataGrid1.AccessibleName = "Table";
            this.sfDataGrid1.AllowEditing = false;
            this.sfDataGrid1.AllowFiltering = true;
            this.sfDataGrid1.AllowGrouping = false;
            this.sfDataGrid1.AllowStandardTab = true;
            this.sfDataGrid1.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.sfDataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sfDataGrid1.FilterRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.FixedTop;
            this.sfDataGrid1.Location = new System.Drawing.Point(0, 0);
            this.sfDataGrid1.Name = "sfDataGrid1";
            this.sfDataGrid1.Size = new System.Drawing.Size(625, 487);
            this.sfDataGrid1.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            this.sfDataGrid1.Style.TableSummaryRowStyle.BackColor = System.Drawing.Color.Gray;
            gridBordersInfo1.Bottom = new Syncfusion.WinForms.DataGrid.Styles.GridBorder(Syncfusion.WinForms.DataGrid.Styles.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.WinForms.DataGrid.Styles.GridBorderWeight.Thick);
            gridBordersInfo1.Left = new Syncfusion.WinForms.DataGrid.Styles.GridBorder(Syncfusion.WinForms.DataGrid.Styles.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.WinForms.DataGrid.Styles.GridBorderWeight.Thick);
            gridBordersInfo1.Right = new Syncfusion.WinForms.DataGrid.Styles.GridBorder(Syncfusion.WinForms.DataGrid.Styles.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.WinForms.DataGrid.Styles.GridBorderWeight.Thick);
            gridBordersInfo1.Top = new Syncfusion.WinForms.DataGrid.Styles.GridBorder(Syncfusion.WinForms.DataGrid.Styles.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.WinForms.DataGrid.Styles.GridBorderWeight.Thick);
            this.sfDataGrid1.Style.TableSummaryRowStyle.Borders = gridBordersInfo1;
            this.sfDataGrid1.Style.TableSummaryRowStyle.Font.Bold = true;
            this.sfDataGrid1.Style.TableSummaryRowStyle.Font.Facename = "Arial";
            this.sfDataGrid1.Style.TableSummaryRowStyle.Font.Italic = false;
            this.sfDataGrid1.Style.TableSummaryRowStyle.Font.Size = 10F;
            this.sfDataGrid1.TabIndex = 0;
            this.sfDataGrid1.TabStop = true;
            this.sfDataGrid1.Text = "sfDataGrid1";
            this.sfDataGrid1.SelectionChanged += new Syncfusion.WinForms.DataGrid.Events.SelectionChangedEventHandler(this.sfDataGrid1_SelectionChanged);
            this.sfDataGrid1.FilterChanged += new Syncfusion.WinForms.DataGrid.Events.FilterChangedEventHandler(this.sfDataGrid1_FilterChanged);
            // 
            // sfDataPager1
            // 
            this.sfDataPager1.AccessibleName = "DataPager";
            this.sfDataPager1.CanOverrideStyle = true;
            this.sfDataPager1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sfDataPager1.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.sfDataPager1.Location = new System.Drawing.Point(0, -11);
            this.sfDataPager1.Name = "sfDataPager1";
            this.sfDataPager1.PageSize = 23;
            this.sfDataPager1.Size = new System.Drawing.Size(625, 36);
            this.sfDataPager1.TabIndex = 1;
            this.sfDataPager1.TabStop = false;
            this.sfDataPager1.Text = "sfDataPager1";
            this.sfDataPager1.VerticalAlignment = System.Windows.Forms.VisualStyles.VerticalAlignment.Center;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Base
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Base";
            this.Size = new System.Drawing.Size(625, 544);
            this.Enter += new System.EventHandler(this.Base_Enter);
            this.Leave += new System.EventHandler(this.Base_Leave);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sfDataGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        protected internal System.Windows.Forms.SplitContainer splitContainer1;
        protected internal DevComponents.DotNetBar.ButtonX btnPrint;
        protected internal DevComponents.DotNetBar.ButtonX btnRefresh;
        protected internal DevComponents.DotNetBar.ButtonX btnExportPDF;
        protected internal DevComponents.DotNetBar.ButtonX btnExportEXCEL;
        protected internal System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected internal DevComponents.DotNetBar.ButtonX btnEdit;
        protected internal DevComponents.DotNetBar.ButtonX btnAdd;
        protected internal DevComponents.DotNetBar.ButtonX btnDelete;
        protected internal DevComponents.DotNetBar.ButtonX btnClose;
        protected internal DevComponents.DotNetBar.ButtonX btnActions;
        protected internal System.Windows.Forms.ContextMenuStrip contextMenuActions;
        protected internal Syncfusion.WinForms.DataGrid.SfDataGrid sfDataGrid1;
        protected internal Syncfusion.WinForms.DataPager.SfDataPager sfDataPager1;
        protected internal System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Timer timer1;
    }
}
