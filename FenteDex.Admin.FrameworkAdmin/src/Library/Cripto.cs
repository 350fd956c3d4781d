/*
 * Encrypts strings to Base64 text and back with DES, using the static key and IV, so output of
 * DoEncryption can be passed to DoDecryption. Text goes to UTF-8 bytes, through a CryptoStream
 * into memory, then to Base64; decryption reverses these steps. Null or empty input yields an
 * empty string both ways.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public class Cripto
    {
        private static DESCryptoServiceProvider desCrypto;

        /// <summary>
        /// Key must contain no more than eight characters
        /// </summary>
        private static byte[] _Key = Encoding.UTF8.GetBytes("CHANGEME");

        /// <summary>
        ///  IV must contains eight 8 bit integers
        /// </summary>
        private static byte[] _IV = new byte[] { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78 };

        public static string DoEncryption(string value)
        {
            if (String.IsNullOrEmpty(value))
                return String.Empty;

            string retorno;

            byte[] src = Encoding.UTF8.GetBytes(value);

            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    CryptoStream cryptoStream = new CryptoStream(memoryStream, desCrypto.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write);
                    cryptoStream.Write(src, 0, src.Length);
                    // Writes the final padded block; without it the trailing bytes would be
                    // missing. Example: 5 UTF-8 bytes pad to one 8-byte block, giving 12 Base64
                    // characters.
                    cryptoStream.FlushFinalBlock();
                    memoryStream.Position = 0;
                    retorno = Convert.ToBase64String(memoryStream.ToArray());
                }
            }

            return retorno;
        }

        public static string DoDecryption(string value)
        {
            if (String.IsNullOrEmpty(value))
                return String.Empty;

            string retorno;

            // Input that is not valid Base64 throws FormatException here.
            byte[] src = Convert.FromBase64String(value);
            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (MemoryStream memoryStream = new MemoryStream(src))
                {
                    CryptoStream cryptoStream = new CryptoStream(memoryStream, desCrypto.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read);
                    // Padding makes ciphertext at least as long as plaintext, so this buffer fits;
                    // the returned length trims the unused tail.
                    byte[] output = new byte[src.Length];
                    int length = cryptoStream.Read(output, 0, output.Length);
                    retorno = Encoding.UTF8.GetString(output, 0, length);
                }
            }

            return retorno;
        }
    }
}
