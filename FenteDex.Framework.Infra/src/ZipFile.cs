/*
 * Compression helpers built on GZipStream and DeflateStream, covering files on disk, in-memory
 * streams, base64 text and strings, with text encoded as UTF-8. Compress_FileToDB and
 * Decompress_FileToDB form a gzip pair, and CompressToByte produces the same gzip-over-UTF-8
 * layout. Compress_StringToDB and Decompress_StringToDB form a raw-deflate pair with no gzip
 * header, so bytes from one pair cannot be read by the other.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FenteDex.Framework.Infra
{
    public class ZipFile
    {
        /// <summary>
        /// Comprime o arquivo
        /// </summary>
        /// <param name="fileName">Nome do arquivo a ser comprimido</param>
        /// <returns></returns>
        public static string Compress(string fileName)
        {
            string newFileName = fileName + ".gz";

            FileInfo fileToBeCompressed = new FileInfo(fileName);

            using (FileStream originalFileStream = fileToBeCompressed.OpenRead())
            {
                using (FileStream compressedFileStream = File.Create(newFileName))
                {
                    using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                    {
                        // Copies in 4096-byte chunks until Read returns 0, writing only numRead
                        // bytes each time so the last short chunk is not padded.
                        byte[] buffer = new byte[4096];

                        int numRead;

                        while ((numRead = originalFileStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            compressionStream.Write(buffer, 0, numRead);
                        }
                    }
                }
            }

            if (File.Exists(newFileName)) File.Delete(fileName);

            return newFileName;
        }

        /// <summary>
        /// Comprime a string e gera um vetor de byte
        /// </summary>
        /// <param name="basestring">string a ser comprimida</param>
        /// <returns></returns>
        public static Byte[] CompressToByte(string basestring)
        {
            // leaveOpen keeps ms usable. The using block must end before ToArray, because
            // disposing the GZipStream writes the final block and footer.
            MemoryStream ms = new MemoryStream();

            using (GZipStream stream = new GZipStream(ms, CompressionMode.Compress, true))
            {
                byte[] msgSource = System.Text.Encoding.UTF8.GetBytes(basestring);
                stream.Write(msgSource, 0, msgSource.Length);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Descomprime o arquivo
        /// </summary>
        /// <param name="fileName">Nome do arquivo a ser descomprimido</param>
        /// <returns></returns>
        public static void Decompress(string fileName)
        {
            FileInfo fileToDecompress = new FileInfo(fileName);

            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                string currentFileName = fileToDecompress.FullName;
                string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

                using (FileStream decompressedFileStream = File.Create(newFileName))
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        byte[] buffer = new byte[4096];

                        int numRead;

                        while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            decompressedFileStream.Write(buffer, 0, numRead);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Descomprime o a stream do arquivo
        /// </summary>
        /// <param name="fileStream">Stream a ser descomprimida</param>
        /// <returns></returns>
        public static MemoryStream Decompress(Stream fileStream)
        {
            MemoryStream ms = new MemoryStream();

            using (GZipStream decompressionStream = new GZipStream(fileStream, CompressionMode.Decompress))
            {
                byte[] buffer = new byte[4096];

                int numRead;

                while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    ms.Write(buffer, 0, numRead);
                }
            }

            return ms;
        }

        /// <summary>
        /// Invalid base64 throws FormatException from Convert. Unlike the stream overload, Position
        /// is reset to 0, so the result can be read directly.
        /// </summary>
        public static MemoryStream DecompressBase64(string base64string)
        {
            var bytes = Convert.FromBase64String(base64string);

            MemoryStream ms = new MemoryStream();

            using (GZipStream decompressionStream = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress, true))
            {
                byte[] buffer = new byte[4096];

                int numRead;

                while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    ms.Write(buffer, 0, numRead);
                }
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Gzip-compresses the UTF-8 bytes of input; Decompress_FileToDB reverses it.
        /// </summary>
        public static byte[] Compress_FileToDB(string input)
        {
            using (var source = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(input)))
            {
                // cria memory stream para escrever "compacta-lo"
                using (MemoryStream compressed = new MemoryStream())
                {
                    using (GZipStream zip = new GZipStream(compressed, CompressionMode.Compress))
                    {
                        source.CopyTo(zip);
                    }
                    // ToArray runs after the GZipStream is disposed, so the gzip footer is
                    // included; reading inside that block would truncate the data.
                    return compressed.ToArray();
                }
            }
        }

        /// <summary>
        /// Expects gzip bytes such as those from Compress_FileToDB or CompressToByte.
        /// </summary>
        public static string Decompress_FileToDB(byte[] input)
        {
            using (MemoryStream result = new MemoryStream())
            {
                using (var fileStream = new MemoryStream(input))
                {
                    using (GZipStream zip = new GZipStream(fileStream, CompressionMode.Decompress, false))
                    {
                        zip.CopyTo(result);
                    }

                    // Rewinds after CopyTo leaves the position at the end; without this, ReadToEnd
                    // would return an empty string.
                    result.Position = 0;

                    // lê os bytes da stream
                    using (StreamReader reader = new StreamReader(result))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }

        }


        /// <summary>
        /// StreamWriter with Encoding.UTF8 writes a byte-order mark before the text into the
        /// deflate stream. Decompress_StringToDB's reader detects and drops it.
        /// </summary>
        public static Byte[] Compress_StringToDB(String valueStr)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (DeflateStream ds = new DeflateStream(stream, CompressionMode.Compress))
                {
                    using (StreamWriter wr = new StreamWriter(ds, System.Text.Encoding.UTF8))
                    {
                        wr.Write(valueStr);
                    }
                }
                // The writer and the DeflateStream are disposed first so all compressed data is
                // flushed into stream before it is copied out.
                return stream.ToArray();
            }
        }
        /// <summary>
        /// Accepts only raw deflate data as produced by Compress_StringToDB; gzip output from the
        /// other helpers is not interchangeable.
        /// </summary>
        public static String Decompress_StringToDB(byte[] valueByte)
        {
            using (MemoryStream stream = new MemoryStream(valueByte))
            {
                using (DeflateStream ds = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    using (StreamReader reader = new StreamReader(ds, System.Text.Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }
    }
}
