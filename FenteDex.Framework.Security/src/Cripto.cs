/*
 * Encrypts strings with DES under a fixed static key and IV and returns the result as Base64, and
 * DoDecryption reverses that. The two methods undo each other only while both use the same _Key
 * and _IV. Null or empty input gives an empty string in both directions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenteDex.Framework.Security {
    public class Cripto {
        private static byte[] _Key = Encoding.UTF8.GetBytes("CHANGEME");
        private static byte[] _IV = new byte[8] {1, 18, 35, 52, 69, 86, 103, 120};
        /// <summary>
        /// Replaced by a new provider in each call; the key and IV are passed explicitly to every
        /// CreateEncryptor and CreateDecryptor call.
        /// </summary>
        private static DESCryptoServiceProvider desCrypto;

        public static string DoEncryption(string value) {
            var result = "";

            if (string.IsNullOrEmpty(value))
                return string.Empty;

            var inputByteArray = Encoding.UTF8.GetBytes(value);
            using (desCrypto = new DESCryptoServiceProvider()) {
                using (var ms = new MemoryStream()) {
                    var cs = new CryptoStream(ms, desCrypto.CreateEncryptor(_Key, _IV), CryptoStreamMode.Write);
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // Writes the final padded block; without it the last partial block would be
                    // missing from ms.
                    cs.FlushFinalBlock();
                    ms.Position = 0;
                    result = Convert.ToBase64String(ms.ToArray());
                }
            }

            return result;
        }

        public static string DoDecryption(string value) {
            var result = "";

            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // FromBase64String throws FormatException for text that is not valid Base64.
            var inputByteArray = Convert.FromBase64String(value);
            using (desCrypto = new DESCryptoServiceProvider()) {
                using (var ms = new MemoryStream(inputByteArray)) {
                    var cs = new CryptoStream(ms, desCrypto.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read);
                    // Plaintext is never longer than its padded ciphertext, so this buffer is
                    // large enough; only the bytes this Read returned are decoded.
                    var output = new byte[inputByteArray.Length];
                    var read = cs.Read(output, 0, output.Length);

                    result = Encoding.UTF8.GetString(output, 0, read);
                }
            }

            return result;
        }
    }
}
