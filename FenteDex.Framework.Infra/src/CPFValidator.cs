/*
 * Validates a Brazilian CPF the same way: digits only, exactly 11 of them, then two mod-11 check
 * digits from weights 10 down to 2 over nine digits and 11 down to 2 over ten.
 */
using System.Text.RegularExpressions;

namespace FenteDex.Framework.Infra
{
    public static class CPFValidator
    {
        public static bool IsValid(string value)
        {
            int[] multip1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multip2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int soma;
            int resto;
            string digito;
            string tempCpf;

            string cpf = Regex.Replace(value, @"[^0-9]", "");

            // Repeated-digit strings are rejected here because they pass the arithmetic:
            // 11111111111 sums to 54, remainder 10, digit 1, then sums to 65, remainder 10, digit
            // 1.
            if (cpf.Length != 11 || cpf == new string(cpf[0], 11))
                return false;

            tempCpf = cpf.Substring(0, 9);
            soma = 0;

            for (int i = 0; i < 9; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multip1[i];

            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = resto.ToString();
            // Appending the first digit makes the second pass weight it as well.
            tempCpf = tempCpf + digito;
            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multip2[i];

            resto = soma % 11;
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito = digito + resto;

            return cpf.EndsWith(digito);
        }
    }
}
