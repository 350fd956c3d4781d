// Stand-in for Syncfusion.WinForms.DataGridConverter, Syncfusion.XlsIO, Syncfusion.Pdf and
// Syncfusion.Windows.Forms.PdfViewer (the outside suite is not served): the grid's records exported to an
// Excel workbook (SpreadsheetML 2003 XML, which Excel opens for either version) or to a PDF list (one line
// per record), and a viewer that reads such a PDF back to count and print its pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;

namespace Syncfusion.WinForms.DataGridConverter
{
    public class ExcelExportingOptions
    {
        public bool AllowOutlining { get; set; }
    }

    public class PdfExportingOptions
    {
        public bool AutoColumnWidth { get; set; }
        public bool AutoRowHeight { get; set; }
        public bool ExportGroupSummary { get; set; }
        public bool ExportTableSummary { get; set; }
        public bool RepeatHeaders { get; set; }
        public bool FitAllColumnsInOnePage { get; set; }
    }

    public static class DataGridExportExtensions
    {
        internal static List<string[]> Table(SfDataGrid grid, CollectionViewAdv view)
        {
            var columns = grid.Columns.Where(c => c.Visible).ToList();
            var rows = new List<string[]> { columns.Select(c => c.HeaderText ?? c.MappingName).ToArray() };
            rows.AddRange(view.Records.Select(r => columns.Select(c => Convert.ToString(view.GetValue(r, c.MappingName))).ToArray()));
            return rows;
        }

        /// <summary>
        /// options is ignored and every cell is written as text, whereas Syncfusion's exporter
        /// keeps value types and applies the options.
        /// </summary>
        public static Syncfusion.XlsIO.ExcelEngine ExportToExcel(this SfDataGrid grid, CollectionViewAdv view, ExcelExportingOptions options) =>
            new Syncfusion.XlsIO.ExcelEngine(Table(grid, view));

        /// <summary>
        /// options is ignored, so summaries and repeated headers are never written, though
        /// Syncfusion's exporter writes them when asked.
        /// </summary>
        public static Syncfusion.Pdf.PdfDocument ExportToPdf(this SfDataGrid grid, PdfExportingOptions options = null) =>
            new Syncfusion.Pdf.PdfDocument(Table(grid, grid.View).Select(r => string.Join(" | ", r)));
    }
}

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2010 }

    public interface IWorkbook
    {
        ExcelVersion Version { get; set; }
        void SaveAs(Stream stream);
    }

    public interface IApplication
    {
        IList<IWorkbook> Workbooks { get; }
    }

    public class ExcelEngine : IApplication, IDisposable
    {
        internal ExcelEngine(List<string[]> rows) => Workbooks = new List<IWorkbook> { new Workbook(rows) };
        public IApplication Excel => this;
        public IList<IWorkbook> Workbooks { get; }
        /// <summary>
        /// Does nothing, whereas the XlsIO engine releases the workbooks it holds.
        /// </summary>
        public void Dispose() { }

        class Workbook : IWorkbook
        {
            static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";
            readonly List<string[]> _rows;
            public Workbook(List<string[]> rows) => _rows = rows;
            /// <summary>
            /// Version is kept but SaveAs always writes SpreadsheetML XML, whereas XlsIO writes the
            /// file format of the set version.
            /// </summary>
            public ExcelVersion Version { get; set; } = ExcelVersion.Excel2010;

            public void SaveAs(Stream stream)
            {
                var sheet = new XElement(Ss + "Worksheet", new XAttribute(Ss + "Name", "Sheet1"),
                    new XElement(Ss + "Table", _rows.Select(r => new XElement(Ss + "Row",
                        r.Select(v => new XElement(Ss + "Cell", new XElement(Ss + "Data", new XAttribute(Ss + "Type", "String"), v)))))));
                new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                    new XElement(Ss + "Workbook", new XAttribute("xmlns", Ss.NamespaceName), new XAttribute(XNamespace.Xmlns + "ss", Ss.NamespaceName), sheet)).Save(stream);
            }
        }
    }
}

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        readonly List<string> _lines;
        public PdfDocument() => _lines = new List<string>();
        internal PdfDocument(IEnumerable<string> lines) => _lines = lines.ToList();
        public void Save(Stream stream) => CrystalDecisions.CrystalReports.Engine.PdfList.Write(stream, _lines);
    }
}

namespace Syncfusion.Windows.Forms.PdfViewer
{
    public class PdfDocumentView : System.Windows.Forms.Control
    {
        List<List<string>> _pages = new List<List<string>>();
        public int PageCount => _pages.Count;

        /// <summary>Reads the text lines of each page of a PDF written by the export.</summary>
        public void Load(Stream stream)
        {
            stream.Position = 0;
            // Text is found only as Tj strings in uncompressed streams, so other PDFs give no
            // lines, unlike Syncfusion's viewer, which shows any PDF.
            var pdf = Encoding.GetEncoding(1252).GetString(new BinaryReader(stream).ReadBytes((int)stream.Length));
            _pages = Regex.Matches(pdf, @"stream\n(.*?)\nendstream", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Matches(m.Groups[1].Value, @"\((.*)\) Tj").Cast<Match>()
                    .Select(t => Regex.Replace(t.Groups[1].Value, @"\\(.)", "$1")).ToList()).ToList();
        }

        public PrintDocument PrintDocument
        {
            get
            {
                var document = new PrintDocument();
                int page = 0;
                document.PrintPage += (sender, e) =>
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, 9))
                        e.Graphics.DrawString(string.Join("\n", _pages[page]), font, Brushes.Black, e.MarginBounds.Location);
                    e.HasMorePages = ++page < _pages.Count;
                };
                return document;
            }
        }
    }
}
