/*
 * Runs a SQL query, pages its rows and shows them in a filterable grid, with a toolbar of actions
 * above it. Assigning `query` runs Fill, which executes the SQL through Dapper on a
 * DBModel_TechAdmin connection, gives the rows to the pager and binds the grid to the pager's
 * paged view; GridSettings then adds a row-count summary row. The add, edit, delete, export and
 * print actions each check a permission string from LoadAttributes against `login`, so both must
 * be set before those buttons are used. Button shortcuts are recorded at construction, cleared
 * when focus leaves the control and restored when it returns. After most actions, focus goes back
 * to the last selected grid row.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGridConverter;
using Syncfusion.WinForms.GridCommon.ScrollAxis;
using Syncfusion.Windows.Forms.PdfViewer;
using Syncfusion.XlsIO;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.FrameworkAdmin.Library.UI;
using FenteDex.Admin.Security;
using Dapper;

namespace FenteDex.Admin.Bases.UC.Grid
{
    [ToolboxItem(false)]
    public partial class Base : UserControl
    {
        /// <summary>
        /// InitializeComponent must come first, because the later calls walk the child controls it
        /// creates.
        /// </summary>
        public Base()
        {
            InitializeComponent();
            
            // Row striping is wired here, in code, not in the designer's InitializeComponent.
            this.sfDataGrid1.QueryRowStyle += new QueryRowStyleEventHandler(SfDataGrid1_QueryRowStyle);

            // Hooks KeyUp on every nested control, so the Ctrl+arrow paging keys work wherever
            // focus is inside the control.
            SetDefaultEvents(this.Controls);
            // Records each toolbar button's shortcut now, before any Leave event clears it.
            ButtonsSaveShortCuts(this.Controls);
        }

        #region Propriedades

        /// <summary>
        /// The setter hides and disables the button and collapses table column 1 to zero width, so
        /// the buttons after it move left. The getter returns Visible, which WinForms also reports
        /// as false while any parent is hidden.
        /// </summary>
        protected bool IsShowAddButton
        {
            get
            {
                return this.btnAdd.Visible;
            }
            set
            {
                this.btnAdd.Enabled = this.btnAdd.Visible = value;
                tableLayoutPanel1.ColumnStyles[1].Width = value ? 30 : 0;
            }
        }

        /// <summary>
        /// Unlike the other button toggles, this one leaves column 4 at 30 wide. The designer
        /// starts the button hidden.
        /// </summary>
        protected bool IsShowActionsButton
        {
            get
            {
                return this.btnActions.Visible;
            }
            set
            {
                this.btnActions.Enabled = this.btnActions.Visible = value;
            }
        }

        /// <summary>
        /// Same pattern as IsShowAddButton, on table column 3.
        /// </summary>
        protected bool IsShowDeleteButton
        {
            get
            {
                return this.btnDelete.Visible;
            }
            set
            {
                this.btnDelete.Enabled = this.btnDelete.Visible = value;
                tableLayoutPanel1.ColumnStyles[3].Width = value ? 30 : 0;
            }
        }

        /// <summary>
        /// Same pattern as IsShowAddButton, on table column 2.
        /// </summary>
        protected bool IsShowEditButton
        {
            get
            {
                return this.btnEdit.Visible;
            }
            set
            {
                this.btnEdit.Enabled = this.btnEdit.Visible = value;
                tableLayoutPanel1.ColumnStyles[2].Width = value ? 30 : 0;
            }
        }

        /// <summary>
        /// Back color for odd data rows and for all non-data rows in SfDataGrid1_QueryRowStyle.
        /// </summary>
        protected Color _oddRow = Color.Transparent;

        /// <summary>
        /// Back color for data rows with an even RowIndex.
        /// </summary>
        protected Color _evenRow = Color.AliceBlue;

        /// <summary>
        /// Every permission check calls IsHasPermission on this, so it must be set before add,
        /// edit, delete, export or print run.
        /// </summary>
        protected Login login { get; set; }

        private string _query;

        /// <summary>
        /// Each assignment reloads the data and then calls GridSettings. That order matters:
        /// GridSettings reads a grid column, which exists only once Fill has bound data.
        /// </summary>
        protected string query
        {
            get
            {
                return _query;
            }
            set
            {
                _query = value;
                Fill();
                GridSettings();
            }
        }

        /// <summary>
        /// One entry per ButtonX found at construction, holding its first shortcut.
        /// </summary>
        private List<ButtonsShortCuts> buttonsShortCuts { get; set; } = new List<ButtonsShortCuts>();

        /// <summary>
        /// Grid column index. It supplies the primary-key value for Edit and the column counted by
        /// the summary row.
        /// </summary>
        protected int columnPKId { get; set; } = 0;

        /// <summary>
        /// Full type name of the add/edit dialog form. If it is null or whitespace, the Add and
        /// Edit buttons do nothing.
        /// </summary>
        protected string dialogAddOrUpdate { get; set; } = null;

        /// <summary>
        /// These five strings are set only by LoadAttributes.
        /// </summary>
        protected string PermissionAdd { get; private set; }
        protected string PermissionDelete { get; private set; }
        protected string PermissionEdit { get; private set; }
        protected string PermissionExport { get; private set; }
        protected string PermissionPrint { get; private set; }

        /// <summary>
        /// Starts at 2, the first data row below the header row and the filter row.
        /// </summary>
        private int _SelectedGridRow = 2;
        /// <summary>
        /// The getter clamps the stored index to the rows that exist. itemCount is the paged view's
        /// ItemCount plus 2 when filtering adds header and filter rows. Example: 5 items with
        /// filtering gives 7, so a stored 9 becomes 6; when itemCount is exactly 2, it returns 1.
        /// It needs Fill to have bound the grid to the pager's PagedCollectionView.
        /// </summary>
        private int SelectedGridRow
        {
            get
            {
                int itemCount = ((PagedCollectionView)sfDataGrid1.DataSource).ItemCount + (sfDataGrid1.AllowFiltering ? 2 : 0);
                if (itemCount == 2) _SelectedGridRow = 1;
                else if (_SelectedGridRow >= itemCount)
                    _SelectedGridRow = itemCount - 1;
                return _SelectedGridRow;
            }
            set
            {
                _SelectedGridRow = value;
            }
        }

        public bool IsCanSaveData { get; set; } = false;

        #endregion

        #region Eventos
        /// <summary>
        /// Restores this instance's shortcuts. Focusing the grid is left to the timer tick, so it
        /// happens after the Enter event has finished.
        /// </summary>
        private void Base_Enter(object sender, EventArgs e)
        {
            ButtonsRestoreShortCuts();
            timer1.Enabled = true;
        }

        /// <summary>
        /// Clears the shortcuts of every toolbar button, so they don't respond while focus is
        /// outside this control.
        /// </summary>
        private void Base_Leave(object sender, EventArgs e)
        {
            ButtonsRemoveShortCuts(this.Controls);
        }

        /// <summary>
        /// Only data rows with an even index get _evenRow. Odd data rows, and header, filter and
        /// summary rows, get _oddRow. Example: data row 4 is AliceBlue and row 5 is Transparent.
        /// </summary>
        protected void SfDataGrid1_QueryRowStyle(object sender, QueryRowStyleEventArgs e)
        {
            if(e.RowType == RowType.DefaultRow && e.RowIndex % 2 == 0)
                e.Style.BackColor = _evenRow;
            else
                e.Style.BackColor = _oddRow;
        }

        private enum invokeDialogFormActionEnum
        {
            Add,
            Edit
        }

        private enum exportTypeEnum
        {
            Excel,
            PDF
        }

        /// <summary>
        /// Opens the menu below the button, or above it (y = -menu height) if it would pass the
        /// bottom of the primary screen's working area. Example: pos.Y 1000, menu height 120,
        /// working height 1040 gives 1120 &gt; 1040, so it opens above.
        /// </summary>
        private void btnActions_Click(object sender, EventArgs e)
        {
            Point pos = btnActions.PointToScreen(new Point(btnActions.Left, btnActions.Bottom));

            contextMenuActions.Show(btnActions,
                new Point(0, (pos.Y + contextMenuActions.Size.Height > Screen.PrimaryScreen.WorkingArea.Height) ? (-contextMenuActions.Size.Height) : btnActions.Height));
        }

        /// <summary>
        /// Add uses the default action of InvokeEditForm. Like the other button handlers, it then
        /// puts focus back on the grid.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            InvokeEditForm();
            SetFocusToDataGrid();
        }

        /// <summary>
        /// Closes the hosting tab page, found by walking up the parent chain.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close(this.Parent);
        }

        /// <summary>
        /// Delete's return value is ignored here. Overrides act on the confirmation themselves.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Delete();
            SetFocusToDataGrid();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            InvokeEditForm(invokeDialogFormActionEnum.Edit);
            SetFocusToDataGrid();
        }

        private void btnExportEXCEL_Click(object sender, EventArgs e)
        {
            Export(exportTypeEnum.Excel);
            SetFocusToDataGrid();
        }

        private void btnExportPDF_Click(object sender, EventArgs e)
        {
            Export(exportTypeEnum.PDF);
            SetFocusToDataGrid();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Print();
            SetFocusToDataGrid();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Fill();
            SetFocusToDataGrid();
        }

        /// <summary>
        /// Ctrl+Left moves to the previous page and Ctrl+Shift+Left to the first page. Ctrl+Right
        /// moves to the next page and Ctrl+Shift+Right to the last page. Keys without Ctrl are
        /// ignored.
        /// </summary>
        private void Controls_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        if (e.Shift)
                            sfDataPager1.MoveToFirstPage();
                        else
                            sfDataPager1.MoveToPreviousPage();
                        SetFocusToDataGrid();
                        break;
                    case Keys.Right:
                        if (e.Shift)
                            sfDataPager1.MoveToLastPage();
                        else
                            sfDataPager1.MoveToNextPage();
                        SetFocusToDataGrid();
                        break;
                }
            }
        }

        private void sfDataGrid1_FilterChanged(object sender, FilterChangedEventArgs e)
        {
            SetFocusToDataGrid();
        }

        /// <summary>
        /// Saves the row so SetFocusToDataGrid can return to it after an action or a page change.
        /// </summary>
        private void sfDataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedGridRow = sfDataGrid1.CurrentCell.RowIndex;          
        }

        /// <summary>
        /// Runs once per Enter: it turns itself off before focusing the grid.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            SetFocusToDataGrid();
        }

        /// <summary>
        /// Recurses into containers but not into a ButtonX's own children.
        /// </summary>
        private void ButtonsRemoveShortCuts(Control.ControlCollection control)
        {
            foreach (Control ctrl in control)
            {
                if (ctrl is ButtonX)
                    ((ButtonX)ctrl).Shortcuts.Clear();
                else
                    ButtonsRemoveShortCuts(ctrl.Controls);
            }
        }

        /// <summary>
        /// Clearing first means repeated Enter events don't stack duplicate shortcuts. Only the
        /// single saved shortcut is put back.
        /// </summary>
        private void ButtonsRestoreShortCuts()
        {
            foreach (ButtonsShortCuts b in buttonsShortCuts)
            {
                ((ButtonX)b.ControlObject).Shortcuts.Clear();
                ((ButtonX)b.ControlObject).Shortcuts.Add(b.ShortCut);
            }
        }

        /// <summary>
        /// Reads Shortcuts[0], so every ButtonX in the tree needs at least one shortcut at
        /// construction; each designer button has exactly one.
        /// </summary>
        private void ButtonsSaveShortCuts(Control.ControlCollection control)
        {
            foreach (Control ctrl in control)
            {
                if (ctrl is ButtonX)
                    buttonsShortCuts.Add(new ButtonsShortCuts { ControlObject = ctrl, ShortCut = ((ButtonX)ctrl).Shortcuts[0] });
                else
                    ButtonsSaveShortCuts(ctrl.Controls);
            }
        }

        /// <summary>
        /// Climbs parents until it reaches a TabPageAdv that has a parent, then closes that page.
        /// If no such ancestor exists, the walk ends at the top control and nothing closes.
        /// </summary>
        private void Close(Control obj)
        {
            if (obj.Parent != null && !(obj is Syncfusion.Windows.Forms.Tools.TabPageAdv))
                Close(obj.Parent);            
            else if (obj.Parent != null && obj is Syncfusion.Windows.Forms.Tools.TabPageAdv)
                ((Syncfusion.Windows.Forms.Tools.TabPageAdv)obj).Close();
        }

        /// <summary>
        /// Three or fewer grid rows counts as no data; the header, filter and summary rows make up
        /// three. The empty check comes before the permission check, so users without permission
        /// still see the no-records message on an empty grid.
        /// </summary>
        private void Export(exportTypeEnum type)
        {
            if (sfDataGrid1.RowCount <= 3)
                ShowMsgHasNoRecordAvailable();
            else if (!login.IsHasPermission(PermissionExport))
                ShowMsgAccessDenied();
            else if (type == exportTypeEnum.Excel)
                Export_ToExcel();
            else
                Export_ToPDF();
        }


        /// <summary>
        /// Asks before overwriting, with No as the default. On Yes, it deletes the file so the new
        /// export starts from nothing.
        /// </summary>
        private bool Export_IsCanContinue(string fileName)
        {
            bool isCanContinue = true;

            if (File.Exists(fileName))
            {
                isCanContinue = MessageBox.Show(
                    $"{fileName} já existe.\n" +
                    "Deseja substituí-lo?", "Atenção",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
                if (isCanContinue)
                    File.Delete(fileName);
            }

            return isCanContinue;
        }

        /// <summary>
        /// The workbook is built from the grid view before the save dialog opens. Only errors from
        /// saving are passed to TreatErrors.
        /// </summary>
        private void Export_ToExcel()
        {
            ExcelEngine excelEngine = sfDataGrid1.ExportToExcel(sfDataGrid1.View, this.Export_ToExcel_GetExportOptions());
            IWorkbook workBook = excelEngine.Excel.Workbooks[0];

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel 2007 até 2016 (*.xlsx)|*.xlsx|Excel 97 até 2003 (*.xls)|*.xls";
                sfd.FileName = "documento";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (Export_IsCanContinue(sfd.FileName))
                        {
                            using (Stream stream = sfd.OpenFile())
                            {
                                // FilterIndex is 1-based: 1 is the .xlsx entry and 2 is the .xls
                                // entry in the filter string.
                                if (sfd.FilterIndex == 1)
                                    workBook.Version = ExcelVersion.Excel2010;
                                else
                                    workBook.Version = ExcelVersion.Excel97to2003;
                                workBook.SaveAs(stream);
                            }

                            MessageBox.Show(
                                "Exportação finalizada com sucesso!", "Atenção",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception e)
                    {
                        TreatErrors(e);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the grid with outlining allowed.
        /// </summary>
        private ExcelExportingOptions Export_ToExcel_GetExportOptions()
        {
            ExcelExportingOptions excelExportingOptions = new ExcelExportingOptions
            {
                AllowOutlining = true
            };
            return excelExportingOptions;
        }

        /// <summary>
        /// Builds the whole PDF before asking for a path, then writes it with the same overwrite
        /// check as the Excel export.
        /// </summary>
        private void Export_ToPDF()
        {
            Syncfusion.Pdf.PdfDocument pdfDocument = sfDataGrid1.ExportToPdf(this.Export_ToPDF_GetExportOptions());
            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Arquivo PDF (*.pdf)|*.pdf";
                sfd.FileName = "documento";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (Export_IsCanContinue(sfd.FileName))
                        {
                            using (Stream stream = sfd.OpenFile())
                                pdfDocument.Save(stream);
                            MessageBox.Show(
                                "Exportação finalizada com sucesso!", "Atenção",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception e)
                    {
                        TreatErrors(e);
                    }
                }
            }
        }

        /// <summary>
        /// Includes group and table summaries in the PDF and repeats the column headers on each
        /// page.
        /// </summary>
        private PdfExportingOptions Export_ToPDF_GetExportOptions()
        {
            PdfExportingOptions pdfExportingOptions = new PdfExportingOptions()
            {
                AutoColumnWidth = true,
                AutoRowHeight = true,
                ExportGroupSummary = true,
                ExportTableSummary = true,
                RepeatHeaders = true,
                FitAllColumnsInOnePage = true  // Isso força todas as colunas da grid a aparecerem em uma única página.
            };
            return pdfExportingOptions;
        }

        /// <summary>
        /// Adds a bottom summary row whose {TotalRows} placeholder is filled by the summary column
        /// named TotalRows. That column counts values in the mapping of column columnPKId.
        /// </summary>
        private void GridSettings()
        {
            GridTableSummaryRow gridTableSummaryRow1 = new GridTableSummaryRow
            {
                Name = "TableSummary",
                ShowSummaryInRow = true,
                Title = " Quantidade total de registros: {TotalRows}",
                Position = VerticalPosition.Bottom
            };

            GridSummaryColumn gridSummaryColumn = new GridSummaryColumn
            {
                Name = "TotalRows",
                SummaryType = Syncfusion.Data.SummaryType.CountAggregate,
                Format = "{Count}",
                MappingName = sfDataGrid1.Columns[columnPKId].MappingName
            };

            gridTableSummaryRow1.SummaryColumns.Add(gridSummaryColumn);
            sfDataGrid1.TableSummaryRows.Add(gridTableSummaryRow1);
        }

        /// <summary>
        /// For Edit, the key comes from column columnPKId of the selected row; an empty value shows
        /// the no-selection message. Add passes an empty key. The permission checked is
        /// PermissionAdd or PermissionEdit, depending on the action.
        /// </summary>
        private void InvokeEditForm(invokeDialogFormActionEnum action = invokeDialogFormActionEnum.Add)
        {
            if (!string.IsNullOrEmpty(dialogAddOrUpdate) && !string.IsNullOrWhiteSpace(dialogAddOrUpdate))
            {
                string pkValue = (action == invokeDialogFormActionEnum.Edit) ? Controles.GetColValueFromSelectedGridRow(sfDataGrid1, columnPKId) : "";
                if (action == invokeDialogFormActionEnum.Edit && pkValue == "")
                    ShowMsgHasNoRecordSelected();
                else if (!login.IsHasPermission(action == invokeDialogFormActionEnum.Add ? PermissionAdd : PermissionEdit))
                    ShowMsgAccessDenied();
                else
                {
                    // The dialog type is looked up only in this assembly, loaded by its full
                    // display name.
                    Assembly assem = Assembly.Load("FenteDex.Admin.Cadastros, Version=1.2.2203.25001, Culture=neutral, PublicKeyToken=null");
                    Type type = assem.GetType(dialogAddOrUpdate);
                    
                    // The dialog needs a public constructor taking (Login, string, string,
                    // string), which gets the login, the key and the add and edit permissions.
                    var ctorOptionsDialog = type.GetConstructor(new Type[] { typeof(Login), typeof(string), typeof(string), typeof(string) });
                    var objOptionsDialogParams = new object[] { login, pkValue, PermissionAdd, PermissionEdit };
                    using (Form f = (Form)ctorOptionsDialog.Invoke(objOptionsDialogParams))
                    {
                        // The grid reloads only when the dialog returns OK. The using block
                        // disposes the form either way.
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            this.Fill();
                            SetFocusToDataGrid();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Uses the same empty and permission checks as Export. It prints through a PDF: it exports
        /// the grid with default options, loads that into a PdfDocumentView and prints the viewer's
        /// PrintDocument.
        /// </summary>
        private void Print()
        {
            if (sfDataGrid1.RowCount <= 3)
                ShowMsgHasNoRecordAvailable();
            else if (!login.IsHasPermission(PermissionPrint))
                ShowMsgAccessDenied();
            else
            {
                try
                {
                    PdfDocumentView pdfViewer = new PdfDocumentView();

                    var stream = new MemoryStream();
                    Syncfusion.Pdf.PdfDocument g_pdfDocument = new Syncfusion.Pdf.PdfDocument();

                    g_pdfDocument = sfDataGrid1.ExportToPdf();

                    g_pdfDocument.Save(stream);
                    pdfViewer.Load(stream);

                    using (PrintDialog printDialog = new PrintDialog())
                    {
                        // Given first: assigning the document replaces the dialog's printer settings with its own.
                        printDialog.Document = pdfViewer.PrintDocument;
                        // The page count sets both the default range and the limits the user can
                        // enter in the dialog.
                        int pageCount = pdfViewer.PageCount;
                        printDialog.AllowPrintToFile = true;
                        printDialog.AllowSomePages = true;
                        printDialog.PrinterSettings.FromPage = 1;
                        printDialog.PrinterSettings.ToPage = pageCount;
                        printDialog.PrinterSettings.MaximumPage = pageCount;
                        printDialog.PrinterSettings.MinimumPage = 1;
                        if (printDialog.ShowDialog() == DialogResult.OK)
                        {
                            printDialog.Document.Print();
                        }
                    }
                }
                catch (Exception ex)
                {
                    TreatErrors(ex);
                }
            }
        }

        /// <summary>
        /// Adds the paging KeyUp handler to every control at every depth, containers included.
        /// </summary>
        private void SetDefaultEvents(Control.ControlCollection control)
        {
            foreach (Control ctrl in control)
            {
                ctrl.KeyUp += new KeyEventHandler(this.Controls_KeyUp);
                SetDefaultEvents(ctrl.Controls);
            }
        }

        /// <summary>
        /// Does nothing while the grid is disabled or hidden. Focus goes to the inner TableControl,
        /// which receives the keys. Reading SelectedGridRow clamps the saved row, so after a filter
        /// or reload the cursor lands on a row that exists.
        /// </summary>
        private void SetFocusToDataGrid()
        {
            if (sfDataGrid1.Enabled && sfDataGrid1.Visible)
            {
                sfDataGrid1.Focus();
                sfDataGrid1.TableControl.Focus();
                sfDataGrid1.TableControl.Select();
                sfDataGrid1.MoveToCurrentCell(new RowColumnIndex(SelectedGridRow, 0));
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Runs the checks only and removes nothing. It returns true after a record is available,
        /// the permission passes, a row is selected and the user answers Yes (the default is No).
        /// </summary>
        protected virtual bool Delete()
        {
            bool deleted = false;

            if (IsHasRecordAvailable())
            {
                if (!login.IsHasPermission(PermissionDelete)) ShowMsgAccessDenied();
                else if (sfDataGrid1.SelectedIndex != -1 && MessageBox.Show(
                   "Você confirma a exclusão do registro selecionado?\n" +
                   "Lembre-se que esta operação não poderá ser desfeita!", "Atenção",
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    deleted = true;
            }

            return deleted;
        }

        /// <summary>
        /// ToList loads all rows before the context is disposed; the pager then splits them into
        /// pages of 23. If the query fails, the error is shown and the grid keeps whatever it was
        /// bound to before.
        /// </summary>
        protected virtual void Fill()
        {
            try
            {
                using (var ctx = new DBModel_TechAdmin())
                {
                    var result = ctx.Database.Connection.Query(this.query).ToList();
                    sfDataPager1.DataSource = result;
                }
                sfDataGrid1.DataSource = sfDataPager1.PagedSource;
            }
            catch (Exception e)
            {
                TreatErrors(e);
            }
        }

        /// <summary>
        /// Scans this type's public methods by name and returns the first ExplorerBarAttribute (not
        /// inherited) on the first matching overload that has one. It returns null if none is
        /// found.
        /// </summary>
        protected ExplorerBarAttribute GetAttributesFromMethodPublishedInExplorerBar(string methodName)
        {
            var methods = this.GetType().GetMethods();
            foreach (var mi in methods)
            {
                if (mi.Name == methodName)
                {
                    var attributes = mi.GetCustomAttributes(typeof(ExplorerBarAttribute), false);
                    if (attributes != null)
                    {
                        for (int i = 0; i < attributes.Length; i++)
                        {
                            return (ExplorerBarAttribute)attributes[i];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Calls InvokeUc on the parent form by reflection. Without a parent form, the call is
        /// skipped.
        /// </summary>
        protected void InvokeMainMethod(MainForm.MainMenuItemsEnum mnu)
        {
            ParentForm?.GetType().InvokeMember("InvokeUc", BindingFlags.InvokeMethod, null, ParentForm, new object[] { mnu });
        }

        protected void InvokeMainMethod(string methodName, object[] parameters)
        {
            ParentForm?.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, ParentForm, parameters);
        }

        /// <summary>
        /// Returns true only when rows exist, a current item exists and a selected item exists. If
        /// there is a current item but no selection, it returns false with no message.
        /// </summary>
        protected bool IsHasRecordAvailable()
        {
            bool hasRecord = false;
            if (sfDataGrid1.RowCount <= 3)
                ShowMsgHasNoRecordAvailable();
            else if (sfDataGrid1.CurrentItem == null)
                ShowMsgHasNoRecordSelected();
            else if (sfDataGrid1.SelectedItem != null)
                hasRecord = true;
            return hasRecord;
        }

        /// <summary>
        /// Reads the first ResourcePermissionsAttribute on the type, inherited ones included. If
        /// there is none, all five permissions become empty strings.
        /// </summary>
        protected void LoadAttributes(Type value)
        {
            var attributes = value.GetCustomAttributes(typeof(ResourcePermissionsAttribute), true).FirstOrDefault() as ResourcePermissionsAttribute;
            if (attributes != null)
            {
                this.PermissionAdd = attributes.AddPermission;
                this.PermissionDelete = attributes.DeletePermission;
                this.PermissionEdit = attributes.EditPermission;
                this.PermissionExport = attributes.ExportPermission;
                this.PermissionPrint = attributes.PrintPermission;
            }
            else
            {
                this.PermissionAdd = PermissionDelete = PermissionEdit = PermissionExport = PermissionPrint = string.Empty;
            }
        }

        protected void ShowMsgAccessDenied() => MessageBox.Show("Você não possui acesso ao recurso selecionado!!!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

        protected void ShowMsgHasNoRecordAvailable() => MessageBox.Show("Nenhum registro disponível para a operação desejada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

        protected void ShowMsgHasNoRecordSelected() => MessageBox.Show("Nenhum registro foi selecionado para a operação desejada.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

        /// <summary>
        /// Shows the error through ErrorManager and disposes it afterwards.
        /// </summary>
        protected void TreatErrors(Exception ex)
        {
            using (var e = new ErrorManager(ex))
            {
                e.ShowError();
            }
        }

        #endregion
    }
}
