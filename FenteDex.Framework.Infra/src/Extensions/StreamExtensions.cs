/*
 * Stream helpers: one reads a whole stream into a single array, the other splits it into arrays of
 * at most a given length.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FenteDex.Framework.Infra.Extensions
{

    public static class StreamExtensions
    {
        /// <summary>
        /// All the bytes of the stream, from its start when it can seek.
        /// </summary>
        public static byte[] ReadToEnd(this Stream stream)
        {
            // A non-seekable stream is read from wherever it currently is.
            if (stream.CanSeek)
                stream.Position = 0;

            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// As an iterator, the null check and buffer allocation run only when enumeration starts.
        /// Each chunk is as long as one Read returned, so 10 bytes with length 4, read fully each
        /// time, give 4, 4 and 2.
        /// </summary>
        public static IEnumerable<byte[]> GetByteChunks(this Stream stream, int length)
        {
            if(stream is null)
            {
                throw new ArgumentNullException(nameof(stream));
            }



            var buffer = new byte[length];

            int numRead;

            while((numRead = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                var chunk = new byte[numRead];

                Array.Copy(buffer, 0, chunk, 0, numRead);

                yield return chunk;
            }
        }
    }
}
