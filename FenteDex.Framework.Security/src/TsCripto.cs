/*
 * Provides two reversible text ciphers with built-in keys. Encriptar and Desencriptar both run
 * EnDeCrypt, an RC4-style routine that XORs each character code with a keystream byte and emits
 * characters through code page 1252; they differ only in how Asc treats codes above 256.
 * EncriptarECF and DesencriptarECF shift printable ASCII characters by amounts drawn from the VB
 * random generator reset to a fixed seed.
 */
using Microsoft.VisualBasic;
using System;
using System.Text;

namespace FenteDex.Framework.Security {
    /// <summary>
    /// Classe responsável por encriptar e desencriptar um texto qualquer
    /// </summary>
    public class TsCripto {
        private const string m_Key = "ENCRYPTION_KEY_PLACEHOLDER";
        private const string m_KeyEcf = "ECF_KEY_PLACEHOLDER";

        private static char Chr(int codigo) {
            return (char)codigo;
        }

        /// <summary>
        /// With IsIgnore false, codes above 256 are replaced by their first code page 1252 byte;
        /// otherwise the raw UTF-16 code is returned.
        /// </summary>
        private static int Asc(string letra, bool IsIgnore) {
            int codigo = Convert.ToChar(letra);
            if (codigo > 256 & !IsIgnore) {
                codigo = Encoding.GetEncoding(1252).GetBytes(letra)[0];
            }

            return codigo;
        }

        public static string Encriptar(string sz) {
            return EnDeCrypt(sz, true);
        }

        public static string Desencriptar(string sz) {
            return EnDeCrypt(sz, false);
        }

        public static string EncriptarECF(string str) {
            var to_text = "";
            CipherPWD(m_KeyEcf, str, ref to_text);

            return to_text;
        }

        public static string DesencriptarECF(string str) {
            var to_text = "";
            DecipherPWD(m_KeyEcf, str, ref to_text);

            return to_text;
        }

        private static string EnDeCrypt(string sz, bool IsIgnore) {
            var s = new int[256];
            var k = new int[256];

            int i = 0, j = 0;
            int m = 0, t = 0, temp = 0;
            var data = new StringBuilder();

            for (var idx = 0; idx <= 255; idx++) {
                k[idx] = Asc(m_Key.Substring(idx % m_Key.Length, 1), IsIgnore);
                s[idx] = idx;
            }

            // Key scheduling swaps entries of s based on the key bytes, leaving a key-dependent
            // permutation of 0..255.
            for (var idx = 0; idx <= 255; idx++) {
                j = (j + s[idx] + k[idx]) % 256;
                temp = s[idx];
                s[idx] = s[j];
                s[j] = temp;
            }

            i = j = 0;
            for (var idx = 0; idx < sz.Length; idx++) {
                m = (m + 1) % 256;
                j = (j + s[m]) % 256;
                temp = s[m];
                s[m] = s[j];
                s[j] = temp;
                // XOR undoes itself: 'A' (65) with keystream byte 3 gives 66, and 66 with 3 gives
                // 65 again. The byte cast keeps only the low 8 bits of the result.
                t = s[(s[m] + s[j]) % 256];
                data.Append(Encoding.GetEncoding(1252).GetString(new byte[] {
                    (byte)(Asc(sz.Substring(idx, 1), IsIgnore) ^ (int)t)
                }));
            }

            return data.ToString();
        }

        private static void CipherPWD(string password, string from_text, ref string to_text) {
            var start_char = 32;
            var end_char = 126;
            var char_range = end_char - start_char + 1;
            long seed = 29777428;

            // Rnd(-1) followed by Randomize(seed) resets the generator, so every call draws the
            // same sequence, and DecipherPWD relies on that to undo the shifts.
            VBMath.Rnd(-1f);
            VBMath.Randomize((double)seed);

            int c;
            for (var i = 0; i <= from_text.Length - 1; i++) {
                c = Strings.Asc(from_text.Substring(i, 1));
                // Characters outside 32..126 are dropped, so the output can be shorter than the
                // input.
                if (c >= start_char && c <= end_char) {
                    c -= start_char;
                    // Rnd returns values below 1, so the shift falls in 0..95. For example, 'A'
                    // (65) becomes 33, a shift of 10 gives 43, and the output is 75, 'K'.
                    seed = (int)((char_range + 1) * VBMath.Rnd());
                    c = (c + (int)seed) % char_range;
                    c += start_char;
                    to_text = to_text + Strings.Chr(c);
                }
            }
        }

        private static void DecipherPWD(string password, string from_text, ref string to_text) {
            var start_char = 32;
            var end_char = 126;
            var char_range = end_char - start_char + 1;
            long seed = 29777428;

            VBMath.Rnd(-1f);
            VBMath.Randomize((double)seed);

            int c;
            for (var i = 0; i <= from_text.Length - 1; i++) {
                c = Strings.Asc(from_text.Substring(i, 1));
                if (c >= start_char && c <= end_char) {
                    c -= start_char;
                    seed = (int)((char_range + 1) * VBMath.Rnd());
                    // C# % keeps the sign, so a negative remainder is moved back into range: 5 -
                    // 20 = -15 becomes 80.
                    c = (c - (int)seed) % char_range;
                    if (c < 0) {
                        c += char_range;
                    }

                    c += start_char;
                    to_text = to_text + Strings.Chr(c);
                }
            }
        }
    }
}
