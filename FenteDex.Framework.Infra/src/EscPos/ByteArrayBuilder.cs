/*
 * Accumulates bytes in a MemoryStream so ESC/POS command fragments can be built up piece by piece
 * and read back as one array. Append writes at the stream's current position, so after Rewind or
 * Seek, later appends overwrite existing bytes instead of extending the end. ToArray copies
 * exactly Length bytes from the stream's backing buffer. Clear and Dispose both close the stream,
 * but Clear then replaces it with a fresh empty one so the builder stays usable.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class ByteArrayBuilder : IDisposable
    {
        private const byte StreamTrue = 1;
        private const byte StreamFalse = 0;
        private MemoryStream store = new MemoryStream();

        /// <summary>
        /// Total stream length, not the current write position, cast to int.
        /// </summary>
        public int Length => (int)store.Length;

        public ByteArrayBuilder Append(byte b)
        {
            AddBytes(new byte[1] { b });
            return this;
        }

        public ByteArrayBuilder Append(IEnumerable<byte> b)
        {
            // Byte arrays go straight to the stream; any other sequence is first copied into a new
            // array.
            if (b is byte[] aBytes)
            {
                AddBytes(aBytes);
                return this;
            }
            AddBytes(b.ToArray());
            return this;
        }

        public void Clear()
        {
            store.Close();
            store.Dispose();
            store = new MemoryStream();
        }

        public void Rewind()
        {
            store.Seek(0L, SeekOrigin.Begin);
        }

        public void Seek(int position)
        {
            store.Seek(position, SeekOrigin.Begin);
        }

        public byte[] ToArray()
        {
            var bytes = new byte[Length];
            // GetBuffer returns the backing array, which can be larger than the data written, so
            // only the first Length bytes are copied.
            Array.Copy(store.GetBuffer(), bytes, Length);
            return bytes;
        }

        public override string ToString()
        {
            return Convert.ToBase64String(ToArray());
        }

        private void AddBytes(byte[] byteArray)
        {
            store.Write(byteArray, 0, byteArray.Length);
        }

        /// <summary>
        /// Reads from the current position, so Rewind or Seek must come first; a short read throws
        /// ApplicationException, and a length of zero returns an empty array without reading.
        /// </summary>
        private byte[] GetBytes(int length)
        {
            var data = new byte[length];
            if (length > 0 && store.Read(data, 0, length) != length)
            {
                throw new ApplicationException("Buffer did not contain " + length + " bytes");
            }

            return data;
        }

        public void Dispose()
        {
            store.Close();
            store.Dispose();
        }
    }
}
