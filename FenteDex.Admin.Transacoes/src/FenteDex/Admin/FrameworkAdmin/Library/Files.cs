/*
 * Merges PDFs held as byte arrays: each one is opened in import mode, its pages are appended to
 * one new document in list order, and that document is saved to memory and returned as bytes.
 */
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public static class Files
    {
        /// <summary>One PDF with the pages of every document, in list order.</summary>
        public static byte[] ConcatenatePdfs(List<byte[]> pdfs)
        {
            using (var destino = new PdfDocument())
            {
                // Import mode is what lets AddPage copy these pages into destino.
                foreach (var pdf in pdfs)
                    using (var origem = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import))
                        foreach (var pagina in origem.Pages)
                            destino.AddPage(pagina);
                using (var ms = new MemoryStream())
                {
                    // Passing false keeps ms open, so ToArray can still read it.
                    destino.Save(ms, false);
                    return ms.ToArray();
                }
            }
        }
    }
}
