// Stand-in for Syncfusion.WinForms.DataGrid.SfDataGrid, its pager and Syncfusion.Data (the outside WinForms
// suite is not served): a grid bound to a list of records (objects, DataRowViews or Dapper rows), its columns,
// rows, selection and summary rows, and a pager that shows the list page by page. Styles are kept as set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.Data
{
    public enum SummaryType { CountAggregate }

    public interface IPropertyAccessProvider
    {
        object GetValue(object record, string propertyName);
    }

    public class CollectionViewAdv : IPropertyAccessProvider
    {
        /// <summary>
        /// The records are copied into a list once, so later changes to the source show only after
        /// the grid reloads. Syncfusion's view instead follows collections that raise change
        /// notices.
        /// </summary>
        public CollectionViewAdv(IEnumerable source) => Records = source?.Cast<object>().ToList() ?? new List<object>();
        /// <summary>
        /// Each entry is the bound object itself, whereas Syncfusion's view holds record entries
        /// that wrap it.
        /// </summary>
        public IList<object> Records { get; }
        public IPropertyAccessProvider GetPropertyAccessProvider() => this;

        public object GetValue(object record, string propertyName)
        {
            switch (record)
            {
                case System.Data.DataRowView row: return row[propertyName];
                case IDictionary<string, object> fields: return fields.TryGetValue(propertyName, out var v) ? v : null;
                default: return record?.GetType().GetProperty(propertyName)?.GetValue(record, null);
            }
        }

        /// <summary>The column names of a record.</summary>
        public static IEnumerable<string> Names(object record)
        {
            switch (record)
            {
                case System.Data.DataRowView row: return row.Row.Table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName);
                case IDictionary<string, object> fields: return fields.Keys;
                default: return record.GetType().GetProperties().Select(p => p.Name);
            }
        }
    }

    /// <summary>A list shown one page at a time; enumerating it gives the records of the current page.</summary>
    public class PagedCollectionView : IEnumerable
    {
        readonly IList<object> _source;
        internal event EventHandler PageChanged;

        public PagedCollectionView(IEnumerable source, int pageSize)
        {
            _source = source?.Cast<object>().ToList() ?? new List<object>();
            PageSize = pageSize;
        }

        public int PageSize { get; }
        public int PageIndex { get; private set; }
        public int PageCount => Math.Max(1, (_source.Count + PageSize - 1) / PageSize);
        public int TotalItemCount => _source.Count;
        public int ItemCount => this.Cast<object>().Count();

        internal void MoveToPage(int index)
        {
            PageIndex = Math.Max(0, Math.Min(index, PageCount - 1));
            PageChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator GetEnumerator() => _source.Skip(PageIndex * PageSize).Take(PageSize).GetEnumerator();
    }
}

namespace Syncfusion.WinForms.DataGrid.Enums
{
    public enum AutoSizeColumnsMode { None, Fill }
    public enum RowPosition { None, FixedTop }
    public enum RowType { HeaderRow, FilterRow, DefaultRow, TableSummaryRow }
    public enum VerticalPosition { Top, Bottom }
}

namespace Syncfusion.WinForms.DataGrid.Styles
{
    public enum GridBorderStyle { None, Solid }
    public enum GridBorderWeight { Thin, Medium, Thick }

    public class GridBorder
    {
        public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight) { Style = style; Color = color; Weight = weight; }
        public GridBorderStyle Style { get; }
        public Color Color { get; }
        public GridBorderWeight Weight { get; }
    }

    public class GridBordersInfo
    {
        public GridBorder Bottom { get; set; }
        public GridBorder Left { get; set; }
        public GridBorder Right { get; set; }
        public GridBorder Top { get; set; }
    }

    public class GridFontInfo
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public string Facename { get; set; }
        public float Size { get; set; }
    }

    public class CellStyleInfo
    {
        public Color BackColor { get; set; }
        public Color FilterIconColor { get; set; }
        public GridBordersInfo Borders { get; set; }
        public GridFontInfo Font { get; } = new GridFontInfo();
    }

    public class DataGridStyleInfo
    {
        public CellStyleInfo HeaderStyle { get; } = new CellStyleInfo();
        public CellStyleInfo TableSummaryRowStyle { get; } = new CellStyleInfo();
    }
}

namespace Syncfusion.WinForms.DataGrid.Events
{
    public class QueryRowStyleEventArgs : EventArgs
    {
        public QueryRowStyleEventArgs(int rowIndex, RowType rowType) { RowIndex = rowIndex; RowType = rowType; }
        public int RowIndex { get; }
        public RowType RowType { get; }
        public CellStyleInfo Style { get; } = new CellStyleInfo();
    }

    public class FilterChangedEventArgs : EventArgs { }
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void QueryRowStyleEventHandler(object sender, QueryRowStyleEventArgs e);
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace Syncfusion.WinForms.GridCommon.ScrollAxis
{
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }
}

namespace Syncfusion.WinForms.DataGrid
{
    public class GridColumn
    {
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GridTextColumn : GridColumn { }

    public class GridSummaryColumn
    {
        public string Name { get; set; }
        public SummaryType SummaryType { get; set; }
        public string Format { get; set; }
        public string MappingName { get; set; }
    }

    public class GridTableSummaryRow
    {
        public string Name { get; set; }
        public bool ShowSummaryInRow { get; set; }
        public string Title { get; set; }
        public VerticalPosition Position { get; set; }
        public List<GridSummaryColumn> SummaryColumns { get; } = new List<GridSummaryColumn>();
    }

