// Stand-in for Chilkat.FileAccess (outside Chilkat library, not served): reads a text file in the
// named charset.
using System.IO;
using System.Text;

namespace Chilkat
{
    public class FileAccess
    {
        public string ReadEntireTextFile(string path, string charset)
        {
            try
            {
                return File.ReadAllText(path, Encoding.GetEncoding(charset));
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
