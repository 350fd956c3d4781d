// Stand-in for org.pdfclown.files (File, SerializationModeEnum) of the PDF Clown library, which is
// not served; the work is done by PDFsharp.
using System;
using System.IO;

namespace org.pdfclown.files
{
    public enum SerializationModeEnum { Standard, Incremental, Compact }

    /// <summary>A PDF file in memory holding one document.</summary>
    public class File : IDisposable
    {
        public File() { Document = new documents.Document(this); }

        public documents.Document Document { get; }

        public void Save(Stream stream, SerializationModeEnum mode)
        {
            Document.Flush();
            Document.Inner.Save(stream, false);
        }

        public void Save(string path, SerializationModeEnum mode)
        {
            using (var fs = System.IO.File.Create(path))
                Save(fs, mode);
        }

        public void Dispose() => Document.Inner.Dispose();
    }
}