    public class CurrentCellManager
    {
        public int RowIndex { get; internal set; } = -1;
        public int ColumnIndex { get; internal set; } = -1;
    }

    /// <summary>
    /// Grid rows are numbered as drawn: the header row, then the filter row when filtering is on, then
    /// the records, then the table summary rows.
    /// </summary>
    public class SfDataGrid : Control, System.ComponentModel.ISupportInitialize
    {
        object _dataSource;
        public event QueryRowStyleEventHandler QueryRowStyle;
        /// <summary>The stand-in has no filter row editor, so the filter never changes.</summary>
        public event FilterChangedEventHandler FilterChanged { add { } remove { } }
        public event SelectionChangedEventHandler SelectionChanged;

        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public List<GridTableSummaryRow> TableSummaryRows { get; } = new List<GridTableSummaryRow>();
        public CollectionViewAdv View { get; private set; } = new CollectionViewAdv(null);
        public CurrentCellManager CurrentCell { get; } = new CurrentCellManager();
        public Control TableControl { get; } = new Control();
        public DataGridStyleInfo Style { get; } = new DataGridStyleInfo();
        /// <summary>
        /// Of these flags only AllowFiltering changes anything here. It makes the grid count a
        /// filter row right under the header whatever FilterRowPosition says, while Syncfusion
        /// places that row by FilterRowPosition. The others are kept but not acted on.
        /// </summary>
        public bool AllowEditing { get; set; }
        public bool AllowFiltering { get; set; }
        public bool AllowGrouping { get; set; }
        public bool AllowStandardTab { get; set; }
        public AutoSizeColumnsMode AutoSizeColumnsMode { get; set; }
        public RowPosition FilterRowPosition { get; set; }

        public SfDataGrid() => Controls.Add(TableControl);

        int FirstRecordRow => 1 + (AllowFiltering ? 1 : 0);
        /// <summary>
        /// Summary rows are counted but get no computed values, unlike Syncfusion, which fills them
        /// from their SummaryColumns.
        /// </summary>
        public int RowCount => FirstRecordRow + View.Records.Count + TableSummaryRows.Count;
        public int SelectedIndex { get; private set; } = -1;
        public object SelectedItem { get => SelectedIndex < 0 ? null : View.Records[SelectedIndex]; set => Select(View.Records.IndexOf(value)); }
        public object CurrentItem => SelectedItem;

        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is PagedCollectionView old) old.PageChanged -= Reload;
                _dataSource = value;
                if (value is PagedCollectionView paged) paged.PageChanged += Reload;
                Reload(this, EventArgs.Empty);
            }
        }

        /// <summary>Reads the records of the source; the columns are those of the first record unless set.</summary>
        void Reload(object sender, EventArgs e)
        {
            View = new CollectionViewAdv(_dataSource is System.Data.DataTable table ? table.DefaultView : _dataSource as IEnumerable);
            if (Columns.Count == 0 && View.Records.Count > 0)
                Columns.AddRange(CollectionViewAdv.Names(View.Records[0]).Select(n => new GridTextColumn { MappingName = n, HeaderText = n }));
            Select(View.Records.Count > 0 ? 0 : -1);
            // QueryRowStyle is raised once per row on each reload, and the Style the handlers set
            // is never read. Syncfusion raises it as rows are drawn and paints with that style.
            for (int row = 0; row < RowCount; row++)
                QueryRowStyle?.Invoke(this, new QueryRowStyleEventArgs(row,
                    row == 0 ? RowType.HeaderRow : row < FirstRecordRow ? RowType.FilterRow : row < FirstRecordRow + View.Records.Count ? RowType.DefaultRow : RowType.TableSummaryRow));
        }

        void Select(int index)
        {
            SelectedIndex = index;
            CurrentCell.RowIndex = index < 0 ? -1 : FirstRecordRow + index;
            // This is raised for every selection, including those made from code, whereas
            // Syncfusion raises SelectionChanged only for selections made by the user.
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        /// <summary>Makes the record of the given grid row current.</summary>
        public void MoveToCurrentCell(Syncfusion.WinForms.GridCommon.ScrollAxis.RowColumnIndex index)
        {
            var record = index.RowIndex - FirstRecordRow;
            if (record >= 0 && record < View.Records.Count) Select(record);
            CurrentCell.ColumnIndex = index.ColumnIndex;
        }

        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(false);
    }
}

namespace Syncfusion.WinForms.DataPager
{
    public class SfDataPager : Control
    {
        IEnumerable _dataSource;
        /// <summary>
        /// PagedSource takes the page size only when DataSource is set, so a later PageSize has no
        /// effect here. Syncfusion's pager repages on the new size.
        /// </summary>
        public int PageSize { get; set; } = 10;
        public bool CanOverrideStyle { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public System.Windows.Forms.VisualStyles.VerticalAlignment VerticalAlignment { get; set; }
        public PagedCollectionView PagedSource { get; private set; }

        public IEnumerable DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                PagedSource = new PagedCollectionView(value, PageSize);
            }
        }

        public void MoveToFirstPage() => PagedSource?.MoveToPage(0);
        public void MoveToPreviousPage() => PagedSource?.MoveToPage(PagedSource.PageIndex - 1);
        public void MoveToNextPage() => PagedSource?.MoveToPage(PagedSource.PageIndex + 1);
        public void MoveToLastPage() => PagedSource?.MoveToPage(PagedSource.PageCount - 1);
    }
}
