using InfraStrings = FenteDex.Framework.InfraStandard.Commons.Extensions.strings;

namespace FenteDex.Framework.Infra.Extensions
{
    /// <summary>
    /// The string helpers callers import from this namespace. Where InfraStandard already holds
    /// the rule, these hand over to it, so both namespaces give the same result.
    /// </summary>
    public static class Strings
    {
        public enum Alignment
        {
            Left,
            Right
        }

        public enum CPFCNPJ
        {
            CPF,
            CNPJ
        }

        /// <summary>
        /// Keeps letters, digits and single spaces, with accents removed.
        /// </summary>
        public static string RemoveIlegalChars(this string value) => InfraStrings.RemoveIlegalChars(value);

        /// <summary>
        /// 0 when the text is blank or not a whole number.
        /// </summary>
        public static int ToInteger(this string value) => InfraStrings.ToInteger(value);

        public static string Right(this string value, int lenght) => InfraStrings.Right(value, lenght);

        public static string ToCpfCnpj(this string value) => InfraStrings.ToCPFCNPJ(value);

        /// <summary>
        /// Called as Strings.IsNumeric(text); the rule is Bool.IsNumeric.
        /// </summary>
        public static bool IsNumeric(string value) => Bool.IsNumeric(value);

        public static string SubstringLenght(this string value, int lenght)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return value.Length <= lenght ? value : value.Substring(0, lenght);
        }

        /// <summary>
        /// Cut to lenght; with isFill, padded with spaces to lenght on the side away from the
        /// alignment.
        /// </summary>
        public static string SubstringLenght(this string value, int lenght, bool isFill, Alignment alignment)
        {
            var cut = value.SubstringLenght(lenght);
            if (!isFill)
                return cut;
            return alignment == Alignment.Left ? cut.PadRight(lenght) : cut.PadLeft(lenght);
        }

        /// <summary>
        /// Up to 11 digits is a CPF, more is a CNPJ.
        /// </summary>
        public static CPFCNPJ KindOfDocument(this string value)
        {
            return (InfraStrings.ToOnlyNumbers(value) ?? string.Empty).Length <= 11 ? CPFCNPJ.CPF : CPFCNPJ.CNPJ;
        }
    }
}
