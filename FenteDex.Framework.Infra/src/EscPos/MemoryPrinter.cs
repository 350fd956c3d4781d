/*
 * Printer that gathers written bytes in memory instead of sending them to a device; GetAllData
 * returns a copy of everything written so far, and no Reader is set.
 */
using System.IO;

namespace FenteDex.Framework.Infra.EscPos
{
    public class MemoryPrinter : BasePrinter
    {
        private MemoryStream _ms;

        public MemoryPrinter()
        {
            _ms = new MemoryStream();
            Writer = new BinaryWriter(_ms);
        }

        public byte[] GetAllData()
        {
            return _ms.ToArray();
        }

        protected override void OverridableDispose()
        {
            _ms?.Close();
            _ms?.Dispose();
        }
    }
}
