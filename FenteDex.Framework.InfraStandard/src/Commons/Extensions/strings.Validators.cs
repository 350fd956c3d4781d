/*
 * Validators for Brazilian document numbers, phones, e-mail, dates and numeric text. CNPJ and CPF
 * are passed through RemoveIlegalChars, then both check digits are recomputed with CheckDigit and
 * compared with the last two characters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace FenteDex.Framework.InfraStandard.Commons.Extensions
{
    public static partial class strings
    {
        /// <summary>
        /// Modulo-11 check digit of the weighted digits; remainders 0 and 1 give 0.
        /// </summary>
        private static int CheckDigit(string digits, int[] weights)
        {
            // For CPF "529982247" with weights 10 down to 2 the sum is 295, 295 % 11 = 9, and the
            // digit is 11 - 9 = 2. Any non-digit character makes int.Parse throw.
            var resto = digits.Select((c, i) => int.Parse(c.ToString()) * weights[i]).Sum() % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        /// <summary>
        /// True when the text, with punctuation removed, is 14 digits whose two check digits are
        /// right ("11.222.333/0001-81" is valid).
        /// </summary>
        public static bool IsCnpj(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            var cnpj = RemoveIlegalChars(value.Trim());
            if (cnpj.Length != 14)
                return false;

            var d1 = CheckDigit(cnpj.Substring(0, 12), new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            // The second digit weighs the first twelve digits plus d1: "112223330001" gives d1 8
            // and d2 1, matching "81".
            var d2 = CheckDigit(cnpj.Substring(0, 12) + d1, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            return cnpj.EndsWith($"{d1}{d2}");
        }

        public static bool IsCNPJ(this string value) => IsCnpj(value);

        /// <summary>
        /// True when the text, with punctuation removed, is 11 digits whose two check digits are
        /// right ("529.982.247-25" is valid).
        /// </summary>
        public static bool IsCpf(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            var cpf = RemoveIlegalChars(value.Trim());
            // Repeated digits such as "11111111111" pass the checksum, so they are rejected here.
            if (cpf.Length != 11 || cpf == new string(cpf[0], 11))
                return false;

            var d1 = CheckDigit(cpf.Substring(0, 9), new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 });
            var d2 = CheckDigit(cpf.Substring(0, 9) + d1, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
            return cpf.EndsWith($"{d1}{d2}");
        }

        public static bool IsCPF(this string value) => IsCpf(value);

        /// <summary>Up to 11 digits is a CPF, more a CNPJ (punctuation ignored).</summary>
        public static Enumerators.enum_CPFCNPJ KindOfDocument(this string value) =>
            (RemoveIlegalChars(value ?? string.Empty) ?? string.Empty).Length <= 11 ? Enumerators.enum_CPFCNPJ.CPF : Enumerators.enum_CPFCNPJ.CNPJ;

        public static bool IsCellPhone(this string value)
        {
            // Accepts a two-digit area code without zeros, optional parentheses and space, then
            // eight digits starting 2-8 or nine starting 9 then 1-9, with an optional hyphen
            // before the last four: "(11) 91234-5678" matches. A null value makes Regex.IsMatch
            // throw.
            return Regex.IsMatch(value, @"^\(?[1-9]{2}\)? ?(?:[2-8]|9[1-9])[0-9]{3}\-?[0-9]{4}$");
        }

        public static bool IsEmail(this string value)
        {
            // The top-level label is 2 to 17 letters or digits; a null value throws.
            return Regex.IsMatch(value, @"^([0-9a-zA-Z]+([\+\-_\.][0-9a-zA-Z]+)*)@(([0-9a-zA-Z][-\w]*\.)+[a-zA-Z0-9]{2,17})$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Exactly dd/MM/yyyy.
        /// </summary>
        public static bool IsDate(this string value)
        {
            return DateTime.TryParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        public static bool IsTime(this string value) => TimeSpan.TryParse(value, out _);

        /// <summary>
        /// A number in the current culture ("1,5" under pt-BR).
        /// </summary>
        public static bool IsNumeric(this string value) => decimal.TryParse(value, out _);

        public static bool IsIPAddress(this string ip)
        {
            // Commas are read as dots, so "192,168,0,1" is accepted; null or empty gives false.
            ip = ip?.Replace(",", ".");
            return !string.IsNullOrEmpty(ip) && IPAddress.TryParse(ip, out _);
        }

        /// <summary>
        /// Each uses the current culture with the default number style, and null text gives false.
        /// </summary>
        public static bool IsByte(this string value) => byte.TryParse(value, out _);
        public static bool IsInt16(this string value) => short.TryParse(value, out _);
        public static bool IsInt32(this string value) => int.TryParse(value, out _);
        public static bool IsInt64(this string value) => long.TryParse(value, out _);
        public static bool IsUInt16(this string value) => ushort.TryParse(value, out _);
        public static bool IsUInt32(this string value) => uint.TryParse(value, out _);
        public static bool IsUInt64(this string value) => ulong.TryParse(value, out _);
        public static bool IsSingle(this string value) => float.TryParse(value, out _);
        public static bool IsDouble(this string value) => double.TryParse(value, out _);
        public static bool IsDecimal(this string value) => decimal.TryParse(value, out _);
    }
}
