/*
 * Static text helpers for fixed-width padding and wrapping, path splitting and joining, accent and
 * symbol stripping, proper casing, and char-to-byte conversion. The methods are independent: each
 * works only on its arguments, returns a new string or array and keeps no state between calls, so
 * they can be called in any order. Several are extension methods on string. Several build their
 * result with repeated concatenation or Replace loops rather than in a single pass.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FenteDex.Admin.Framework.Library
{
    public static class Strings
    {
        public const string urlFilaVersao = @"http://srv-queue.example/downloadqueue/app/#/report";

        /// <summary>
        /// Appends each byte's decimal value with no separator, so { 7, 200 } gives "7200"; an
        /// empty array gives an empty string.
        /// </summary>
        public static string ByteArrayToString(byte[] byteArray)
        {
            var sz = String.Empty;

            for (var i = 0; i < byteArray.Length; i++)
                sz += byteArray[i];

            return sz;

        }

        /// <summary>
        /// Scans from the end for the last backslash and returns the trimmed text before it, so
        /// "C:\dir\file.txt" gives "C:\dir". Input with no backslash, or empty after trimming,
        /// comes back trimmed and otherwise unchanged.
        /// </summary>
        public static string ExtrairPath(string sz)
        {
            sz = sz.Trim();
            if (sz != String.Empty)
            {
                for (var i = sz.Length - 1; i >= 0; i--)
                {
                    if (sz.Substring(i, 1) != "\\")
                        continue;

                    sz = sz.Substring(0, i);
                    break;
                }
            }
            return sz;
        }

        /// <summary>
        /// Right-aligns and zero-fills, so Formatar("123", 5) gives "00123".
        /// </summary>
        public static string Formatar(string str, int length)
        {
            return Formatar(str, length, "0");
        }

        public static string Formatar(string str, int length, string fill)
        {
            return Formatar(str, length, fill, true);
        }

        /// <summary>
        /// Truncates first and then pads, so the result is always exactly length characters. Right
        /// alignment keeps the rightmost characters and pads on the left: "123456" with length 4
        /// gives "3456". Left alignment keeps the leftmost characters and pads on the right. Only
        /// the first character of fill is used.
        /// </summary>
        public static string Formatar(string str, int length, string fill, bool alinhaADireita)
        {
            if (length < str.Length)
            {
                if (alinhaADireita)
                    str = str.Substring(str.Length - length);
                else
                    str = str.Substring(0, length);
            }
            // Only one of the two operands is non-empty, chosen by alinhaADireita.
            return (alinhaADireita ? str.PadLeft(length, fill[0]) : "") + (alinhaADireita ? "" : str.PadRight(length, fill[0]));
        }

        /// <summary>
        /// Pads the text with extra spaces so that, when it is read in fixed slices of length
        /// characters, no word straddles a slice boundary. Each pass moves one full slice into
        /// sRetorno, and whatever is left at the end (no longer than length) is appended as it is.
        /// Text no longer than length is returned unchanged.
        /// </summary>
        public static string FormatarTexto(string sz, int length)
        {
            string sRetorno = String.Empty;

            if (sz.Length > length)
            {
                while (sz != String.Empty && sz.Length > length)
                {
                    // The slice already ends on a space, so it can be cut here unchanged.
                    if (sz[length - 1] == ' ')
                    {
                        sRetorno += sz.Substring(0, length);
                        sz = sz.Substring(length);
                        continue;
                    }

                    if (sz[length - 1] != ' ')
                    {
                        // A one-letter word would be split. Inserting a space before the space at
                        // length-2 pushes that letter into the next slice.
                        if (sz[length - 2] == ' ')
                        {
                            sz = sz.Insert(length - 2, " ");
                            sRetorno += sz.Substring(0, length);
                            sz = sz.Substring(length);
                            continue;
                        }
                        else
                        {
                            // Walks back from length-2 to the nearest space and counts the
                            // characters checked. Inserting that many spaces there moves the split
                            // word to the start of the next slice. Trace with length 10 and "abcd
                            // efghijkl": the space is at 4 and 5 characters are checked, so 5
                            // spaces go in, the next pass cuts "abcd" plus six spaces, and
                            // "efghijkl" is appended.
                            int iRemendo = 0;
                            bool bFormatou = false;
                            for (int i = length - 2; i >= 0; i--)
                            {
                                iRemendo++;
                                if (sz[i] == ' ')
                                {
                                    bFormatou = true;
                                    sz = sz.Insert(i, " ".PadLeft(iRemendo));
                                    break;
                                }
                            }
                            // A single word longer than the slice has no space to move back to, so
                            // it is hard-cut at length.
                            if (!bFormatou)
                            {
                                sRetorno += sz.Substring(0, length);
                                sz = sz.Substring(length);
                                continue;
                            }
                        }
                    }
                }
                if (sz != String.Empty)
                    sRetorno += sz;
            }
            else
                sRetorno = sz;

            return sRetorno;
        }

        /// <summary>
        /// Counts "\n" occurrences, not lines: "a\nb" gives 1, and text with no newline gives 0.
        /// </summary>
        public static int NumberOfLines(string str)
        {
            var iLines = 0;
            for (int i = str.IndexOf("\n", 0); i != -1; i = str.IndexOf("\n", i + 1))
                iLines++;
            return iLines;
        }

        /// <summary>
        /// A single Replace can leave pairs behind ("    " becomes "  "), so the loop repeats until
        /// no double space remains. The result is then trimmed at both ends.
        /// </summary>
        public static string RemoveDuplicateEmptys(string str)
        {
            while (str.IndexOf("  ", StringComparison.Ordinal) != -1)
                str = str.Replace("  ", " ");
            return str.Trim();
        }

        /// <summary>
        /// Maps each of the 48 accented vowels, Ç and Ñ in column 0 to the plain letter of the same
        /// case in column 1, and replaces them one table row at a time. Characters not in the table
        /// are left as they are.
        /// </summary>
        public static string RemoveSpecialSymbols(this string str)
        {
            string[,] caracteres = new string[48, 2];
            caracteres[0 , 0] = "Á";
            caracteres[1 , 0] = "À";
            caracteres[2 , 0] = "Ã";
            caracteres[3 , 0] = "Â";
            caracteres[4 , 0] = "Ä";

            caracteres[5 , 0] = "É";
            caracteres[6 , 0] = "È";
            caracteres[7 , 0] = "Ê";
            caracteres[8 , 0] = "Ë";

            caracteres[9 , 0] = "Í";
            caracteres[10, 0] = "Ì";
            caracteres[11, 0] = "Î";
            caracteres[12, 0] = "Ï";

            caracteres[13, 0] = "Ó";
            caracteres[14, 0] = "Ò";
            caracteres[15, 0] = "Õ";
            caracteres[16, 0] = "Ô";
            caracteres[17, 0] = "Ö";

            caracteres[18, 0] = "Ú";
            caracteres[19, 0] = "Ù";
            caracteres[20, 0] = "Û";
            caracteres[21, 0] = "Ü";

            caracteres[22, 0] = "á";
            caracteres[23, 0] = "à";
            caracteres[24, 0] = "ã";
            caracteres[25, 0] = "â";
            caracteres[26, 0] = "ä";

            caracteres[27, 0] = "é";
            caracteres[28, 0] = "è";
            caracteres[29, 0] = "ê";
            caracteres[30, 0] = "ë";

            caracteres[31, 0] = "í";
            caracteres[32, 0] = "ì";
            caracteres[33, 0] = "î";
            caracteres[34, 0] = "ï";

            caracteres[35, 0] = "ó";
            caracteres[36, 0] = "ò";
            caracteres[37, 0] = "õ";
            caracteres[38, 0] = "ô";
            caracteres[39, 0] = "ö";

            caracteres[40, 0] = "ú";
            caracteres[41, 0] = "ù";
            caracteres[42, 0] = "û";
            caracteres[43, 0] = "ü";

            caracteres[44, 0] = "Ç";
            caracteres[45, 0] = "ç";

            caracteres[46, 0] = "Ñ";
            caracteres[47, 0] = "ñ";

            caracteres[0 , 1] = "A";
            caracteres[1 , 1] = "A";
            caracteres[2 , 1] = "A";
            caracteres[3 , 1] = "A";
            caracteres[4 , 1] = "A";

            caracteres[5 , 1] = "E";
            caracteres[6 , 1] = "E";
            caracteres[7 , 1] = "E";
            caracteres[8 , 1] = "E";

            caracteres[9 , 1] = "I";
            caracteres[10, 1] = "I";
            caracteres[11, 1] = "I";
            caracteres[12, 1] = "I";

            caracteres[13, 1] = "O";
            caracteres[14, 1] = "O";
            caracteres[15, 1] = "O";
            caracteres[16, 1] = "O";
            caracteres[17, 1] = "O";

            caracteres[18, 1] = "U";
            caracteres[19, 1] = "U";
            caracteres[20, 1] = "U";
            caracteres[21, 1] = "U";

            caracteres[22, 1] = "a";
            caracteres[23, 1] = "a";
            caracteres[24, 1] = "a";
            caracteres[25, 1] = "a";
            caracteres[26, 1] = "a";

            caracteres[27, 1] = "e";
            caracteres[28, 1] = "e";
            caracteres[29, 1] = "e";
            caracteres[30, 1] = "e";

            caracteres[31, 1] = "i";
            caracteres[32, 1] = "i";
            caracteres[33, 1] = "i";
            caracteres[34, 1] = "i";

            caracteres[35, 1] = "o";
            caracteres[36, 1] = "o";
            caracteres[37, 1] = "o";
            caracteres[38, 1] = "o";
            caracteres[39, 1] = "o";

            caracteres[40, 1] = "u";
            caracteres[41, 1] = "u";
            caracteres[42, 1] = "u";
            caracteres[43, 1] = "u";

            caracteres[44, 1] = "C";
            caracteres[45, 1] = "c";

            caracteres[46, 1] = "N";
            caracteres[47, 1] = "n";

            for (int i = 0; i <= caracteres.GetUpperBound(0); i++)
                if (str.IndexOf(caracteres[i, 0]) != -1)
                    str = str.Replace(caracteres[i, 0], caracteres[i, 1]);
            return str;
        }

        /// <summary>
        /// Keeps only ASCII letters and digits, so accented letters are dropped entirely: "São"
        /// gives "So". Running RemoveSpecialSymbols first gives "Sao" instead.
        /// </summary>
        public static string RemoveSpecialChars(this string input)
        {
            return Regex.Replace(input, @"[^0-9a-zA-Z]", string.Empty);
        }

        /// <summary>
        /// In .NET, \d matches any Unicode decimal digit, not only 0-9. "(11) 9876-5432" gives
        /// "1198765432".
        /// </summary>
        public static string OnlyNumber(this string number)
        {
            return Regex.Replace(number, @"[^\d]", string.Empty);
        }

        /// <summary>
        /// Adds a backslash only when the trimmed path does not already end with one, so "C:\temp"
        /// and "a.txt" give "C:\temp\a.txt". An empty path gives "\a.txt".
        /// </summary>
        public static string RetornarCaminhoCompleto(string path, string arquivo)
        {
            path = path.Trim();
            if (path == String.Empty || path.Substring(path.Length - 1, 1) != "\\")
                path += "\\";
            return path + arquivo;
        }

        /// <summary>
        /// Reverses char by char; null or empty input gives an empty string.
        /// </summary>
        public static string StrReverse(this string str)
        {
            var retorno = string.Empty;
            if (!string.IsNullOrEmpty(str))
                for (int i = str.Length - 1; i >= 0; i--)
                    retorno += str[i];
            return retorno;
        }

        /// <summary>
        /// Stores each char's code value in one byte. Convert.ToByte throws OverflowException for
        /// any char above 255.
        /// </summary>
        public static byte[] ToByteArray(string str)
        {
            var byteArray = new byte[str.Length];

            for (var i = 0; i < str.Length; i++)
                byteArray[i] = Convert.ToByte(str[i]);

            return byteArray;
        }

        /// <summary>
        /// Lowercases and trims the text, then uppercases the first character after each space. It
        /// then turns the Portuguese connectors listed below back to lowercase, so "JOÃO DA SILVA"
        /// gives "João da Silva".
        /// </summary>
        public static string ToProperCase(string str)
        {
            var bWordStarted = true;
            var sReturn = "";

            string[] wordsNoCaps = new[] { "De", "Da", "Do", "Das", "Dos", "E", "Ou" };

            str = str.ToLower().Trim();
            for (var i = 0; i < str.Length; i++)
            {
                // Subtracting 32 turns lowercase ASCII and Latin-1 letters such as 'á' into their
                // uppercase forms. If a word starts with a non-letter, the flag is still cleared,
                // so "2nd" stays lowercase.
                var cObj = (char)(str[i] - (bWordStarted && char.IsLetter(str[i]) ? 32 : 0));

                if (bWordStarted)
                    bWordStarted = false;
                else
                    if (str[i] == ' ')
                        bWordStarted = true;

                sReturn += cObj;
            }

            for (int i = 0; i < wordsNoCaps.Length; i++)
            {
                // A connector matches only when it is followed by a space. A last word such as "E"
                // at the end stays capitalized, and a connector as the first word becomes
                // lowercase ("Da Silva" gives "da Silva").
                while (sReturn.IndexOf(wordsNoCaps[i] + " ") != -1)
                    sReturn = sReturn.Replace(wordsNoCaps[i] + " ", wordsNoCaps[i].ToLower() + " ");
            }

            return sReturn;
        }
        public static string ToSqlNumberFormat(decimal valor)
        {
            // Invariant culture writes no group separators and uses '.', so 1234.5m gives "1234.5"
            // whatever the thread culture is.
            return valor.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
        }
    }
}
