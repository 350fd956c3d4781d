using System;
using System.IO;

namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Base of the ESC/POS printers: commands go out through Writer, and what the device sends
    /// back comes in through Reader. A subclass opens its device in the constructor and releases
    /// it in OverridableDispose.
    /// </summary>
    public abstract class BasePrinter : IDisposable
    {
        private bool _disposed;

        protected BinaryWriter Writer { get; set; }

        protected BinaryReader Reader { get; set; }

        public virtual void Write(byte[] bytes)
        {
            Writer.Write(bytes);
            Writer.Flush();
        }

        protected virtual void OverridableDispose()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once: disposing also closes Writer and Reader; the device is always released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                Writer?.Dispose();
                Reader?.Dispose();
            }

            OverridableDispose();
            _disposed = true;
        }
    }
}
