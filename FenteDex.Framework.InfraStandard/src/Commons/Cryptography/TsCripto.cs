/*
 * Offers three text ciphers behind public method pairs. Encriptar/Desencriptar use an RC4-style
 * stream cipher keyed by m_Key, with output turned into text through code page 1252. The
 * TsServices pair uses the same DES-with-Base64 scheme as Cripto, with this class's own key and
 * IV. The ECF pair applies a position-based shift to printable ASCII, driven by the RndVb table.
 * Asc maps characters to codes for all three ciphers.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Commons.Cryptography
{
    public class TsCripto
    {
        private static DESCryptoServiceProvider desCrypto = default;
        private const string m_Key = "KEY_PLACEHOLDER";
        private const string m_KeyEcf = "ECF_KEY_PLACEHOLDER";
        private static byte[] _Key = Encoding.UTF8.GetBytes("CHANGEME");
        private static byte[] _IV = new byte[] { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78 };
        private static float[] RndVb = new float[] {
            (float)0.606906,
            (float)0.3887968 ,
            (float)0.2100555 ,
            (float)0.1829859 ,
            (float)0.1415752 ,
            (float)0.07116628 ,
            (float)0.5538163 ,
            (float)0.2290963 ,
            (float)0.02106625 ,
            (float)0.6292262 ,
            (float)0.5400369 ,
            (float)0.5392333 ,
            (float)0.5342587 ,
            (float)0.008838415 ,
            (float)0.8936319 ,
            (float)0.2511533 ,
            (float)0.3303834 };

        /// <summary>
        /// Encriptar string
        /// </summary>
        /// <param name="sz">Entrada</param>
        /// <returns>Retorm string encriptada</returns>
        public static string Encriptar(string sz)
        {
            return EnDeCrypt(sz, true);
        }

        /// <summary>
        /// EnDeCrypt XORs each code with a keystream, so decryption runs the same routine; only the
        /// isCripto flag changes how Asc reads the characters.
        /// </summary>
        public static string Desencriptar(string sz)
        {
            return EnDeCrypt(sz, false);
        }

        public static string EncriptarTsServices(string sz)
        {
            return DoEncryption(sz);
        }

        public static string DesencriptarTsServices(string sz)
        {
            return DoDecryption(sz);
        }

        /// <summary>
        /// The result keeps only characters coded 32 to 126; any others in str are dropped, so
        /// decryption cannot bring them back.
        /// </summary>
        public static string EncriptarECF(string str)
        {
            string szRetorno = string.Empty;
            CipherPWD(m_KeyEcf, str, ref szRetorno);
            return szRetorno;
        }

        public static string DesencriptarECF(string str)
        {
            string szRetorno = string.Empty;
            DecipherPWD(m_KeyEcf, str, ref szRetorno);
            return szRetorno;
        }

        private static char Chr(int codigo)
        {
            return Convert.ToChar(codigo);
        }

        /// <summary>
        /// Returns the UTF-16 code of a one-character string. When decrypting, codes above 256 are
        /// mapped back to their code page 1252 byte, undoing the last step of EnDeCrypt; that page
        /// decodes bytes such as 0x80 to characters like '€' (U+20AC).
        /// </summary>
        private static int Asc(string letra, bool isCripto)
        {
            int iVal = Convert.ToChar(letra);
            if (iVal > 256 && !isCripto)
            {
                // Requires code page 1252 to be available to Encoding.GetEncoding.
                iVal = Encoding.GetEncoding(1252).GetBytes(letra)[0];
            }
            return iVal;
        }

        /// <summary>
        /// Same DES CBC routine as Cripto.DoEncryption, using this class's own key and IV fields.
        /// </summary>
        private static string DoEncryption(string value)
        {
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
                    cryptoStream.FlushFinalBlock();
                    stram.Position = 0;
                    FinalString = Convert.ToBase64String(stram.ToArray());
                }
            }

            return FinalString;
        }

        private static string DoDecryption(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            string FinalString = string.Empty;

            var buffer = Convert.FromBase64String(value);
            using (desCrypto = new DESCryptoServiceProvider())
            {
                using (var stram = new MemoryStream(buffer))
                {
                    var cryptoStream = new CryptoStream(stram, desCrypto.CreateDecryptor(_Key, _IV), CryptoStreamMode.Read);
                    byte[] aux = new byte[buffer.Length];
                    var BytesRead = 0;
                    int read;
                    while ((read = cryptoStream.Read(aux, BytesRead, aux.Length - BytesRead)) > 0)
                        BytesRead += read;
                    FinalString = Encoding.UTF8.GetString(aux, 0, BytesRead);
                }
            }
            return FinalString;
        }

        /// <summary>
        /// The first two loops are the RC4 key schedule: a 256-entry permutation is shuffled using
        /// the key characters, repeated cyclically. The third loop is the RC4 keystream step,
        /// producing one byte per input character, which is XORed with that character's code.
        /// </summary>
        private static string EnDeCrypt(string sz, bool isCripto)
        {
            int[] aIIv = new int[256];
            int[] aIcipher = new int[256];
            int iLenCipher;
            int iLen;
            int iAux;
            int iSwapAux;
            int iII = 0;
            int ii;
            StringBuilder str_temp = new StringBuilder("");
            for (ii = 0; ii < 256; ii++)
            {
                aIcipher[ii] = Asc(m_Key.Substring(ii % m_Key.Length, 1), isCripto);
                aIIv[ii] = ii;
            }
            iAux = 0;
            for (int i = 0; i < 256; i++)
            {
                iAux = (iAux + aIIv[i] + aIcipher[i]) % 256;
                iSwapAux = aIIv[i];
                aIIv[i] = aIIv[iAux];
                aIIv[iAux] = iSwapAux;
            }
            iAux = iSwapAux = 0;
            iLen = sz.Length;

            for (ii = 0; ii < iLen; ii++)
            {
                iII = (iII + 1) % 256;
                iAux = (iAux + aIIv[iII]) % 256;
                iSwapAux = aIIv[iII];
                aIIv[iII] = aIIv[iAux];
                aIIv[iAux] = iSwapAux;
                iLenCipher = aIIv[((aIIv[iII] + aIIv[iAux]) % 256)];
                // Only codes 0 to 255 round-trip, because the (byte) cast below keeps just the low
                // 8 bits.
                iLenCipher = Asc(sz.Substring(ii, 1), isCripto) ^ iLenCipher;
                // Each result byte becomes one character through code page 1252, so the output is
                // as long as the input.
                str_temp.Append(Encoding.GetEncoding(1252).GetString(new Byte[] { (byte)iLenCipher }));
            }
            return str_temp.ToString();
        }

        private static void CipherPWD(string password, string from_text, ref string to_text)
        {
            Cripto(from_text, ref to_text);
        }

        private static void DecipherPWD(string password, string from_text, ref string to_text)
        {
            DeCripto(from_text, ref to_text);
        }

        /// <summary>
        /// Maps each printable character to another printable one. It subtracts 32 to get 0..94,
        /// adds k = (int)(96 * RndVb[I % 17]) modulo 95, then adds 32 back. With k = 58, 'A' (65)
        /// gives 33, then (33 + 58) % 95 = 91, then 123, which is '{'. Results are appended to
        /// to_text, which callers pass in empty.
        /// </summary>
        private static void Cripto(string from_text, ref string to_text)
        {
            Int32 I;
            Int32 num;
            Int32 j;
            Int32 k;

            num = 95;
            for (I = 0; I < from_text.Length; I++)
            {
                j = Asc(from_text.Substring(I, 1), true);
                if (j >= 32 && j <= 126)
                {
                    j = j - 32;
                    k = (Int32)((num + 1) * RndVb[I % 17]);
                    j = (j + k) % num;
                    j += 32;
                    to_text = to_text + Chr(j).ToString();
                }
            }
        }

        private static void DeCripto(string from_text, ref string to_text)
        {
            Int32 I;
            Int32 num;
            Int32 j;
            Int32 k;

            num = 95;
            for (I = 0; I < from_text.Length; I++)
            {
                j = Asc(from_text.Substring(I, 1), true);
                if (j >= 32 && j <= 126)
                {
                    j = j - 32;
                    k = (Int32)((num + 1) * RndVb[I % 17]);
                    // C# % keeps the sign of the dividend, so the difference can be negative.
                    // Decrypting 'Y' (89) with k = 58 gives 57 - 58 = -1, which is lifted to 94,
                    // giving back '~' (126).
                    j = (j - k) % num;
                    if (j < 0)
                    {
                        j = j + num;
                    }
                    j += 32;
                    to_text = to_text + Chr(j).ToString();
                }
            }
        }
    }
}
