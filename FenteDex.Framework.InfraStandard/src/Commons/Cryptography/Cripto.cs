/*
 * Encrypts text with DES in its default CBC mode, using the key and IV held in static fields, and
 * returns Base64; decryption reverses those steps, so the two methods are inverses.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Cryptography
{
    public class Cripto
    {
        /// <summary>
        /// Shared by both methods; each call replaces it with a new provider and disposes that
        /// provider at the end of its using block.
        /// </summary>
        private static DESCryptoServiceProvider desCrypto = default;
        private static byte[] _Key = Encoding.UTF8.GetBytes("CHANGEME");
        private static byte[] _IV = new byte[] { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78 };

        public static string DoEncryption(string value)
        {
            // Null and empty input both give an empty string, so an empty result does not tell
            // them apart.
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            string FinalString = string.Empty;

            var PlainTextBytes = Encoding.UTF8.GetBytes(value);
            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (var stram = new MemoryStream())
                {
                    CryptoStream cryptoStream = new CryptoStream(stram, desCrypto.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write);
                    cryptoStream.Write(PlainTextBytes, 0, PlainTextBytes.Length);
                    // FlushFinalBlock writes the last padded block; without it the output would
                    // lose its tail. With PKCS7 padding a 5-byte text becomes 8 bytes and a
                    // 16-byte text becomes 24.
                    cryptoStream.FlushFinalBlock();
                    stram.Position = 0;
                    FinalString = Convert.ToBase64String(stram.ToArray());
                }
            }

            return FinalString;
        }

        public static string DoDecryption(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            string FinalString = string.Empty;

            // Input that is not valid Base64 throws FormatException here, and nothing catches it.
            var buffer = Convert.FromBase64String(value);
            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (var stram = new MemoryStream(buffer))
                {
                    var cryptoStream = new CryptoStream(stram, desCrypto.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read);
                    // Padding only adds bytes, so the plain text always fits in a buffer as long
                    // as the cipher text.
                    byte[] aux = new byte[buffer.Length];
                    // CryptoStream may hand back fewer bytes per Read on .NET (Core), so read to the end.
                    int BytesRead = 0, read;
                    while ((read = cryptoStream.Read(aux, BytesRead, aux.Length - BytesRead)) > 0)
                        BytesRead += read;
                    FinalString = Encoding.UTF8.GetString(aux, 0, BytesRead);
                }
            }
            return FinalString;
        }
    }
}
