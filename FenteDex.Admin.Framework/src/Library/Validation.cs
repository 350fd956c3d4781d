/*
 * Checks Brazilian and general input strings: CPF and CNPJ check digits, state registration
 * numbers per state, IMEI Luhn digits, e-mail and mobile phone formats, and whether text parses as
 * a given numeric or date type. It also inserts masks into bare CPF and CNPJ digits and builds an
 * eight-character string from the clock. Every member is static and keeps no state between calls,
 * so they can be called in any order. The mask helpers call IsNumeric before slicing.
 * IsValidPhoneMobile passes its input through string extension methods before matching.
 */
using System;
using System.Text.RegularExpressions;

namespace FenteDex.Admin.Framework.Library
{
    /// <summary>
    /// Stateless helpers: each method works only from its arguments, except GetFenteDexPwd, which
    /// reads DateTime.Now.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// The result is built only from today's date: the two-digit sum of the day, month and year
        /// digits, then MM, yy and dd.
        /// </summary>
        public static string GetFenteDexPwd()
        {
            // The "dd" and "yy" formats give two digits and the month is padded to two, so indexes
            // [0] and [1] always exist. The six digits sum to at most 38 (2+9, 0+9, 9+9), so
            // PadLeft turns a one-digit sum such as 7 into "07". The whole result is always eight
            // characters.
            return Convert.ToString(Convert.ToInt32(DateTime.Now.ToString("dd")[0].ToString()) +
                                    Convert.ToInt32(DateTime.Now.ToString("dd")[1].ToString()) +
                                    Convert.ToInt32(DateTime.Now.Month.ToString().PadLeft(2, '0')[0].ToString()) +
                                    Convert.ToInt32(DateTime.Now.Month.ToString().PadLeft(2, '0')[1].ToString()) +
                                    Convert.ToInt32(DateTime.Now.ToString("yy")[0].ToString()) +
                                    Convert.ToInt32(DateTime.Now.ToString("yy")[1].ToString())).PadLeft(2, '0')
                    + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.ToString("yy") + DateTime.Now.ToString("dd");
        }

        public static bool IsByte(string numero)
        {
            byte a;
            // Uses the integer rules of the current culture, so surrounding white space and a sign
            // are accepted. "256" or "-1" fail as out of range, and null gives false instead of
            // throwing.
            return byte.TryParse(numero, out a);
        }

