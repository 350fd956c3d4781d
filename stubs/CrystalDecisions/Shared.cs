// Stand-in for CrystalDecisions.Shared and CrystalDecisions.Windows.Forms (the outside report engine is not
// served): the export options the callers set, and the viewer as a plain control holding its report.
namespace CrystalDecisions.Shared
{
    public enum ExportDestinationType { NoDestination, DiskFile }
    public enum ExportFormatType { NoFormat, PortableDocFormat }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object DestinationOptions { get; set; }
    }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : System.Windows.Forms.Control
    {
        public object ReportSource { get; set; }
    }
}
