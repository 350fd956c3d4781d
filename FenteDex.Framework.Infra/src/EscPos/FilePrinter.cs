/*
 * Printer that writes to an existing file, opened with FileMode.Open so a missing path throws in
 * the constructor; writer and reader share the same FileStream.
 */
using System.IO;

namespace FenteDex.Framework.Infra.EscPos
{
    public class FilePrinter : BasePrinter
    {
        private readonly FileStream _file;

        public FilePrinter(string filePath)
        {
            _file = File.Open(filePath, FileMode.Open);

            Writer = new BinaryWriter(_file);
            Reader = new BinaryReader(_file);
        }

        protected override void Dispose(bool disposing)
        {
            // Forwards to the base with false whatever value was passed in.
            base.Dispose(false);
        }

        protected override void OverridableDispose()
        {
            _file?.Close();
            _file?.Dispose();
        }
    }
}
