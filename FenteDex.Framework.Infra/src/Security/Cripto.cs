/*
 * Encrypts strings with DES under a fixed static key and IV and returns Base64, and DoDecryption
 * reverses that. A value round-trips only while both methods share _Key and _IV. Null or empty
 * input gives an empty string in both directions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenteDex.Framework.Infra.Security
{
    public class Cripto
    {
        private static byte[] _Key = Encoding.UTF8.GetBytes("CHANGEME");
        private static byte[] _IV = new byte[] { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78 };
        /// <summary>
        /// A new provider is assigned to this field on every call and disposed by that call's using
        /// block, so it is not reused between calls.
        /// </summary>
        private static DESCryptoServiceProvider desCrypto;

        public static string DoEncryption(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            string result;
            var inputByteArray = Encoding.UTF8.GetBytes(value);

            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (var mStream = new MemoryStream())
                {
                    CryptoStream cStream = new CryptoStream(mStream, desCrypto.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write);
                    cStream.Write(inputByteArray, 0, inputByteArray.Length);
                    cStream.FlushFinalBlock();
                    mStream.Position = 0;
                    // UTF-8 bytes are padded up to whole 8-byte DES blocks. For example, "abc" (3
                    // bytes) becomes 8 cipher bytes and then a 12-character Base64 string.
                    result = Convert.ToBase64String(mStream.ToArray());
                }
            }

            return result;
        }
        public static string DoDecryption(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            string result;
            // Throws FormatException when the input is not valid Base64.
            var inputByteArray = Convert.FromBase64String(value);
            
            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (var mStream = new MemoryStream(inputByteArray))
                {
                    CryptoStream cStream = new CryptoStream(mStream, desCrypto.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read);
                    // Plaintext with its padding removed is never longer than the ciphertext, so a
                    // buffer of the input length always holds it. nLenght counts the bytes
                    // actually filled.
                    byte[] bytes = new byte[inputByteArray.Length];
                    // CryptoStream may hand back fewer bytes per Read on .NET (Core), so read to the end.
                    int nLenght = 0, read;
                    while ((read = cStream.Read(bytes, nLenght, bytes.Length - nLenght)) > 0)
                        nLenght += read;
                    result = Encoding.UTF8.GetString(bytes, 0, nLenght);
                }
            }

            return result;
        }
    }
}
