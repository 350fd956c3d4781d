// Stand-in for Syncfusion.WinForms.DataGrid.SfDataGrid and Syncfusion.Data (the outside WinForms suite is
// not served): a grid bound to a list, its columns, selection and the view's property access by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.Data
{
    public interface IPropertyAccessProvider
    {
        object GetValue(object record, string propertyName);
    }

    public class CollectionViewAdv : IPropertyAccessProvider
    {
        public CollectionViewAdv(IEnumerable source) => Records = source?.Cast<object>().ToList() ?? new List<object>();
        public IList<object> Records { get; }
        public IPropertyAccessProvider GetPropertyAccessProvider() => this;

        public object GetValue(object record, string propertyName) =>
            record is System.Data.DataRowView row ? row[propertyName] : record?.GetType().GetProperty(propertyName)?.GetValue(record, null);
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

    public class SfDataGrid : Control
    {
        object _dataSource;
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public object SelectedItem { get; set; }
        public Syncfusion.Data.CollectionViewAdv View { get; private set; } = new Syncfusion.Data.CollectionViewAdv(null);

        /// <summary>Binding a list makes its records the view; the columns are those of the record type unless set.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var list = value is System.Data.DataTable table ? table.DefaultView : value as IEnumerable;
                View = new Syncfusion.Data.CollectionViewAdv(list);
                if (Columns.Count == 0 && View.Records.FirstOrDefault() is object first && !(first is System.Data.DataRowView))
                    Columns.AddRange(first.GetType().GetProperties().Select(p => new GridTextColumn { MappingName = p.Name, HeaderText = p.Name }));
                else if (Columns.Count == 0 && value is System.Data.DataTable dt)
                    Columns.AddRange(dt.Columns.Cast<System.Data.DataColumn>().Select(c => new GridTextColumn { MappingName = c.ColumnName, HeaderText = c.ColumnName }));
            }
        }
    }
}
