/*
 * Joins byte arrays by writing both into a MemoryStream and returning a new array, and reads a
 * certificate's expiry date.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static class bytes
    {
        public static byte[] AddBytes(this byte[] bArray, string Value)
        {
            // Text is encoded as ASCII, so characters outside it become '?'.
            return AddBytes(bArray, Encoding.ASCII.GetBytes(Value));
        }

        public static byte[] AddBytes(this byte[] bArray, byte[] newByte)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(bArray, 0, bArray.Length);
            stream.Write(newByte, 0, newByte.Length);
            return stream.ToArray();
        }

        public static System.DateTime GetExpirationDate(this X509Certificate2 value) => value.NotAfter;
    }
}
