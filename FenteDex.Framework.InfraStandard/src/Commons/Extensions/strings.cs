using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FenteDex.Framework.InfraStandard.Commons.Cryptography;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    /// <summary>
    /// Text cleaning, conversion and formatting for fiscal documents, receipts and bank APIs.
    /// </summary>
    public static partial class strings
    {
        private static readonly CultureInfo PtBr = new CultureInfo("pt-BR");

        /// <summary>
        /// Accented letters become plain ASCII letters ("ação" gives "acao").
        /// </summary>
        public static string RemoveAccents(this string value)
        {
            if (value == null) return null;
            var sb = new StringBuilder();
            foreach (var c in value.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Keeps ASCII letters, digits and single spaces, with accents removed and the ends
        /// trimmed: "12.345.678/0001-90" gives "12345678000190", "Av. São João, 10" gives
        /// "Av Sao Joao 10". Null stays null.
        /// </summary>
        public static string RemoveIlegalChars(this string value)
        {
            if (value == null) return null;
            return RemoveDuplicatedSpaces(Regex.Replace(value.RemoveAccents(), "[^0-9a-zA-Z ]", string.Empty));
        }

        /// <summary>
        /// For free text of fiscal XML (infCpl, xTexto): accents removed, line breaks and the
        /// characters XML or the SEFAZ reject (&amp; &lt; &gt; " ' |) dropped, punctuation kept.
        /// </summary>
        public static string RemoveIlegalCharsDFe(this string value)
        {
            if (value == null) return null;
            var text = Regex.Replace(value.RemoveAccents(), @"[\r\n\t]", " ");
            return RemoveDuplicatedSpaces(Regex.Replace(text, "[^\x20-\x7E]|[&<>\"'|]", string.Empty));
        }

        /// <summary>
        /// RemoveIlegalCharsDFe cut to at most maxLength characters.
        /// </summary>
        public static string RemoveCharsDFe(this string value, int maxLength)
        {
            return RemoveIlegalCharsDFe(value)?.Left(maxLength).Trim();
        }

        /// <summary>
        /// Same as RemoveIlegalChars: symbols dropped, accents removed.
        /// </summary>
        public static string RemoveSymbolsDiacritics(this string value) => RemoveIlegalChars(value);

        public static string RemoveIlegalCharsOnlyLetters(this string value)
        {
            if (value == null) return null;
            return RemoveDuplicatedSpaces(Regex.Replace(value.RemoveAccents(), "[^a-zA-Z ]", string.Empty));
        }

        /// <summary>
        /// Keeps only ASCII letters and digits; accented letters are deleted, not converted.
        /// </summary>
        public static string RemoveSpecialChars(this string input)
        {
            return Regex.Replace(input, @"[^0-9a-zA-Z]", string.Empty);
        }

        public static string RemoveDuplicatedSpaces(this string value)
        {
            return value == null ? null : Regex.Replace(value, " {2,}", " ").Trim();
        }

        public static string RemoveAllNamespaces(this string xml) => XmlHandler.RemoveAllNamespaces(xml);

        public static string ToOnlyNumbers(this string value)
        {
            return value == null ? null : Regex.Replace(value, @"[^\d]", string.Empty);
        }

        /// <summary>
        /// Reads both the fiscal XML form ("1234.56") and the Brazilian form ("1.234,56"): a comma
        /// marks the Brazilian form. Blank or unreadable text gives 0.
        /// </summary>
        public static decimal ToDecimal(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0m;
            var culture = value.Contains(",") ? PtBr : CultureInfo.InvariantCulture;
            return decimal.TryParse(value.Trim(), NumberStyles.Number, culture, out var result) ? result : 0m;
        }

        public static double ToDouble(this string value) => (double)ToDecimal(value);

        /// <summary>
        /// Whole number of the text, 0 when blank or not a whole number.
        /// </summary>
        public static int ToInteger(this string value)
        {
            return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }

        public static long ToLong(this string value)
        {
            return long.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }

        /// <summary>
        /// CPF (11 digits) or CNPJ (14 digits) when the text is their digits or their mask; other
        /// text of 8 to 14 digits is a state registration (IE), which each state formats with its
        /// own mask; Unknown otherwise.
        /// </summary>
        public static TipoDeDocumentoIDEnum GetIdentificationDocType(this string value)
        {
            var digits = value.ToOnlyNumbers();
            var isCpfCnpj = value?.Trim() == digits || value?.Trim() == digits.ToCPFCNPJ();
            switch (digits?.Length)
            {
                case 11 when isCpfCnpj: return TipoDeDocumentoIDEnum.CPF;
                case 14 when isCpfCnpj: return TipoDeDocumentoIDEnum.CNPJ;
                case >= 8 and <= 14: return TipoDeDocumentoIDEnum.InscricaoEstadual;
                default: return TipoDeDocumentoIDEnum.Unknown;
            }
        }

        /// <summary>
        /// Masks a CPF as 000.000.000-00 and a CNPJ as 00.000.000/0000-00; any other text is
        /// returned unchanged.
        /// </summary>
        public static string ToCPFCNPJ(this string value)
        {
            var digits = value.ToOnlyNumbers();
            switch (digits?.Length)
            {
                case 11: return Convert.ToUInt64(digits).ToString(@"000\.000\.000\-00");
                case 14: return Convert.ToUInt64(digits).ToString(@"00\.000\.000\/0000\-00");
                default: return value;
            }
        }

        public static string ToCpfCnpj(this string value) => ToCPFCNPJ(value);

        public static string ToCEP(this string value)
        {
            var digits = value.ToOnlyNumbers();
            return digits?.Length == 8 ? digits.Substring(0, 5) + "-" + digits.Substring(5) : value;
        }

        /// <summary>
        /// Indented XML; text that is not XML is returned unchanged.
        /// </summary>
        public static string ToPrettyXml(this string xml)
        {
            try
            {
                return XDocument.Parse(xml).ToString();
            }
            catch (Exception)
            {
                return xml;
            }
        }

        /// <summary>
        /// Each word capitalised, the connectives de/da/do/das/dos/e/ou in lower case.
        /// </summary>
        public static string ToProperCase(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return value;
            var lower = new[] { "de", "da", "do", "das", "dos", "e", "ou" };
            var words = RemoveDuplicatedSpaces(value.ToLower()).Split(' ');
            return string.Join(" ", words.Select((w, i) => i > 0 && lower.Contains(w) ? w : char.ToUpper(w[0]) + w.Substring(1)));
        }

        /// <summary>
        /// Base64 of the bytes of the file at the given path.
        /// </summary>
        public static string ToEncodeBase64(this string file)
        {
            return Convert.ToBase64String(File.ReadAllBytes(file));
        }

        /// <summary>
        /// The text as the system's default code page carries it (what an ANSI library receives);
        /// null stays null.
        /// </summary>
        public static string ToEncodeDefault(this string value)
        {
            return value == null ? null : Encoding.Default.GetString(Encoding.Default.GetBytes(value));
        }

        /// <summary>
        /// The UTF-8 text whose Base64 is given.
        /// </summary>
        public static string ToDecodeBase64(this string value)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }

        /// <summary>
        /// Substring that stops at the end of the text instead of throwing; null stays null.
        /// </summary>
        public static string ToSubstringDelimiter(this string value, int start, int length)
        {
            if (value == null || start >= value.Length)
                return value == null ? null : string.Empty;
            return value.Substring(start, Math.Min(length, value.Length - start));
        }

        /// <summary>
        /// Trims the text and cuts it to length. With complete, pads it to length with fill, on
        /// the side the alignment says (Left pads at the right, Right at the left, Center on both).
        /// </summary>
        public static string FormatText(this string value, int length, bool complete = false, enum_Alignment alignment = enum_Alignment.Left, char fill = ' ')
        {
            var text = (value ?? string.Empty).Trim().Left(length);
            if (!complete) return text;

            switch (alignment)
            {
                case enum_Alignment.Right:
                    return text.PadLeft(length, fill);
                case enum_Alignment.Center:
                    return text.PadLeft(text.Length + (length - text.Length) / 2, fill).PadRight(length, fill);
                default:
                    return text.PadRight(length, fill);
            }
        }

        /// <summary>
        /// Joins a base address and a service path with exactly one "/" between them.
        /// </summary>
        public static string FormatURL(this string url, string serviceName)
        {
            return (url ?? string.Empty).TrimEnd('/') + "/" + (serviceName ?? string.Empty).TrimStart('/');
        }

        public static string Right(this string value, int length)
        {
            if (value == null) return null;
            return value.Length <= length ? value : value.Substring(value.Length - length);
        }

        public static string Left(this string value, int length)
        {
            if (value == null) return null;
            return value.Length <= length ? value : value.Substring(0, length);
        }

        public static string GetFirstName(this string value)
        {
            return value?.Trim().Split(' ')[0];
        }

        public static bool IsEmpty(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNullOrDefault<T>(this T value)
        {
            return value == null || value.Equals(default(T)) || (value is string s && s.Length == 0);
        }

        public static bool IsNull(this object value) => value == null;

        public static byte[] Compress_FileToDB(this string value) => ZipFile.Compress_FileToDB(value);

        public static string Decompress_FileToDB(this byte[] value) => ZipFile.Decompress_FileToDB(value);

        public static object UnSerializer(this string xml, Type type) => XmlHandler.UnSerializer(xml, type);

        public static string DesencriptarECF(this string value) => TsCripto.DesencriptarECF(value);

        /// <summary>
        /// One field of a 44-digit access key of an NF-e/NFC-e/CT-e/MDF-e: cUF(2) AAMM(4)
        /// CNPJ(14) mod(2) serie(3) nNF(9) tpEmis(1) cNF(8) cDV(1).
        /// </summary>
        public static string ObterDadosChaveAcessoDFe(this string chave, enum_DFe_ChaveAcesso campo)
        {
            var sizes = new[] { 2, 4, 14, 2, 3, 9, 1, 8, 1 };
            var key = chave.ToOnlyNumbers();
            var start = sizes.Take((int)campo).Sum();
            return key.Substring(start, sizes[(int)campo]);
        }
    }
}
