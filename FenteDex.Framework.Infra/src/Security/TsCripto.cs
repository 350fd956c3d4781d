/*
 * Offers two reversible text ciphers. Encriptar and Desencriptar both run the same RC4 routine,
 * EnDeCrypt, over a fixed key; RC4 XORs each character with a keystream byte, so one routine
 * serves both directions. The flag only changes how characters above code 256 become numbers.
 * EncriptarECF and DesencriptarECF shift each printable ASCII character by offsets from the Visual
 * Basic random generator, which is reseeded the same way on every call so both sides draw the same
 * sequence.
 */
using Microsoft.VisualBasic;
using System;
using System.Text;

namespace FenteDex.Framework.Infra.Security
{
    public class TsCripto
    {
        private static char Chr(int codigo)
        {
            return (char)codigo;
        }

        private static int Asc(string letra, bool IsIgnore)
        {            
            // For a one-character string this is the character's code. When IsIgnore is false,
            // codes above 256 are replaced by the character's first Windows-1252 byte, so '€'
            // (8364) becomes 128.
            int result = System.Convert.ToChar(letra);            
            if (result > 256 && !IsIgnore) 
                result = Encoding.GetEncoding(1252).GetBytes(letra)[0];
            return result;
        }

        public static string Encriptar(string sz) => EnDeCrypt(sz, true);
        public static string Desencriptar(string sz) => EnDeCrypt(sz, false);

        public static string EncriptarECF(string str)
        {
            string to_text = string.Empty;
            CipherPWD(m_KeyEcf, str, ref to_text);
            return to_text;
        }
        public static string DesencriptarECF(string str)
        {
            string to_text = string.Empty;
            DecipherPWD(m_KeyEcf, str, ref to_text);
            return to_text;
        }

        private static string EnDeCrypt(string sz, bool IsIgnore)
        {
            int[] a = new int[256];
            int[] Key = new int[256];
            int b = 0;
            int c = 0;
            int d = 0;
            int temp = 0;
            const string m_Key = "00000000-0000-0000-0000-000000000000                                                                                                                                                                                                                           ";            
            // The key characters are cycled to fill all 256 Key entries, while a starts as the
            // identity permutation 0..255.
            for (int i = 0; i < 256; i++)
            {
                Key[i] = Asc(m_Key.Substring(i % m_Key.Length, 1), IsIgnore);
                a[i] = i;
            }
            // Key scheduling swaps each entry with one chosen by a running sum of permutation and
            // key values, so the same key always gives the same permutation.
            for (int i = 0; i < 256; i++)
            {
                b = (b + a[i] + Key[i]) % 256;
                temp = a[i];
                a[i] = a[b];
                a[b] = temp;
            }
            // Resets both indexes before keystream generation: d is the incrementing index and b
            // the accumulating one, as in RC4's output phase.
            b = temp = 0;
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < sz.Length; i++)
            {
                d = (d + 1) % 256;
                b = (b + a[d]) % 256;
                temp = a[d];
                a[d] = a[b];
                a[b] = temp;
                // c is the next keystream byte (0..255), taken from the permutation after the
                // swap.
                c = a[(a[d] + a[b]) % 256];
                var temp2 = Asc(sz.Substring(i, 1), IsIgnore) ^ c;
                // The byte cast keeps only the low 8 bits of the XOR result, which is then turned
                // back into text through code page 1252, one byte per input character.
                stringBuilder.Append(Encoding.GetEncoding(1252).GetString(new byte[] { (byte)temp2 }));
            }
            return stringBuilder.ToString();
        }

        private const string m_KeyEcf = "000000";

        private static void CipherPWD(string password, string from_text, ref string to_text)
        {
            int min_printable = 32;
            int max_printable = 126;
            int size = (max_printable - min_printable + 1);

            long seed = 29777428L;

            // Rnd(-1) followed by Randomize with the fixed seed restarts the generator at the same
            // point on every call, and DecipherPWD relies on this to reproduce the offsets.
            VBMath.Rnd(-1);
            VBMath.Randomize(seed);
            for (int i = 0; i < from_text.Length; i++)
            {                
                int val = Strings.Asc(from_text.Substring(i, 1));
                // Characters outside 32..126 are dropped from the output and consume no random
                // value.
                if (val >= min_printable && val <= max_printable)
                {
                    val -= min_printable;
                    // Rnd returns a value in [0, 1), so the offset ranges 0..95 over a
                    // 95-character alphabet. Example: 'A' (65) becomes 33, plus offset 10 gives
                    // 43, which is stored as 75, 'K'.
                    seed = (int)((size + 1) * VBMath.Rnd());
                    val = (val + (int)seed) % size;
                    val += min_printable;
                    to_text += Strings.Chr(val);
                }
            }
        }
        private static void DecipherPWD(string password, string from_text, ref string to_text)
        {
            int min_printable = 32;
            int max_printable = 126;
            int size = (max_printable - min_printable + 1);
            long seed = 29777428L;

            Microsoft.VisualBasic.VBMath.Rnd(-1);
            Microsoft.VisualBasic.VBMath.Randomize(seed);

            for (int i = 0; i < from_text.Length; i++)
            {                
                int val = Strings.Asc(from_text.Substring(i, 1));
                if (val >= min_printable && val <= max_printable)
                {
                    val -= min_printable;
                    seed = (int)((size + 1) * VBMath.Rnd());
                    // C# keeps the sign of a remainder, so a negative difference needs the
                    // correction below. Example: ')' (41) gives 9, and 9 - 10 = -1 becomes 94,
                    // which is 126, '~'.
                    val = (val - (int)seed) % size;
                    if (val < 0)
                    {
                        val += size;
                    }
                    val += min_printable;
                    to_text += Strings.Chr(val);
                }
            }
        }
    }
}
