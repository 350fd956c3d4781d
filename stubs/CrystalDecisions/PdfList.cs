// Part of the CrystalDecisions stand-in (also compiled into the Syncfusion stand-in for its PDF export):
// writes lines of text as a PDF (A4 pages, Helvetica, WinAnsi).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class PdfList
    {
        public const int LinesPerPage = 70;

        public static void Write(string path, IList<string> lines)
        {
            using (var file = new FileStream(path, FileMode.Create))
                Write(file, lines);
        }

        public static void Write(Stream file, IList<string> lines)
        {
            var pages = Enumerable.Range(0, (lines.Count + LinesPerPage - 1) / LinesPerPage)
                .Select(p => lines.Skip(p * LinesPerPage).Take(LinesPerPage).ToList()).ToList();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                $"<< /Type /Pages /Count {pages.Count} /Kids [{string.Join(" ", pages.Select((_, i) => $"{4 + 2 * i} 0 R"))}] >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
                foreach (var line in page)
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
                objects.Add($"<< /Length {Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
            }

            {
                long start = file.Position;
                var offsets = new List<long>();
                void Put(string s) { var b = Latin1.GetBytes(s); file.Write(b, 0, b.Length); }
                Put("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(file.Position - start);
                    Put($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
                }
                var xref = file.Position - start;
                Put($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
                foreach (var o in offsets) Put($"{o:D10} 00000 n \n");
                Put($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            }
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding(1252);
    }
}
