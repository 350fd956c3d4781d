// Stand-in for org.pdfclown.documents (Document, Page, Pages) of the PDF Clown library, which is
// not served; the work is done by PDFsharp. Sizes are in points.
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Pdf;

namespace org.pdfclown.documents
{
    public class Document
    {
        internal Document(files.File file)
        {
            File = file;
            Inner = new PdfDocument();
            Pages = new Pages(this);
        }

        public files.File File { get; }
        public Pages Pages { get; }
        internal PdfDocument Inner { get; }
        internal readonly List<contents.composition.PrimitiveComposer> Composers = new List<contents.composition.PrimitiveComposer>();

        internal void Flush()
        {
            foreach (var c in Composers) c.Flush();
        }
    }

    public class Pages : List<Page>
    {
        private readonly Document _doc;
        internal Pages(Document doc) { _doc = doc; }
        public new void Add(Page page) { base.Add(page); }
    }

    public class Page
    {
        public Page(Document context, SizeF size)
        {
            Document = context;
            // Unlike PDF Clown, where a page joins the document only through Pages.Add, the page
            // enters the saved PDF here, in construction order.
            Inner = context.Inner.AddPage();
            Inner.Width = PdfSharp.Drawing.XUnit.FromPoint(size.Width);
            Inner.Height = PdfSharp.Drawing.XUnit.FromPoint(size.Height);
        }

        public Document Document { get; }
        public SizeF Size => new SizeF((float)Inner.Width.Point, (float)Inner.Height.Point);
        internal PdfPage Inner { get; }
    }
}
