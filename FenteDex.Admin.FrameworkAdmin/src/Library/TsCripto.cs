using System;
using System.Text;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    /// <summary>
    /// Two reversible text ciphers: an RC4-style byte stream keyed by m_Key, and a printable-ASCII
    /// shift driven by the Visual Basic random generator.
    /// </summary>
    public class TsCripto
    {
        //Chave de encriptação
        private const string m_Key = "<ENCRYPTION_KEY>";

        private const string m_KeyEcf = "<ECF_KEY>";

        private static char Chr(int codigo)
        {
            return (char)codigo;

        }

        /// <summary>
        /// Codes above 256 are replaced by their code page 1252 byte unless IsIgnore is set; with
        /// IsIgnore the raw UTF-16 code is returned.
        /// </summary>
        private static int Asc(string letra, bool IsIgnore)
        {
            int Codigo = Convert.ToChar(letra);
            if (Codigo > 256 && !IsIgnore)
                Codigo = System.Text.Encoding.GetEncoding(1252).GetBytes(letra)[0];
            return Codigo;
        }

        public static string Encriptar(string sz)
        {
            // XOR with the keystream is its own inverse, so both directions share EnDeCrypt; only
            // the IsIgnore flag differs.
            return EnDeCrypt(sz, true);
        }

        public static string Desencriptar(string sz)
        {
            return EnDeCrypt(sz, false);
        }


        public static string EncriptarECF(string str)
        {
            string retorno = string.Empty;

            CipherPWD(m_KeyEcf, str, ref retorno);

            return retorno;
        }

        public static string DesencriptarECF(string str)
        {
            string retorno = string.Empty;

            DecipherPWD(m_KeyEcf, str, ref retorno);

            return retorno;
        }

        private static string EnDeCrypt(string sz, bool IsIgnore)
        {
            int[] box1 = new int[256];
            int[] key = new int[256];
            int i = 0;
            int a = 0;
            int j = 0;
            int k = 0;
            int tmp = 0;
            StringBuilder Resultado = new StringBuilder();

            // faz a atribuição das 256 posições do contador e do array da chave.
            for (i = 0; i < 256; i++)
            {
                // Key characters repeat cyclically to fill 256 entries, e.g. with a 10-character
                // key entry 13 uses character 3.
                key[i] = Asc(m_Key.Substring(i % m_Key.Length, 1), IsIgnore);
                box1[i] = i;
            }

            // Faz a insersão do vetor de posições
            // garantindo que todas as posições de 0 a 255
            // estão presentes dentro do vetor box.
            for (j = 0; j < 256; j++)
            {
                // Only swaps are made, so box1 remains a permutation of 0..255.
                a = (a + box1[j] + key[j]) % 256;
                tmp = box1[j];
                box1[j] = box1[a];
                box1[a] = tmp;
            }

            // j is left at 256 by the loop above, so the first step gives (256 + 1) % 256 = 1.
            a = tmp = 0;
            for (int iString = 0; iString < sz.Length; iString++)
            {
                j = (j + 1) % 256;
                a = (a + box1[j]) % 256;
                tmp = box1[j];
                box1[j] = box1[a];
                box1[a] = tmp;

                // encriptação
                i = box1[(box1[j] + box1[a]) % 256];
                // The byte cast below keeps only the low 8 bits of k.
                k = Asc(sz.Substring(iString, 1), IsIgnore) ^ i;
                // One output character per input character, decoded from a single code page 1252
                // byte.
                Resultado.Append(Encoding.GetEncoding(1252).GetString(new byte[] { (byte)k }));

            }

            return Resultado.ToString();

        }

        /// <summary>
        /// Shifts printable ASCII (32..126, 95 codes) by pseudorandom amounts; other characters are
        /// dropped, so the output can be shorter than the input.
        /// </summary>
        private static void CipherPWD(string password, string from_text, ref string to_text)
        {
            int first_ascii = 32;
            int last_ascii = 126;
            int num_ascii = last_ascii - first_ascii + 1;
            double Seed = 29777428;
            int ch;


            // Initialize the random number generator.
            Microsoft.VisualBasic.VBMath.Rnd(-1);
            // Rnd(-1) before Randomize makes the sequence depend only on Seed, so every call
            // replays the same shifts and DecipherPWD can undo them.
            Microsoft.VisualBasic.VBMath.Randomize(Seed);

            // Process each character.
            for (int i = 0; i < from_text.Length; i++)
            {
                // Get the character's ASCII value.
                ch = Microsoft.VisualBasic.Strings.Asc(from_text.Substring(i, 1));

                // Process this character if it's a legal ASCII value.
                if (ch >= first_ascii && ch <= last_ascii)
                {
                    // Shift into the range 0 - num_ascii - 1
                    ch -= first_ascii;

                    // Generate the pseudorandom number.
                    Seed = (int)((num_ascii + 1) * Microsoft.VisualBasic.VBMath.Rnd());
                    // Shift the ASCII value and copy it into the output string.
                    ch = (ch + (int)Seed) % num_ascii;
                    // The shift is 0..95; e.g. 'A' (65) becomes 33, shift 40 gives 73, plus 32 is
                    // 105 ('i').
                    ch += first_ascii;
                    to_text = to_text + Microsoft.VisualBasic.Strings.Chr(ch).ToString();

                }
            }
        }

        /// <summary>
        /// Must draw Rnd in the same order as CipherPWD; both skip non-printable characters without
        /// drawing, so the sequences stay aligned.
        /// </summary>
        private static void DecipherPWD(string password, string from_text, ref string to_text)
        {
            int first_ascii = 32;
            int last_ascii = 126;
            int num_ascii = last_ascii - first_ascii + 1;
            double Seed = 29777428;
            int ch;



            // Initialize the random number generator.

            Microsoft.VisualBasic.VBMath.Rnd(-1);
            Microsoft.VisualBasic.VBMath.Randomize(Seed);

            // Process each character.
            for (int i = 0; i < from_text.Length; i++)
            {
                // Get the character's ASCII value.
                ch = Microsoft.VisualBasic.Strings.Asc(from_text.Substring(i, 1));

                // Process this character if it's a legal ASCII value.
                if (ch >= first_ascii && ch <= last_ascii)
                {
                    // Shift into the range 0 - num_ascii - 1
                    ch -= first_ascii;

                    // Generate the pseudorandom number.
                    Seed = (int)((num_ascii + 1) * Microsoft.VisualBasic.VBMath.Rnd());

                    // Shift the ASCII value back and copy it into the output string.
                    ch = (ch - (int)Seed) % num_ascii;
                    // C# % keeps the sign of the dividend, so negatives are wrapped: (5 - 40) % 95
                    // = -35, plus 95 is 60.
                    if (ch < 0) ch += num_ascii;
                    ch += first_ascii;
                    to_text = to_text + Microsoft.VisualBasic.Strings.Chr(ch).ToString();

                }
            }
        }
    }
}
