// Stand-in for the Janus GridEX grid (not served by any registry) that the receivables wizards use: it holds the
// bound list as rows (each with its DataRow, check mark and cells by column), builds the columns from the item
// type's public properties, and keeps the look and filter settings as set without drawing them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public enum InheritableBoolean { Default, True, False }
    public enum FilterConditionOperator { Equal, Contains, BeginsWith }
    public enum FilterMode { None, Automatic, Manual }
    public enum FilterRowButtonStyle { None, ConditionOperatorDropDown }
    public enum FilterRowUpdateMode { WhenValueChanges, WhenFocusLeaves }
    public enum FocusStyle { None, Solid }
    public enum TotalRowPosition { None, BottomFixed, BottomScrollable }
    public enum VisualStyle { Standard, Office, Office2007 }
    public enum TextAlignment { Near, Center, Far }
    public enum ButtonStyle { NoButton, ButtonCell, TextButton, Ellipsis }
    public enum ColumnType { Text, CheckBox, Image }
    public enum FilterEditType { NoEdit, TextBox, DropDownList }

    public class GridEXLayout
    {
        public string LayoutString { get; set; }
    }

    public class GridEXColumn
    {
        public string Key { get; set; }
        public string DataMember { get; set; }
        public int Index { get; internal set; }
        public int Position => Index;
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public string FormatString { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public TextAlignment HeaderAlignment { get; set; }
        public ButtonStyle ButtonStyle { get; set; }
        public string ButtonText { get; set; }
        public string ButtonToolTipText { get; set; }
        public ColumnType ColumnType { get; set; }
        public FilterEditType FilterEditType { get; set; }
    }

    public class GridEXColumnCollection : List<GridEXColumn>
    {
        public GridEXColumn this[string key] => this.FirstOrDefault(c => c.Key == key);
    }

    public class GridEXTable
    {
        public GridEXColumnCollection Columns { get; } = new GridEXColumnCollection();
    }

    public class GridEXCell
    {
        internal GridEXCell(GridEXRow row, GridEXColumn column) { Row = row; Column = column; }
        public GridEXRow Row { get; }
        public GridEXColumn Column { get; }
        public object Value => Row.GetValue(Column);
    }

    public class GridEXRow
    {
        private readonly GridEX _grid;
        internal GridEXRow(GridEX grid, object dataRow, int position) { _grid = grid; DataRow = dataRow; Position = position; }
        public object DataRow { get; }
        public int Position { get; }
        public bool IsChecked { get; set; }
        public IList<GridEXCell> Cells => _grid.RootTable.Columns.Select(c => new GridEXCell(this, c)).ToList();

        internal object GetValue(GridEXColumn column)
        {
            if (DataRow is System.Data.DataRowView view) return view[column.DataMember];
            return DataRow?.GetType().GetProperty(column.DataMember)?.GetValue(DataRow);
        }
    }

    public class ColumnActionEventArgs : EventArgs
    {
        public ColumnActionEventArgs(GridEXColumn column) => Column = column;
        public GridEXColumn Column { get; }
    }

    public class EditingCellEventArgs : CancelEventArgs
    {
        public EditingCellEventArgs(GridEXColumn column, object value) { Column = column; Value = value; }
        public GridEXColumn Column { get; }
        public object Value { get; set; }
    }

    public class RowLoadEventArgs : EventArgs
    {
        public RowLoadEventArgs(GridEXRow row) => Row = row;
        public GridEXRow Row { get; }
    }

    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
    public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);
    public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);

    public class GridEX : Control, ISupportInitialize
    {
        private object _dataSource;
        private List<GridEXRow> _rows = new List<GridEXRow>();
        private int _current = -1;

        public bool AllowCardSizing { get; set; }
        public InheritableBoolean AllowEdit { get; set; }
        public bool AlternatingColors { get; set; }
        public string BuiltInTextsData { get; set; }
        public FilterConditionOperator DefaultFilterRowComparison { get; set; }
        public GridEXLayout DesignTimeLayout { get; set; }
        public FilterMode FilterMode { get; set; }
        public FilterRowButtonStyle FilterRowButtonStyle { get; set; }
        public FilterRowUpdateMode FilterRowUpdateMode { get; set; }
        public FocusStyle FocusStyle { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public bool RecordNavigator { get; set; }
        public TotalRowPosition TotalRowPosition { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public GridEXTable RootTable { get; private set; } = new GridEXTable();

        public event ColumnActionEventHandler ColumnButtonClick;
        public event EditingCellEventHandler EditingCell;
        public event RowLoadEventHandler LoadingRow;

        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout(false);

        /// <summary>Binding a list makes one row per item; the columns are built once, from the first items' type.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var items = (value as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                if (value is System.Data.DataTable table) items = table.DefaultView.Cast<object>().ToList();
                if (RootTable.Columns.Count == 0) RetrieveStructure();
                _rows = items.Select((o, i) => new GridEXRow(this, o, i)).ToList();
                _current = _rows.Count > 0 ? 0 : -1;
                foreach (var r in _rows) LoadingRow?.Invoke(this, new RowLoadEventArgs(r));
            }
        }

        public void RetrieveStructure()
        {
            RootTable = new GridEXTable();
            var items = (_dataSource as IEnumerable)?.Cast<object>();
            var type = _dataSource?.GetType().GetGenericArguments().FirstOrDefault() ?? items?.FirstOrDefault()?.GetType();
            if (_dataSource is System.Data.DataTable table)
                foreach (System.Data.DataColumn c in table.Columns) AddColumn(c.ColumnName);
            else if (type != null)
                foreach (var p in type.GetProperties()) AddColumn(p.Name);
        }

        private void AddColumn(string name) =>
            RootTable.Columns.Add(new GridEXColumn { Key = name, DataMember = name, Caption = name, Index = RootTable.Columns.Count });

        public int RowCount => _rows.Count;
        public GridEXRow[] GetRows() => _rows.ToArray();
        public GridEXRow[] GetCheckedRows() => _rows.Where(r => r.IsChecked).ToArray();

        public GridEXRow CurrentRow => _current >= 0 && _current < _rows.Count ? _rows[_current] : null;
        public int Row { get => _current; set => _current = value; }
        public GridEXColumn CurrentColumn { get; set; }
        public void CheckAllRecords() { foreach (var r in _rows) r.IsChecked = true; }
        public void UnCheckAllRecords() { foreach (var r in _rows) r.IsChecked = false; }

        /// <summary>The value of a column of the current row, or null when there is none.</summary>
        public object GetValue(int column) => CurrentRow?.GetValue(RootTable.Columns[column]);
        public object GetValue(string column) => CurrentRow?.GetValue(RootTable.Columns[column]);

        /// <summary>
        /// This does nothing in this stub, unlike Janus, which sizes each column to fit its
        /// contents.
        /// </summary>
        public void AutoSizeColumns() { }

        /// <summary>Raises ColumnButtonClick as a click on a column's button in the current row does.</summary>
        public void PerformColumnButtonClick(GridEXColumn column) => ColumnButtonClick?.Invoke(this, new ColumnActionEventArgs(column));
        public bool PerformEditingCell(GridEXColumn column, object value)
        {
            var e = new EditingCellEventArgs(column, value);
            EditingCell?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}

