/*
 * Compression helpers over System.IO.Compression, paired by format. Compress and the file overload
 * of Decompress handle a file and its .gz copy, CompressBase64 pairs with DecompressBase64, and
 * Compress_FileToDB pairs with Decompress_FileToDB. Every method uses GZip except the StringToDB
 * pair, which uses raw Deflate, so bytes from one format cannot be read by the other's reader.
 * Strings are encoded as UTF-8 before compressing.
 */
using System.IO;
using System.IO.Compression;

namespace FenteDex.Framework.InfraStandard.Commons
{
    public class ZipFile
    {
        /// <summary>
        /// Writes fileName + ".gz", e.g. a.txt to a.txt.gz, overwriting any existing one. The
        /// original is deleted only after the streams are closed, so the GZip trailer is on disk
        /// first.
        /// </summary>
        public static string Compress(string fileName)
        {
            string fileGz = fileName + ".gz";

            var fileInfo = new FileInfo(fileName);
            using (FileStream fileInput = fileInfo.OpenRead())
            {
                using (FileStream compressedFileStream = File.Create(fileGz))
                {
                    using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                    {
                        // Copies in 4096-byte chunks until Read returns 0 at end of file.
                        var buffer = new byte[4096];
                        int numRead;
                        while ((numRead = fileInput.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            compressionStream.Write(buffer, 0, numRead);
                        }
                    }
                }
            }

            if (File.Exists(fileGz))
                File.Delete(fileName);

            return fileGz;
        }

        public static byte[] CompressToByte(string basestring)
        {
            MemoryStream outStream = new MemoryStream();

            // leaveOpen keeps outStream open when the GZip stream is disposed; disposal writes the
            // trailer, so ToArray must come after the using block.
            using (GZipStream gzipStream = new GZipStream(outStream, CompressionMode.Compress, true))
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(basestring);
                gzipStream.Write(bytes, 0, bytes.Length);
            }

            return outStream.ToArray();
        }

        public static string CompressBase64(string basestring)
        {
            byte[] byteArray = null;

            using (var StreamBase = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(basestring)))
            using (var StreamBaseGZip = new MemoryStream())
            {
                //Passando tudo do StreamBase para o StreamBaseGZip
                using (var compress = new GZipStream(StreamBaseGZip, CompressionMode.Compress))
                    StreamBase.CopyTo(compress);

                // Read after the GZip stream has been disposed, which flushes the trailer and
                // closes this MemoryStream; ToArray still works on a closed MemoryStream.
                byteArray = StreamBaseGZip.ToArray();
            }

            return System.Convert.ToBase64String(byteArray);
        }

        public static void Decompress(string fileName)
        {
            var fileInfo = new FileInfo(fileName);
            using (FileStream inputGzfileStream = fileInfo.OpenRead())
            {
                string currentFileName = fileInfo.FullName;
                // Drops the last extension, so a.txt.gz becomes a.txt, which is created or
                // overwritten; the .gz file is kept.
                string origFileName = currentFileName.Remove(currentFileName.Length - fileInfo.Extension.Length);

                using (FileStream outputFileStream = File.Create(origFileName))
                {
                    using (GZipStream decompressionStream = new GZipStream(inputGzfileStream, CompressionMode.Decompress))
                    {
                        var buffer = new byte[4096];
                        int numRead;
                        while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            outputFileStream.Write(buffer, 0, numRead);
                        }
                    }
                }
            }
        }

        public static MemoryStream Decompress(Stream fileStream)
        {
            // Returned with its position at the end, so the caller must rewind before reading; the
            // GZip stream also closes the input stream when disposed.
            MemoryStream outputFileStream = new MemoryStream();

            using (GZipStream decompressionStream = new GZipStream(fileStream, CompressionMode.Decompress))
            {
                var buffer = new byte[4096];
                int numRead;
                while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                    outputFileStream.Write(buffer, 0, numRead);
            }

            return outputFileStream;
        }

        public static MemoryStream DecompressBase64(string base64string)
        {
            MemoryStream outputFileStream = new MemoryStream();

            using (GZipStream decompressionStream = new GZipStream(new MemoryStream(System.Convert.FromBase64String(base64string)), CompressionMode.Decompress, true))
            {
                var buffer = new byte[4096];
                int numRead;
                while ((numRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    outputFileStream.Write(buffer, 0, numRead);
                }
            }

            // Rewound so the caller can read the decompressed bytes at once.
            outputFileStream.Position = 0;

            return outputFileStream;
        }

        /// <summary>
        /// Produces the same bytes as CompressBase64 before its Base64 step.
        /// </summary>
        public static byte[] Compress_FileToDB(string input)
        {
            using (var StreamBase = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(input)))
            using (var StreamBaseGZip = new MemoryStream())
            {
                using (var compress = new GZipStream(StreamBaseGZip, CompressionMode.Compress))
                    StreamBase.CopyTo(compress);

                return StreamBaseGZip.ToArray();
            }
        }

        public static string Decompress_FileToDB(byte[] input)
        {
            string convertToString = string.Empty;
            using (MemoryStream outputFileStream = new MemoryStream())
            {
                // The decompressed bytes are copied out, rewound and read back as text with
                // StreamReader's default UTF-8.
                using (GZipStream decompressionStream = new GZipStream(new MemoryStream(input), CompressionMode.Decompress, false))
                    decompressionStream.CopyTo(outputFileStream);

                outputFileStream.Position = 0;
                using (StreamReader reader = new StreamReader(outputFileStream))
                    convertToString = reader.ReadToEnd();
            }
            return convertToString;
        }

        public static byte[] Compress_StringToDB(string valueStr)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // Use the newly created memory stream for the compressed data.
                using (DeflateStream compressor =
                    new DeflateStream(output, CompressionMode.Compress))
                {
                    // Disposing the writer flushes the text through the Deflate stream and closes
                    // it, finishing the compressed data before output.ToArray.
                    using (StreamWriter writer = new StreamWriter(compressor, System.Text.Encoding.UTF8))
                    {
                        writer.Write(valueStr);
                    }
                }
                return output.ToArray();
            }
        }

        public static string Decompress_StringToDB(byte[] valueByte)
        {
            // Decompress the data to a string.
            using (MemoryStream input = new MemoryStream(valueByte))
            {
                // Expects raw Deflate data as made by Compress_StringToDB; GZip bytes from the
                // other methods fail here.
                using (DeflateStream decompressor = new DeflateStream(input, CompressionMode.Decompress))
                {
                    using (StreamReader reader = new StreamReader(decompressor, System.Text.Encoding.UTF8))
                        return reader.ReadToEnd();
                }
            }
        }
    }
}
