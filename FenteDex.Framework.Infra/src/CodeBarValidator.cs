/*
 * Checks an EAN-style barcode of 8, 12, 13 or 14 digits by recomputing its final mod-10 check
 * digit, returning a tuple of the result and a type label. The weight string chosen by length
 * marks each data position. For 13-digit codes each digit is multiplied by its weight of 1 or 3;
 * for the other lengths, positions marked 1 are summed and tripled, then added to the plain sum of
 * positions marked 2. Unsupported lengths return false with an empty label, while a failed check
 * returns false with "Inválido".
 */
using System;

namespace FenteDex.Framework.Infra
{
    public static class CodeBarValidator
    {
        public static Tuple<bool, string> IsValid(string value)
        {
            bool isValid = false;
            string type = string.Empty;
            string weightString = string.Empty;

            if (value.Length == 8)
                weightString = "1212121";                     //EAN 8
            else if (value.Length == 12)
                weightString = "12121212121";         //EAN 12
            else if (value.Length == 13)
                weightString = "131313131313";       //EAN 13
            else if (value.Length == 14)
                weightString = "1212121212121";   //EAN 14

            if (string.IsNullOrEmpty(weightString))
                return Tuple.Create<bool, string>(isValid, type);

            // The last character is the check digit and the rest is the data weighed below; any
            // non-digit character makes int.Parse throw.
            int checkDigit = int.Parse(value[value.Length - 1].ToString());
            string pattern = value.Substring(0, value.Length - 1);
            int sum = 0;

            if (pattern.Length == 12)
            {
                for (int i = 0; i <= pattern.Length - 1; i++)
                {
                    sum += int.Parse(pattern[i].ToString()) * int.Parse(weightString[i].ToString());
                }
            }
            else
            {
                int sumImpar = 0;
                int sumPar = 0;

                for (int i = 0; i <= pattern.Length - 1; i++)
                {
                    // Positions marked 2 count once and positions marked 1 are tripled afterwards:
                    // for an 8-digit code, data positions 0, 2, 4 and 6 get 3 and positions 1, 3
                    // and 5 get 1.
                    switch (int.Parse(weightString[i].ToString()))
                    {
                        case 2:
                            {
                                sumImpar += int.Parse(pattern[i].ToString());
                                break;
                            }
                        case 1:
                            {
                                sumPar += int.Parse(pattern[i].ToString());
                                break;
                            }
                    }
                }
                sumPar *= 3;
                sum = sumPar + sumImpar;
            }

            // Rounds up to the next multiple of ten: a sum of 57 expects 3, while a sum of 60
            // gives 10, which is folded to 0.
            var expectedCheckDigit = 10 - sum % 10;
            if (expectedCheckDigit == 10)
                expectedCheckDigit = 0;

            isValid = checkDigit == expectedCheckDigit;

            if (isValid)
            {
                // The label follows the data length, which is one less than the full code length.
                switch (pattern.Length)
                {
                    case 7:
                        {
                            type = "EAN 8";
                            break;
                        }
                    case 11:
                        {
                            type = "EAN 12";
                            break;
                        }
                    case 12:
                        {
                            type = "EAN 13";
                            break;
                        }
                    case 13:
                        {
                            type = "EAN 14";
                            break;
                        }
                    default:
                        {
                            type = "Inválido";
                            break;
                        }
                }
            }
            else
                type = "Inválido";

            return Tuple.Create<bool, string>(isValid, type);
        }
    }
}
