using InfraStrings = FenteDex.Framework.InfraStandard.Commons.Extensions.strings;

namespace FenteDex.Framework.Infra.Extensions
{
    /// <summary>
    /// Formatting of imported registration data, called by its full name
    /// (Extensions.Extensions.ToPhone(x)); not extension methods, so they never clash with the
    /// string extensions of the same names.
    /// </summary>
    public static class Extensions
    {
        public enum CPFCNPJ
        {
            CPF,
            CNPJ
        }

        /// <summary>
        /// (00) 0000-0000 for 10 digits, (00) 00000-0000 for 11; other text is returned unchanged.
        /// </summary>
        public static string ToPhone(string value)
        {
            var digits = InfraStrings.ToOnlyNumbers(value);
            switch (digits?.Length)
            {
                case 10: return $"({digits.Substring(0, 2)}) {digits.Substring(2, 4)}-{digits.Substring(6)}";
                case 11: return $"({digits.Substring(0, 2)}) {digits.Substring(2, 5)}-{digits.Substring(7)}";
                default: return value;
            }
        }

        public static string ToCpfCnpj(string value) => InfraStrings.ToCPFCNPJ(value);

        public static string ToCEP(string value) => InfraStrings.ToCEP(value);

        public static string RemoveSymbolsDiacritics(string value) => InfraStrings.RemoveIlegalChars(value);

        public static CPFCNPJ KindOfDocument(string value) => (CPFCNPJ)Strings.KindOfDocument(value);
    }
}
