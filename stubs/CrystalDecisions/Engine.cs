// Stand-in for CrystalDecisions.CrystalReports.Engine (the outside report engine is not served): a report
// holds named tables filled by SetDataSource, parameters and subreports, and Export writes them as a PDF
// list (one line per row; the .rpt layouts are not part of the stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Table
    {
        public Table(string name) => Name = name;
        public string Name { get; }
        public DataTable Data { get; private set; }

        /// <summary>Reads the rows now (a DataTable, or any list or query of objects, one column per property).</summary>
        public void SetDataSource(object source)
        {
            if (source is DataTable table) { Data = table.Copy(); return; }
            var items = ((IEnumerable)source).Cast<object>().ToList();
            var properties = items.Count == 0 ? new PropertyDescriptorCollection(null) : TypeDescriptor.GetProperties(items[0]);
            Data = new DataTable(Name);
            foreach (PropertyDescriptor p in properties)
                Data.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var item in items)
                Data.Rows.Add(properties.Cast<PropertyDescriptor>().Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
        }
    }

    public class Tables : IEnumerable<Table>
    {
        readonly List<Table> _tables = new List<Table>();

        public Table this[string name]
        {
            get
            {
                var table = _tables.FirstOrDefault(t => t.Name == name);
                if (table == null) _tables.Add(table = new Table(name));
                return table;
            }
        }

        public Table this[int index] => _tables[index];
        public int Count => _tables.Count;
        public IEnumerator<Table> GetEnumerator() => _tables.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class ReportDocument : IDisposable
    {
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        public Database Database { get; } = new Database();
        public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public virtual string Name => GetType().Name;

        public void SetParameterValue(string name, object value) => _parameters[name] = value;

        /// <summary>The data of a report with a single table.</summary>
        public void SetDataSource(object source) => Database.Tables[Name].SetDataSource(source);

        public void Export()
        {
            // Any destination other than a disk file or format other than PDF throws
            // NotSupportedException here, unlike Crystal Reports, which also exports formats such
            // as Word or Excel and to destinations besides disk files.
            if (ExportOptions.ExportDestinationType != ExportDestinationType.DiskFile || ExportOptions.ExportFormatType != ExportFormatType.PortableDocFormat)
                throw new NotSupportedException("The stand-in exports PDF files to disk only.");
            var lines = new List<string>();
            Lines(lines);
            PdfList.Write(((DiskFileDestinationOptions)ExportOptions.DestinationOptions).DiskFileName, lines);
        }

        void Lines(List<string> lines)
        {
            lines.Add(Name);
            lines.AddRange(_parameters.Select(p => $"{p.Key}: {p.Value}"));
            foreach (var table in Database.Tables.Where(t => t.Data != null))
            {
                lines.Add("");
                lines.Add(table.Name);
                lines.Add(string.Join(" | ", table.Data.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                lines.AddRange(table.Data.Rows.Cast<DataRow>().Select(r => string.Join(" | ", r.ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture)))));
            }
            foreach (var sub in Subreports)
            {
                lines.Add("");
                sub.Lines(lines);
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Crystal Reports, where disposing a
        /// ReportDocument frees the report it has loaded.
        /// </summary>
        public void Dispose() { }
    }
}
