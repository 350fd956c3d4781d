using System.IO;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public static class Encode
    {
        /// <summary>Encoding of a text file from its byte order mark; UTF-8 when it has none.</summary>
        public static Encoding GetEncodingFile(string path)
        {
            using (var reader = new StreamReader(path, Encoding.UTF8, true))
            {
                reader.Peek();
                return reader.CurrentEncoding;
            }
        }
    }
}