        /// <summary>
        /// An empty or blank CPF counts as valid; a null one throws from Trim.
        /// </summary>
        public static bool IsCpf(string cpf)
        {
            try
            {
                cpf = cpf.Trim();
                if (cpf == "")
                    return true;
                // The alternation is not grouped, so the ^ anchors only the masked form and the $
                // only the bare form; the later substrings still assume 11 or 14 characters.
                if (!Regex.Match(cpf, @"^\d{3}\.\d{3}\.\d{3}\-\d{2}|\d{11}$").Success)
                {
                    return false;
                }
                int soma = 0;
                // A length of 14 is read as the masked form. The substrings skip the dots at
                // indexes 3 and 7 and the hyphen at 11, which leaves eleven bare digits.
                if (cpf.Length == 14)
                    cpf = cpf.Substring(0, 3) + cpf.Substring(4, 3) + cpf.Substring(8, 3) + cpf.Substring(12, 2);
                // The first check digit weighs the nine base digits 10 down to 2; remainder 0 or 1
                // gives digit 0, otherwise 11 minus the remainder.
                string sequencia = cpf.Substring(0, 9);

                for (int i = 0; i < sequencia.Length; i++)
                    soma += Convert.ToInt32(sequencia[i].ToString()) * (10 - i);

                // Example: a weighted sum of 162 leaves remainder 8, so the digit is 11 - 8 = 3.
                // Remainders 0 and 1 would give 11 or 10, which the next line replaces with 0.
                string digito = Convert.ToString(11 - soma % 11);
                digito = (soma % 11 == 1 || soma % 11 == 0) ? "0" : digito;

                sequencia += digito;
                soma = 0;

                // The second check digit weighs the nine digits plus the first check digit 11 down
                // to 2 with the same remainder rule.
                for (int i = 0; i < sequencia.Length; i++)
                    soma += Convert.ToInt32(sequencia[i].ToString()) * (11 - i);

                digito = Convert.ToString(11 - soma % 11);
                digito = (soma % 11 == 1 || soma % 11 == 0) ? "0" : digito;

                sequencia += digito;

                // The nine base digits come from the input itself, so only the two recomputed
                // check digits can differ from positions 9 and 10 of the bare input.
                return sequencia.Substring(9, 2) == cpf.Substring(9, 2);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike IsCpf, a null or empty CNPJ is rejected here.
        /// </summary>
        public static bool IsCnpj(string cnpj)
        {
            if (String.IsNullOrEmpty(cnpj))
                return false;

            cnpj = cnpj.Trim();
            // The slicing below treats an 18-character match as the masked form and otherwise
            // reads the first fourteen characters as digits.
            if (!Regex.Match(cnpj, @"^\d{2}\.\d{3}\.\d{3}\/\d{4}\-\d{2}|\d{14}$").Success)
                return false;

            // First check digit weights run 5,4,3,2 then 9 down to 2 over the twelve base digits;
            // the second pass starts at 6 over thirteen digits.
            int j = 5, soma = 0;

            // Indexes 2, 6, 10 and 15 hold the dots, slash and hyphen; dropping them leaves
            // fourteen bare digits.
            if (cnpj.Length == 18)
                cnpj = cnpj.Substring(0, 2) + cnpj.Substring(3, 3) + cnpj.Substring(7, 3) + cnpj.Substring(11, 4) + cnpj.Substring(16, 2);

            string sequencia = cnpj.Substring(0, 12);

            for (int i = 0; i < sequencia.Length; i++)
            {
                // j is read before it is decremented, so the first digit gets weight 5. Once j
                // falls to 1 it wraps to 9, which gives the weight series described above.
                soma += (Convert.ToInt32(sequencia[i].ToString()) * j--);
                if (j < 2)
                    j = 9;
            }
            // Example: a sum of 100 leaves remainder 1, which the next line maps to 0 instead of
            // 10; a sum of 95 leaves 7 and gives 4.
            string digito = Convert.ToString((11 - soma % 11));
            digito = (soma % 11 == 1 || soma % 11 == 0) ? "0" : digito;

            sequencia += digito;
            // The second pass reuses both variables, so j must restart at 6 and soma at 0 before
            // it weights thirteen digits, including the first check digit.
            j = 6;
            soma = 0;

            for (int i = 0; i < sequencia.Length; i++)
            {
                soma += (Convert.ToInt32(sequencia[i].ToString()) * j--);
                if (j < 2)
                    j = 9;
            }
            digito = Convert.ToString((11 - soma % 11));
            digito = (soma % 11 == 1 || soma % 11 == 0) ? "0" : digito;

            sequencia += digito;

            // Only the two check digits at indexes 12 and 13 are compared, since the twelve base
            // digits were copied from the input.
            return sequencia.Substring(12, 2) == cnpj.Substring(12, 2);
        }

        public static bool IsDate(string data)
        {
            DateTime t;
            // Parsing follows the current culture's date formats, so the same text can pass under
            // one culture and fail under another that orders day and month differently. Null gives
            // false.
            return DateTime.TryParse(data, out t);
        }

        public static bool IsDecimal(string numero)
        {
            decimal a;
            // Decimal and group separators follow the current culture, so "1.5" and "1,5" can swap
            // outcomes between cultures.
            return Decimal.TryParse(numero, out a);
        }

        public static bool IsDouble(string numero)
        {
            double a;
            // The default float style also accepts exponent forms such as "1e3" and the culture's
            // thousands separators.
            return Double.TryParse(numero, out a);
        }

        public static bool IsInt16(string numero)
        {
            short a;
            // Accepts only whole numbers from -32768 to 32767, so "40000" or "1.0" return false.
            return Int16.TryParse(numero, out a);
        }

        public static bool IsInt32(string numero)
        {
            int a;
            // Same integer rules as IsInt16, over the Int32 range.
            return Int32.TryParse(numero, out a);
        }

        public static bool IsInt64(string numero)
        {
            long a;
            // Same integer rules, over the Int64 range.
            return Int64.TryParse(numero, out a);
        }

        public static bool IsNumeric(string numero)
        {
            double a;
            // Identical to IsDouble. Anything double.TryParse accepts counts as numeric here,
            // including signs and exponents.
            return Double.TryParse(numero, out a);
        }

        public static bool IsSingle(string numero)
        {
            float a;
            // Uses the same float and thousands style as IsDouble, parsed as a single-precision
            // value.
            return Single.TryParse(numero, out a);
        }

        public static bool IsUInt16(string numero)
        {
            ushort a;
            // Unsigned ranges reject "-1" even though a leading sign is syntactically allowed.
            return UInt16.TryParse(numero, out a);
        }

        public static bool IsUInt32(string numero)
        {
            uint a;
            return UInt32.TryParse(numero, out a);
        }

        public static bool IsUInt64(string numero)
        {
            ulong a;
            return UInt64.TryParse(numero, out a);
        }

        public static string SetMask_CNPJ(string cnpj)
        {
            string retorno = cnpj;
            // The && short-circuits, so null (for which IsNumeric is false) is returned unchanged
            // without Length being read. Only a 14-character parseable string is rebuilt as
            // 2.3.3/4-2 digits.
            if (IsNumeric(cnpj) && cnpj.Length == 14)
                retorno = cnpj.Substring(0, 2) + "." + cnpj.Substring(2, 3) + "." + cnpj.Substring(5, 3) + "/" + cnpj.Substring(8, 4) + "-" + cnpj.Substring(12, 2);
            return retorno;
        }

        public static string SetMask_CPF(string cpf)
        {
            string retorno = cpf;
            // Same guard as SetMask_CNPJ; an 11-character parseable string becomes 3.3.3-2 digits,
            // and anything else is returned as given.
            if (IsNumeric(cpf) && cpf.Length == 11)
                retorno = cpf.Substring(0, 3) + "." + cpf.Substring(3, 3) + "." + cpf.Substring(6, 3) + "-" + cpf.Substring(9, 2);
            return retorno;
        }

        /// <summary>
        /// Luhn check over 15 digits: every second digit from the first is doubled and a product
        /// above 9 has its digits added, e.g. 8 gives 16 and counts 7.
        /// </summary>
        public static bool IsImei(string imei)
        {
            int total = 0;

            // A null imei throws when Length is read; any length other than 15 returns false
            // before the loop.
            if (imei.Length != 15)
            {
                return false;
            }

            // Only indexes 0 to 13 feed the total; index 14 is the check digit compared afterward.
            for (int i = 0; i < 14; i++)
            {
                // (i + 1) % 2 == 0 selects the odd indexes 1, 3, ..., 13, so the digit at index 0
                // is added undoubled.
                if ((i + 1) % 2 == 0)
                {
                    if (((int)Char.GetNumericValue(imei[i]) * 2) > 9)
                    {
                        // For a doubled value 10..18, value % 10 + 1 equals its digit sum.
                        total = total + (((int)Char.GetNumericValue(imei[i]) * 2) % 10 + 1);
                    }
                    else
                    {
                        total = total + ((int)Char.GetNumericValue(imei[i]) * 2);
                    }
                }
                else
                {
                    total = total + (int)Char.GetNumericValue(imei[i]);
                }
            }

            // The check digit is what brings the total up to a multiple of 10, or 0 when it
            // already is one.
            if (total % 10 == 0)
            {
                // Here total % 10 is 0, so this reduces to requiring the last digit to be 0.
                return ((total % 10) == (int)Char.GetNumericValue(imei[14]));
            }
            else
            {
                // Example: a total of 52 leaves 2, so the digit at index 14 must be 8.
                return ((10 - (total % 10)) == (int)Char.GetNumericValue(imei[14]));
            }
        }

        public static bool IsValidEmail(string strIn)
        {
            // A leading quote switches to a quoted local part up to @. Otherwise the local part
            // must start with a letter or digit, cannot hold two dots in a row, and must end with
            // a letter, digit or hyphen before @. The domain is either a bracketed group of four
            // 1-3 digit numbers or dotted labels ending in a 2 to 6 letter top-level name.
            string pattern = @"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z-])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$";
            // Regex.IsMatch throws ArgumentNullException when strIn is null.
            return Regex.IsMatch(strIn, pattern);
        }
        #region Valida Inscrição Estadual
        /// <summary>
        /// Returns true for "ISENTO" in any case; otherwise keeps only digits and the letter P
        /// before checking by state. A state not covered here, or a number whose prefix a state
        /// rejects, returns false.
        /// </summary>
        public static bool IsValidInscricaoEstadual(string pUF, string pInscr)
        {
            // Trim and ToUpper run before anything else, so a null registration throws. The exempt
            // word returns true for any pUF, including one with no branch below.
            if (pInscr.Trim().ToUpper() == "ISENTO")
                return true;

            // These locals are shared by every state branch. Each branch resets soma and pos
            // itself before weighting, so values from the filter loop do not carry in.
            int i, pos;
            int soma = 0, somaProd, gap, dv1, dv2, aux;
            long maior;
            string semDvCalculado = "", comDvCalculado = "";
            string comDv = "", iest = "";

            // pos is one-based, and kept characters are appended in order; dots, slashes, hyphens
            // and spaces are dropped, so "24.123.456-7" becomes "241234567".
            pos = 1;
            while (pos <= pInscr.Trim().Length)
            {
                // IndexOf plus one is above zero only when the character was found.
                if ("0123456789P".IndexOf(pInscr.Substring(pos - 1, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                    iest = iest + pInscr.Substring(pos - 1, 1);
                pos++;
            }
            // pUF is upper-cased, so "al" and "AL" select the same branch; a null pUF throws here.
            switch (pUF.ToUpper())
            {
                case "AC":
                    // Pads to nine digits so short input can be weighted without running past the
                    // end; the padded copy is then compared with the unpadded digits, so short
                    // input fails.
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    // The number must start with 01 and its third and fourth digits must not be
                    // 00. Otherwise the branch breaks and falls through to the final false.
                    if (comDv.Substring(0, 2) == "01" && comDv.Substring(2, 2) != "00")
                    {
                        soma = 0;
                        pos = 1;
                        // pos from 1 to 8 gives weights 9 down to 2 over the first eight digits.
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        // The Substring on the last character keeps dv1 a single digit.
                        dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(11 - somaProd)).Substring(((somaProd < 2) ? "0" : Convert.ToString(11 - somaProd)).Length - 1));
                        // Example: a sum of 100 leaves remainder 1, below 2, so dv1 is 0; a
                        // remainder of 7 gives 11 - 7 = 4.
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                    break;
                case "AL":
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    // Only numbers starting with 24 are checked; others break to the final false.
                    if (comDv.Substring(0, 2) == "24")
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        // Multiplying by 10 before the remainder lets somaProd be used as the
                        // digit itself, with 10 mapped to 0.
                        soma = soma * 10;
                        // Example: a sum of 150 becomes 1500, and 1500 % 11 = 4, so dv1 is 4. A
                        // remainder of 10 maps to 0 on the next line.
                        somaProd = (soma % 11);
                        gap = somaProd;
                        dv1 = Int32.Parse(((somaProd == 10) ? "0" : Convert.ToString(somaProd)).Substring(((somaProd == 10) ? "0" : Convert.ToString(somaProd)).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                    break;
                case "AM":
                    // No prefix is checked, so this branch returns a result for any digits rather
                    // than breaking.
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        // A sum below 11 gives 11 minus the sum directly, keeping its last digit.
                        if (soma < 11)
                            dv1 = Convert.ToInt32(Convert.ToString(11 - soma).Substring(Convert.ToString(11 - soma).Length - 1));
                        else
                        {
                            // Example: a sum of 7 takes the branch above and gives 4; a sum of 100
                            // leaves remainder 1 and gives 0 here.
                            somaProd = (soma % 11);
                            gap = (11 - somaProd);
                            dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                        }
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                case "AP":
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    int p = 0, d = 0;
                    // Only numbers starting with 03 are checked; others break to the final false.
                    if (comDv.Substring(0, 2) == "03")
                    {
                        // The range of the first eight digits sets the offset p added to the sum
                        // and the digit d used when the remainder is 0.
                        maior = Int32.Parse(comDv.Substring(0, 8));
                        // C# has no octal literals, so 03000001 is the number 3000001, which
                        // matches the value Int32.Parse returns without the leading zero. A value
                        // below 3000001 matches no range and leaves p and d at 0.
                        if (maior >= 03000001 && maior <= 03017000)
                        {
                            p = 5;
                            d = 0;
                        }
                        else if (maior >= 03017001 && maior <= 03019022)
                        {
                            p = 9;
                            d = 1;
                        }
                        else if (maior >= 03019023)
                        {
                            p = 0;
                            d = 0;
                        }
                        soma = p;
                        pos = 1;
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 11);
                        gap = somaProd;
                        // 11 minus a remainder of 0 to 10 ranges from 1 to 11. The value 10
                        // becomes 0, and 11 (from a zero remainder) becomes d, so only the middle
                        // range can yield 1.
                        dv1 = (11 - somaProd);
                        if (dv1 == 10)
                            dv1 = 0;
                        else if (dv1 == 11)
                            dv1 = d;
                        dv1 = Int32.Parse(Convert.ToString(dv1).Substring(Convert.ToString(dv1).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                    break;
                case "BA":
                    // Eight digits: the two check digits sit at positions 7 and 8, and the second
                    // one (dv2) is computed first from the six base digits.
                    comDv = (iest.Trim() + "00000000").Substring(0, 8);
                    // Leading digits 0 to 5 and 8 use modulo 10; other leading digits use modulo
                    // 11.
                    if ("0123458".IndexOf(comDv.Substring(0, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 6)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                // pos from 1 to 6 gives weights 7 down to 2 over the six base
                                // digits.
                                i = i * (8 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        // Example: a sum of 123 leaves 3, so dv2 is 10 - 3 = 7; a zero remainder
                        // gives 0 rather than 10.
                        somaProd = (soma % 10);
                        gap = (10 - somaProd);
                        dv2 = Int32.Parse(((somaProd == 0) ? "0" : Convert.ToString(gap)).Substring(((somaProd == 0) ? "0" : Convert.ToString(gap)).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 6) + dv2);
                        soma = 0;
                        pos = 1;
                        while (pos <= 7)
                        {
                            // The first check digit (dv1) is computed over the six base digits
                            // followed by dv2, with weights 8 down to 2.
                            i = Int32.Parse(semDvCalculado.Substring(pos - 1, 1));
                            {
                                // pos from 1 to 7 gives weights 8 down to 2, so dv2 in the seventh
                                // place is weighted 2.
                                i = i * (9 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 10);
                        gap = (10 - somaProd);
                        dv1 = Int32.Parse(((somaProd == 0) ? "0" : Convert.ToString(gap)).Substring(((somaProd == 0) ? "0" : Convert.ToString(gap)).Length - 1));
                    }
                    else
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 6)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (8 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        // Modulo-11 path: remainders 0 and 1 give 0 and others give 11 minus the
                        // remainder. Example: a sum of 95 leaves 7 and gives 4.
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        dv2 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 6) + dv2);
                        soma = 0;
                        pos = 1;
                        while (pos <= 7)
                        {
                            i = Int32.Parse(semDvCalculado.Substring(pos - 1, 1));
                            {
                                i = i * (9 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                    }
                    {
                        // The result is base digits, dv1, then dv2, in that order.
                        comDvCalculado = (comDv.Substring(0, 6) + dv1 + dv2);
                        return (comDvCalculado == iest);
                    }
                case "CE":
                    // No prefix is required; the nine-digit copy is weighted 9 down to 2 over its
                    // first eight digits.
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    soma = 0;
                    pos = 1;
                    while (pos <= 8)
                    {
                        i = Int32.Parse(comDv.Substring(pos - 1, 1));
                        {
                            i = i * (10 - pos);
                            soma = soma + i;
                        }
                        pos++;
                    }
                    somaProd = (soma % 11);
                    int rest = (11 - somaProd);
                    // rest is 10 or 11 only for remainders 1 and 0, and both map to 0; a remainder
                    // of 4 gives 7.
                    dv1 = Int32.Parse(((rest > 9) ? "0" : Convert.ToString(rest)).Substring(((rest > 9) ? "0" : Convert.ToString(rest)).Length - 1));
                    semDvCalculado = (comDv.Substring(0, 8) + dv1);
                    return (semDvCalculado == iest);
                case "DF":
                    // Thirteen digits: two check digits, each weighted from the right with weights
                    // cycling 2 to 9.
                    comDv = (iest.Trim() + "0000000000000").Substring(0, 13);
                    // Only numbers starting with 073 are checked; others break to the final false.
                    if (comDv.Substring(0, 3) == "073")
                    {
                        soma = 0;
                        aux = 2;
                        // Starting at position 11, the last base digit, gives the rightmost digit
                        // weight 2; after weight 9 the cycle restarts at 2.
                        pos = 11;
                        while (pos >= 1)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * aux;
                                soma = soma + i;
                                aux = aux + 1;
                                if (aux > 9)
                                    aux = 2;
                            }
                            --pos;
                        }
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        dv2 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 11) + dv2);
                        soma = 0;
                        aux = 2;
                        // The second pass covers the eleven base digits plus dv2, twelve
                        // positions, again from the right.
                        pos = 12;
                        while (pos >= 1)
                        {
                            i = Int32.Parse(semDvCalculado.Substring(pos - 1, 1));
                            {
                                i = i * aux;
                                soma = soma + i;
                                aux = aux + 1;
                                if (aux > 9)
                                    aux = 2;
                            }
                            --pos;
                        }
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                        // comDvCalculado takes the 11 base digits, the computed dv2, then dv1.
                        comDvCalculado = (semDvCalculado + dv1);
                        return (comDvCalculado == iest);
                    }
                    break;
                case "ES":
                    // No prefix check; the same remainder rule as MA applies, so any nine digits
                    // are tested.
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    soma = 0;
                    pos = 1;
                    while (pos <= 8)
                    {
                        i = Int32.Parse(comDv.Substring(pos - 1, 1));
                        {
                            i = i * (10 - pos);
                            soma = soma + i;
                        }
                        pos++;
                    }
                    somaProd = (soma % 11);
                    gap = (11 - somaProd);
                    dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                    semDvCalculado = (comDv.Substring(0, 8) + dv1);
                    return (semDvCalculado == iest);
                case "GO":
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    // The first two digits must be 10, 11 or 15. The comma-separated search finds
                    // only those pairs, because iest keeps only digits and P.
                    if ("10,11,15".IndexOf(comDv.Substring(0, 2), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 11);
                        // Remainder 0 gives 0, and remainders 2 to 10 give 11 minus the remainder,
                        // so 3 gives 8.
                        if (somaProd == 0)
                            dv1 = 0;
                        else if (somaProd == 1)
                        {
                            // A remainder of 1 gives 1 only inside this numeric range of the first
                            // eight digits, otherwise 0.
                            maior = Int32.Parse(comDv.Substring(0, 8));
                            dv1 = ((maior >= 10103105 && maior <= 10119997) ? 1 : 0);
                        }
                        else
                            dv1 = Convert.ToInt32(Convert.ToString(11 - somaProd).Substring(Convert.ToString(11 - somaProd).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                    break;
                case "MA":
                    comDv = (iest.Trim() + "000000000").Substring(0, 9);
                    // Only numbers starting with 12 are checked; others break to the final false.
                    if (comDv.Substring(0, 2) == "12")
                    {
                        soma = 0;
                        pos = 1;
                        while (pos <= 8)
                        {
                            i = Int32.Parse(comDv.Substring(pos - 1, 1));
                            {
                                i = i * (10 - pos);
                                soma = soma + i;
                            }
                            pos++;
                        }
                        somaProd = (soma % 11);
                        gap = (11 - somaProd);
                        dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                        semDvCalculado = (comDv.Substring(0, 8) + dv1);
                        return (semDvCalculado == iest);
                    }
                    break;
                case "MT":
                    // Ten digits plus one check digit, weighted from the right with weights
                    // cycling 2 to 9.
                    comDv = (iest.Trim() + "0000000000").Substring(0, 10);
                    soma = 0;
                    aux = 2;
                    // pos counts down from 10, so the rightmost of the ten base digits gets weight
                    // 2.
                    pos = 10;
                    while (pos >= 1)
                    {
                        i = Int32.Parse(comDv.Substring(pos - 1, 1));
                        {
                            i = i * aux;
                            soma = soma + i;
                            aux = aux + 1;
                            if (aux > 9)
                                aux = 2;
                        }
                        --pos;
                    }
                    somaProd = (soma % 11);
                    gap = (11 - somaProd);
                    dv1 = Int32.Parse(((somaProd < 2) ? "0" : Convert.ToString(gap)).Substring(((somaProd < 2) ? "0" : Convert.ToString(gap)).Length - 1));
                    semDvCalculado = (comDv.Substring(0, 10) + dv1);
                    return (semDvCalculado == iest);
            }
            // Reached for any state without a case and for branches whose prefix test failed and
            // broke out.
            return false;
        }
        #endregion
        
        /// <summary>
        /// Strips everything but ASCII letters and digits, then expects a two-digit area code
        /// without zeros, an optional 9, a first digit from 6 to 9 and seven more digits.
        /// </summary>
        public static bool IsValidPhoneMobile(string strIn)
        {
            strIn = strIn.RemoveSpecialChars().RemoveSpecialSymbols().Trim();
            // The cleaned string must be 10 or 11 digits. For example, "11987654321" splits as 11,
            // 9, 8, 765, 4321, and "1187654321" matches without the optional 9.
            string pattern = @"^[1-9]{2}[9]{0,1}[6-9]{1}[0-9]{3}[0-9]{4}$";
            return Regex.IsMatch(strIn, pattern);
        }
    }
}
