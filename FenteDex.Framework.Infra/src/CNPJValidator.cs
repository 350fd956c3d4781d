/*
 * Validates a Brazilian CNPJ: strips non-digits, demands exactly 14 digits, then recomputes both
 * check digits with mod-11 weighted sums, first over the 12 base digits and then over those 12
 * plus the first computed digit.
 */
using System.Text.RegularExpressions;

namespace FenteDex.Framework.Infra
{
    public static class CNPJValidator
    {
        public static bool IsValid(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            int[] multip1 = new int[12] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multip2 = new int[13] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int soma;
            int resto;
            string digito;
            string tempCnpj;

            string cnpj = Regex.Replace(value, @"[^0-9]", "");

            if (cnpj.Length != 14)
                return false;

            tempCnpj = cnpj.Substring(0, 12);
            soma = 0;
            for (int i = 0; i < 12; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multip1[i];

            // A remainder below 2 gives digit 0, otherwise 11 minus the remainder: a sum of 100
            // leaves 1, so the digit is 0; a sum of 105 leaves 6, so the digit is 5.
            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = resto.ToString();
            tempCnpj = tempCnpj + digito;
            soma = 0;
            for (int i = 0; i < 13; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multip2[i];

            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = digito + resto;

            // Both computed digits are compared together against the last two characters.
            return cnpj.EndsWith(digito);
        }
    }
}
