// Stand-in for org.pdfclown.documents.contents (fonts, xObjects, entities, composition,
// colorSpaces) of the PDF Clown library, which is not served; the work is done by PDFsharp.
// Coordinates are in points from the top-left corner of the page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using org.pdfclown.documents.contents.fonts;
using org.pdfclown.documents.contents.xObjects;

namespace org.pdfclown.documents.contents.colorSpaces
{
    /// <summary>A gray or RGB colour (0..1 components).</summary>
    public class DeviceRGBColor
    {
        public DeviceRGBColor(double r, double g, double b) { R = r; G = g; B = b; }
        public double R { get; } public double G { get; } public double B { get; }
        public static readonly DeviceRGBColor Black = new DeviceRGBColor(0, 0, 0);
        public static readonly DeviceRGBColor White = new DeviceRGBColor(1, 1, 1);
        internal XColor ToX() => XColor.FromArgb((int)(R * 255), (int)(G * 255), (int)(B * 255));
    }
}

namespace org.pdfclown.documents.contents.fonts
{
    public abstract class Font
    {
        internal abstract XFont Get(double size);

        public double GetWidth(string text, double size)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            return Measure.MeasureString(text, Get(size)).Width;
        }

        private static XGraphics _measure;
        private static XGraphics Measure => _measure ?? (_measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards));
    }

    /// <summary>One of the 14 standard PDF fonts; drawn with a TrueType font of the same family.</summary>
    public class StandardType1Font : Font
    {
        public enum FamilyEnum { Courier, Helvetica, Times, Symbol, ZapfDingbats }

        private readonly Dictionary<double, XFont> _cache = new Dictionary<double, XFont>();

        public StandardType1Font(Document context, FamilyEnum family, bool bold, bool italic)
        {
            Family = family; Bold = bold; Italic = italic;
            FontFiles.Install();
        }

        public FamilyEnum Family { get; }
        public bool Bold { get; }
        public bool Italic { get; }

        internal override XFont Get(double size)
        {
            if (!_cache.TryGetValue(size, out var f))
            {
                var style = (Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
                _cache[size] = f = new XFont(Family.ToString(), size, style);
            }
            return f;
        }
    }

    /// <summary>
    /// Finds the TrueType files behind the standard families: Times is a serif, Helvetica a sans,
    /// Courier a mono font from the DejaVu or Liberation packages (FONTS_DIR may name another folder).
    /// </summary>
    internal class FontFiles : IFontResolver
    {
        private static readonly object Gate = new object();
        private static bool _installed;

        internal static void Install()
        {
            lock (Gate)
            {
                if (_installed) return;
                _installed = true;
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FontFiles();
            }
        }

        private static readonly string[] Dirs =
        {
            Environment.GetEnvironmentVariable("FONTS_DIR") ?? "",
            "/usr/share/fonts/truetype/liberation", "/usr/share/fonts/truetype/dejavu",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts"),
        };

        private static readonly Dictionary<string, string[]> Names = new Dictionary<string, string[]>
        {
            ["Times"] = new[] { "LiberationSerif-Regular.ttf", "DejaVuSerif.ttf", "times.ttf" },
            ["Times-B"] = new[] { "LiberationSerif-Bold.ttf", "DejaVuSerif-Bold.ttf", "timesbd.ttf" },
            ["Helvetica"] = new[] { "LiberationSans-Regular.ttf", "DejaVuSans.ttf", "arial.ttf" },
            ["Helvetica-B"] = new[] { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf", "arialbd.ttf" },
            ["Courier"] = new[] { "LiberationMono-Regular.ttf", "DejaVuSansMono.ttf", "cour.ttf" },
            ["Courier-B"] = new[] { "LiberationMono-Bold.ttf", "DejaVuSansMono-Bold.ttf", "courbd.ttf" },
        };

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            // Symbol and ZapfDingbats are not in the table, so they are drawn with the Times files
            // here, unlike PDF Clown, which writes them as their own standard fonts. Italic is
            // only simulated, because no italic files are listed.
            string fam = Names.ContainsKey(familyName) ? familyName : "Times";
            return new FontResolverInfo(fam + (isBold ? "-B" : ""), false, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            foreach (var name in Names[faceName])
                foreach (var dir in Dirs)
                {
                    if (dir.Length == 0) continue;
                    var p = Path.Combine(dir, name);
                    if (System.IO.File.Exists(p)) return System.IO.File.ReadAllBytes(p);
                }
            // Throws when no listed file exists in any folder, unlike PDF Clown, which names the
            // standard fonts in the PDF and needs no font file.
            throw new FileNotFoundException("No TrueType file found for the font " + faceName + " (install fonts-dejavu-core).");
        }
    }
}

namespace org.pdfclown.documents.contents.xObjects
{
    /// <summary>An image ready to be placed on pages.</summary>
    public class XObject
    {
        internal XObject(XImage image) { Image = image; }
        internal XImage Image { get; }
        public SizeF Size => new SizeF((float)Image.PointWidth, (float)Image.PointHeight);
    }
}

namespace org.pdfclown.documents.contents.entities
{
    /// <summary>A JPEG or PNG image read from a stream.</summary>
    public class Image
    {
        private readonly byte[] _data;
        private Image(byte[] data) { _data = data; }

        public static Image Get(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var data = ms.ToArray();
            bool jpeg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
            bool png = data.Length > 4 && data[0] == 0x89 && data[1] == 0x50;
            return jpeg || png ? new Image(data) : null;
        }

        public XObject ToXObject(Document context) => new XObject(XImage.FromStream(new MemoryStream(_data)));
    }
}

namespace org.pdfclown.documents.contents.composition
{
    public enum XAlignmentEnum { Left, Center, Right, Justify }
    public enum YAlignmentEnum { Top, Middle, Bottom }

    /// <summary>Draws on one page: text, lines, rectangles and images.</summary>
    public class PrimitiveComposer
    {
        private readonly XGraphics _gfx;
        private XGraphicsPath _path = new XGraphicsPath();
        private XPoint _current;
        private Font _font;
        private double _fontSize = 10;
        private double _lineWidth = 1;
        private double[] _dash;
        private XColor _stroke = XColors.Black, _fill = XColors.Black;
        private readonly Stack<XGraphicsState> _states = new Stack<XGraphicsState>();

        public PrimitiveComposer(Page page)
        {
            _gfx = XGraphics.FromPdfPage(page.Inner);
            page.Document.Composers.Add(this);
        }

        public void SetFont(Font font, double size) { _font = font; _fontSize = size; }
        public void SetLineWidth(double width) { _lineWidth = width; }
        public void SetLineDash(double[] dashArray) { _dash = dashArray; }
        public void SetStrokeColor(colorSpaces.DeviceRGBColor c) { _stroke = c.ToX(); }
        public void SetFillColor(colorSpaces.DeviceRGBColor c) { _fill = c.ToX(); }

        /// <summary>Writes text whose top-left corner is at the point.</summary>
        public void ShowText(string text, PointF location)
        {
            if (string.IsNullOrEmpty(text) || _font == null) return;
            _gfx.DrawString(text, _font.Get(_fontSize), new XSolidBrush(_fill), new XPoint(location.X, location.Y), XStringFormats.TopLeft);
        }

        public void StartPath(PointF p) { _current = new XPoint(p.X, p.Y); }
        public void DrawLine(PointF to) { var t = new XPoint(to.X, to.Y); _path.AddLine(_current, t); _current = t; }
        public void DrawLine(PointF from, PointF to) { StartPath(from); DrawLine(to); _path.StartFigure(); }
        public void DrawRectangle(RectangleF r) { _path.AddRectangle(r.X, r.Y, r.Width, r.Height); _path.StartFigure(); }

        public void Stroke()
        {
            var pen = new XPen(_stroke, _lineWidth);
            if (_dash != null && _dash.Length > 0)
            {
                pen.DashStyle = XDashStyle.Custom;
                pen.DashPattern = Array.ConvertAll(_dash, d => d / Math.Max(_lineWidth, 0.01));
            }
            _gfx.DrawPath(pen, _path);
            _path = new XGraphicsPath();
        }

        public void Fill()
        {
            _gfx.DrawPath(new XSolidBrush(_fill), _path);
            _path = new XGraphicsPath();
        }

        public void ShowXObject(XObject xObject, PointF location, SizeF size)
        {
            _gfx.DrawImage(xObject.Image, location.X, location.Y, size.Width, size.Height);
        }

        public void BeginLocalState() { _states.Push(_gfx.Save()); }
        public void End() { if (_states.Count > 0) _gfx.Restore(_states.Pop()); }

        /// <summary>
        /// This does nothing in this stub, because each call above draws straight onto the page
        /// through PDFsharp. PDF Clown writes the composed content into the page only on Flush.
        /// </summary>
        public void Flush() { }
    }
}
