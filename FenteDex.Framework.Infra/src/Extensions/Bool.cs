/*
 * Answers yes-or-no validation questions about strings: phone numbers, CEP, CNPJ and CPF,
 * dd/MM/yyyy dates, EAN-13 codes, e-mail addresses, state registrations (IE) per UF, IMEI numbers,
 * numeric text, hyphenated keys and time spans. The simpler checks are a single regular-expression
 * or framework parse call. The document numbers are checked by rebuilding their check digits from
 * weighted digit sums and comparing the result with the digits the input carries. IsIE upper-cases
 * the UF, passes the value through Strings.RemoveIlegalChars and hands it to one private IsIE_
 * routine per UF, turning any exception from those routines into false. IsEAN13 builds on
 * IsNumeric and GetEAN13DV, and the class keeps no state between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace FenteDex.Framework.Infra.Extensions
{
    /// <summary>
    /// Soluções em geral para resolver problemas com String e validações
    /// </summary>

    public static class Bool
    {
        /// <param name="value">
        ///         Entrada dos dados onde será efetuada a validação do número de Telefone Celular
        /// </param>
        /// <returns>
        /// Confomre
        ///         True = É Telefone Celular
        ///         False = Não é Telefone Celular
        /// </returns>
        public static bool IsCellPhone(this string value)
        {
            // The pattern is anchored at both ends. It takes an optional parenthesised two-digit
            // area code using digits 1-9 and an optional space, then a local number: a first digit
            // of 2-8 (eight digits in all) or 9 followed by 1-9 (nine digits in all), three more
            // digits, an optional hyphen and four digits. For example "(11) 91234-5678" passes,
            // while "11 90234-5678" fails because the 9 is followed by 0. A null value makes
            // Regex.Match throw ArgumentNullException.
            return Regex.Match(value, @"^\(?[1-9]{2}\)? ?(?:[2-8]|9[1-9])[0-9]{3}\-?[0-9]{4}$", RegexOptions.IgnoreCase).Success;
        }

        /// <param name="value">
        ///     Entrada dos dados onde será efetuada a validação do CEP
        /// </param>
        /// <returns>
        /// Conforme
        ///         True = É CEP
        ///         False = Não é CEP
        /// </returns>
        public static bool IsCEP(this string value)
        {
            // Neither pattern is anchored, so a match anywhere inside a longer string is enough.
            // The first accepts five digits, a hyphen and three digits, as in "12345-678". The
            // second accepts two digits, any single character (the dot is not escaped), three
            // digits, a hyphen and three digits, as in "12.345-678". A bare "12345678" matches
            // neither.
            return Regex.IsMatch(value, "[0-9]{5}-[0-9]{3}") || Regex.IsMatch(value, "[0-9]{2}.[0-9]{3}-[0-9]{3}");
        }

        /// <param name="value">
        ///         Entrada dos dados onde será efetuada a validação do CNPJ
        /// </param>
        /// <returns>
        /// Conforme
        ///         True = È CNPJ
        ///         False = Não é CNPJ
        /// </returns>
        public static bool IsCnpj(this string value)
        {
            // Weights for the first check digit, applied in order to the first 12 digits.
            var multiplicador1 = new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            // Weights for the second check digit, applied to those 12 digits plus the first
            // computed check digit.
            var multiplicador2 = new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            // Null or empty input returns false before any parsing.
            if (string.IsNullOrEmpty(value))
                return false;

            // Length and digits are judged on whatever Strings.RemoveIlegalChars returns for the
            // trimmed value.
            var cnpj = Strings.RemoveIlegalChars(value.Trim());

            // Only a 14-character result goes on; every character is then parsed with int.Parse,
            // so a non-digit left at this point throws FormatException to the caller.
            if (cnpj.Length != 14)
                return false;

            // The base is the first 12 digits; the last two input characters are the check digits
            // being verified.
            var tempCnpj = cnpj.Substring(0, 12);

            var soma = 0;

            for (var i = 0; i < 12; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador1[i];

            // Remainders 0 and 1 give digit 0, others give 11 minus the remainder. For the base
            // 112223330001 the weighted sum is 102, 102 % 11 = 3, so the first digit is 8.
            var resto = (soma % 11);

            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            var digito = resto.ToString();

            // The first computed digit is appended so the second pass weighs 13 digits.
            tempCnpj = tempCnpj + digito;

            soma = 0;

            for (var i = 0; i < 13; i++)
                soma += int.Parse(tempCnpj[i].ToString()) * multiplicador2[i];

            // Same rule as for the first digit; for 1122233300018 the sum is 120, 120 % 11 = 10,
            // and the second digit is 11 - 10 = 1.
            resto = (soma % 11);

            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            // digito is a string, so this concatenates rather than adds, giving a two-character
            // suffix such as "81".
            digito = digito + resto;

            // With the length fixed at 14, EndsWith compares exactly the last two characters, so
            // 11222333000181 is accepted.
            return cnpj.EndsWith(digito);
        }

        /// <param name="value">
        ///         Entrada dos dados onde será efetuada a validação do CPF
        /// </param>
        /// <returns>
        /// Conforme
        ///         True = È CPF
        ///         False = Não é CPF
        /// </returns>
        public static bool IsCpf(this string value)
        {
            // Weights 10 down to 2 for the first check digit over the first nine digits.
            var multiplicador1 = new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            // Weights 11 down to 2 for the second check digit over nine digits plus the first
            // computed check digit.
            var multiplicador2 = new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

            if (string.IsNullOrEmpty(value))
                return false;

            // As in IsCnpj, the trimmed value goes through Strings.RemoveIlegalChars, and a
            // non-digit that remains later makes int.Parse throw.
            var cpf = Strings.RemoveIlegalChars(value.Trim());

            // The length test runs first, so cpf[0] is only read when there are 11 characters.
            // Eleven repeated digits are turned away here because they satisfy the arithmetic: for
            // 11111111111 both sums leave remainder 10 and both yield digit 1.
            if (cpf.Length != 11 || cpf == new string(cpf[0], 11))
                return false;

            var tempCpf = cpf.Substring(0, 9);

            var soma = 0;

            for (var i = 0; i < 9; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];

            // For 123456789 the weighted sum is 210, 210 % 11 = 1, and a remainder below 2 gives
            // digit 0.
            var resto = (soma % 11);

            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            var digito = resto.ToString();

            tempCpf = tempCpf + digito;

            soma = 0;

            for (var i = 0; i < 10; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador2[i];

            // The second pass over 1234567890 with weights 11 down to 2 sums to 255; 255 % 11 = 2,
            // so the second digit is 11 - 2 = 9.
            resto = (soma % 11);

            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            digito = digito + resto;

            // Both digits are compared as a string suffix, so 12345678909 is accepted.
            return cpf.EndsWith(digito);
        }

        /// <summary>
        /// Verifica o formato da entrada se está no formato dd/MM/yyyy
        /// </summary>
        /// <param name="value">
        ///         Entrada dos dados
        /// </param>
        /// <returns>
        /// Conforme
        ///         True = Se os dados Entrados estão no formato dd/MM/yyyy
        ///         False = Se os dados Entrados não estão no formato dd/MM/yyyy
        /// </returns>
        public static bool IsDate(this string value)
        {
            // Parsing uses the invariant culture and requires a two-digit day, a two-digit month
            // and a four-digit year separated by slashes; dates that do not exist, such as
            // 31/02/2021, also fail.
            return System.DateTime.TryParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _);
        }

        /// <summary>
        /// Verifica se a entrada (código de barras) é do tipo EAN13
        /// </summary>
        /// <param name="value">
        ///         Entrada dos dados
        /// </param>
        /// <returns>
        /// Conforme
        ///             True = se os dados forem do tipo EAN13 caso contrário
        ///             False = Não atendeu aos requisitos para um código EAN13
        /// </returns>
        public static bool IsEAN13(this string value)
        {
            // The conditions short-circuit left to right: IsNumeric guards the long.Parse call,
            // exactly 13 characters are required, an all-zero code is turned away, and the last
            // character must equal the digit GetEAN13DV computes from the first 12. For
            // 4006381333931 the computed digit is 1, matching the final character.
            if (!IsNumeric(value) || value.Length != 13 || long.Parse(value) == 0 || GetEAN13DV(value) < 0 || Strings.ToInteger(value.Substring(value.Length - 1, 1)) != GetEAN13DV(value))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verifica se a  é do tipo e-mail
        /// </summary>
        /// <param name="value">
        ///         Entrada dos dados
        /// </param>
        /// <returns>
        /// Conforme
        ///             True = Entrada de dados é do tipo e=mail
        ///             False = Entrada não atendeu aos requisitos da validação do email
        /// </returns>
        public static bool IsEmail(this string value)
        {
            return Regex.Match(value, @"^([0-9a-zA-Z]+([\+\-_\.][0-9a-zA-Z]+)*)@(([0-9a-zA-Z][-\w]*\.)+[a-zA-Z0-9]{2,17})$", RegexOptions.IgnoreCase).Success;
        }
        /// <summary>
        /// Rotina para validar uma inscrição estadual de acordo com a UF
        /// </summary>
        /// <param name="value">inscrição que será validada</param>
        /// <param name="uf">UF correspondente a inscrição</param>
        /// <returns>Retorna true caso a inscrição seja válida e false caso a incrição seja invalida</returns>
        public static bool IsIE(this string value, string uf)
        {
            // A null, empty or whitespace-only value or UF returns false.
            if (string.IsNullOrEmpty(uf) || string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(uf) || string.IsNullOrWhiteSpace(value))
                return false;
            // The length is tested before upper-casing, so a lower-case "sp" passes here and is
            // normalized to "SP" below.
            if (uf.Length != 2)
                return false;
            // The word ISENTO, in any letter case, is accepted before any character stripping or
            // per-UF check.
            if (value.ToUpper() == "ISENTO")
                return true;
            // Each per-UF routine receives the value as Strings.RemoveIlegalChars returns it and
            // tests its own lengths and prefixes against that result.
            value = Strings.RemoveIlegalChars(value);
            uf = uf.ToUpper();
            // The per-UF routines parse digits with int.Parse and Convert.ToInt32 and cut
            // substrings at fixed positions; any exception those raise is caught and reported as
            // false.
            try
            {
                switch (uf)
                {
                    case "AC":
                        return IsIE_AC(value);
                    case "AL":
                        return IsIE_AL(value);
                    case "AM":
                        return IsIE_AM(value);
                    case "AP":
                        return IsIE_AP(value);
                    case "BA":
                        return IsIE_BA(value);
                    case "CE":
                        return IsIE_CE(value);
                    case "DF":
                        return IsIE_DF(value);
                    case "ES":
                        return IsIE_ES(value);
                    case "GO":
                        return IsIE_GO(value);
                    case "MA":
                        return IsIE_MA(value);
                    case "MT":
                        return IsIE_MT(value);
                    case "MS":
                        return IsIE_MS(value);
                    case "MG":
                        return IsIE_MG(value);
                    case "PA":
                        return IsIE_PA(value);
                    case "PB":
                        return IsIE_PB(value);
                    case "PE":
                        return IsIE_PE(value);
                    case "PI":
                        return IsIE_PI(value);
                    case "PR":
                        return IsIE_PR(value);
                    case "RJ":
                        return IsIE_RJ(value);
                    case "RN":
                        return IsIE_RN(value);
                    case "RO":
                        return IsIE_RO(value);
                    case "RR":
                        return IsIE_RR(value);
                    case "RS":
                        return IsIE_RS(value);
                    case "SC":
                        return IsIE_SC(value);
                    case "SE":
                        return IsIE_SE(value);
                    case "SP":
                        return IsIE_SP(value);
                    case "TO":
                        return IsIE_TO(value);
                }
            }
            catch
            {
                return false;
            }
            // A two-letter UF that matches none of the 27 cases ends here as false.
            return false;
        }

        /// <summary>
        /// Verifica se o IMEI informado é válido, algoritmo de Luhn.
        /// </summary>
        /// <param name="value">IMEI informado.</param>
        /// <returns>Retorna true se o IMEI for válido.</returns>
        public static bool IsImei(string value)
        {
            // Declared without this, so it is called as Bool.IsImei(value) rather than as an
            // extension. Only 15-character input is checked: the first 14 digits feed a Luhn sum
            // and the 15th is the check digit.
            if (string.IsNullOrWhiteSpace(value) || value.Length != 15)
                return false;
            var checksum = 0;
            for (var i = 0; i < 14; i++)
            {
                // Odd zero-based positions (the 2nd, 4th, ... 14th digits) are doubled; the others
                // are added as they are.
                if ((i + 1) % 2 == 0)
                {
                    if ((int)char.GetNumericValue(value[i]) * 2 > 9)
                    {
                        // For a doubled value of 10 or more this adds its digit sum: 7 doubled is
                        // 14, and 14 % 10 + 1 = 5 = 1 + 4.
                        checksum += (((int)char.GetNumericValue(value[i]) * 2) % 10) + 1;
                    }
                    else
                    {
                        checksum += (int)char.GetNumericValue(value[i]) * 2;
                    }
                }
                else
                {
                    checksum += (int)char.GetNumericValue(value[i]);
                }
            }
            // The check digit is the amount that brings the sum up to a multiple of ten, or 0 when
            // the sum already is one. For 490154203237518 the sum over the first 14 digits is 52,
            // so the 15th digit must be 10 - 2 = 8.
            if (checksum % 10 == 0)
            {
                return checksum % 10 == (int)char.GetNumericValue(value[14]);
            }
            return 10 - checksum % 10 == (int)char.GetNumericValue(value[14]);
        }

        /// <summary>
        /// Verifica se a entrada é do tipo Numérica.
        /// </summary>
        /// <param name="value">Entrada dos dados</param>
        /// <returns>
        /// Conforme
        ///         True= Caso o formato da entrada de dados seja Numerico(Double)
        ///         False= Se a entrada não for numérica(Double) então o retorno será falso
        /// </returns>
        public static bool IsNumeric(this string value)
        {
            // decimal.TryParse here uses the current culture and its default number style. Leading
            // and trailing spaces, a sign, a decimal point and group separators are accepted, and
            // null gives false. IsEAN13 and GetEAN13DV depend on this test.
            return decimal.TryParse(value, out _);
        }

        /// <summary>
        /// Verifica se a entrada aleatória é do tipo  para Autenticação
        /// </summary>
        /// <param name="value">O dado de entrada</param>
        /// <returns>
        /// Conforme
        ///         True= Se os caracteres de entrada forem referente ao de um código aleatório
        ///         False= Se a entrada não atendeu a condição
        /// </returns>
        public static bool IsKeyAletory(this string value)
        {
            // True only when the value holds at least one letter, at least one char.IsNumber
            // character and a hyphen, in any order: "ab12-x" passes, while "abc-def" and "ab12x"
            // fail. A null value makes Any throw ArgumentNullException.
            return value.Any(char.IsLetter) && value.Any(char.IsNumber) && value.Contains("-");
        }

        /// <summary>
        /// Verifica se o formato do dado de entrada está no formato HH:mm:ss
        /// </summary>
        /// <param name="value">entrada dos dados</param>
        /// <returns>
        /// Conforme
        ///         True= Caso o dado de entrada esteja no formato HH:mm:ss
        ///         False= Caso o dado de entrada não esteja formatado para HH:mm:ss
        /// </returns>
        public static bool IsTime(this string value)
        {
            // TimeSpan.TryParse with the current culture accepts more than HH:mm:ss: "12:30" and
            // "1.02:03:04" also parse, and a bare number such as "5" parses as a count of days.
            // Hours above 23, or minutes and seconds above 59, make it return false.
            return System.TimeSpan.TryParse(value, out _);
        }

        #region Funções
        /// <summary>
        /// Calcula e retorna o dígito verificador de um código EAN13
        /// </summary>
        /// <param name="value">
        ///         Entrada dos dados, 
        ///         caso o número tenha menos de 13 caracteres então 
        ///         será completado com zeros a esquerda
        /// </param>
        /// <returns>
        /// Conforme
        ///         Número Menor que 0 indica um erro
        ///         0 a 9 Indica o Dígito Verificador
        /// </returns>
        private static int GetEAN13DV(string value)
        {
            // The result is the check digit 0 to 9, or -1 when IsNumeric rejects the value.
            int ret;
            if ((IsNumeric(value)))
            {
                // The loop reads this table at z + 1, so the twelve digits get weights 1, 3, 1, 3
                // and so on, ending with 3.
                var multiplicador = new[] { 13, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3 };
                int soma;
                int resto;
                soma = 0;
                // Shorter values are left-padded to 12 digits through long.Parse, so "12345"
                // becomes "000000012345"; values of 13 or more characters keep their first 12, and
                // the check position is not weighed.
                if (value.Length < 13)
                {
                    value = long.Parse(value).ToString("000000000000");
                }
                else
                {
                    value = value.Substring(0, 12);
                }

                for (var z = 0; z <= 11; z++)
                {
                    soma = soma + (Strings.ToInteger(value.Substring(z, 1)) * multiplicador[z + 1]);
                }

                // The last decimal digit of the sum is taken from its text form; for 4006381333931
                // the first 12 digits weigh to 89, so this is 9.
                resto = Strings.ToInteger(soma.ToString().Substring(soma.ToString().Length - 1, 1));
                // Zero stays zero, otherwise the digit tops the sum up to the next multiple of
                // ten: 10 - 9 = 1.
                ret = resto == 0 ? 0 : 10 - resto;
            }
            else
            {
                ret = -1;
            }

            return ret;
        }
        #endregion
        #region Validações de Inscrição Estadual
        private static bool IsIE_AC(string value)
        {
            // Only 13-character values beginning with 01 go on to the digit check.
            if ((value.Length != 13) || value.Substring(0, 2) != "01")
            {
                return false;
            }
            else
            {
                int cont, num, peso;
                string inscrValida, digitoCalculado, codDigito;
                peso = 4;
                cont = 0;
                var inscrRetirada = value.Trim();
                if (inscrRetirada.Substring(0, 2) != "01")
                {
                    return false;
                }

                for (var i = 1; i <= 11; i++)
                {
                    num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                    if (peso == 1)
                        peso = 9;
                    cont += num * peso;
                    peso = peso - 1;
                }

                var int_DV = cont % 11;

                //--CÁLCULO DO 2º DÍGITO
                cont = 0;
                // The weighed part is the first 12 digits; the appended zeros do not change it
                // because the value already has 13 characters.
                inscrRetirada = (value.Trim() + "000000000000").Substring(0, 12);
                // Weights run 5, 4, 3, 2, then reset from 1 to 9 and run 9 down to 2, covering all
                // 12 digits.
                peso = 5;
                for (var i = 1; i <= 12; i++)
                {
                    num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                    if (peso == 1)
                        peso = 9;
                    cont += num * peso;
                    peso = peso - 1;
                }

                int_DV = cont % 11;
                // Remainders 0 and 1 give 0, others 11 minus the remainder, which is a single
                // digit for every remainder from 2 to 10, so taking the last character leaves it
                // unchanged.
                digitoCalculado = int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV);
                codDigito = (digitoCalculado).Substring(digitoCalculado.Length - 1);
                inscrValida = inscrRetirada.Substring(0, 12);
                inscrValida = inscrValida + codDigito;
                // The rebuilt 12 digits plus the computed digit must equal the whole input, so the
                // 13th character is what the computation decides.
                return (inscrValida == value);
            }
        }

        private static bool IsIE_AL(string value)
        {
            // Only 9-character values beginning with 24 are checked, with the first eight digits
            // weighed 9 down to 2.
            if ((value.Length != 9) || (value.Substring(0, 2) != "24"))
            {
                return false;
            }
            else
            {
                var valorPreenchido = value.Trim() + "000000000";
                var inscrRetirada = valorPreenchido.Substring(0, 9);
                if (inscrRetirada.Substring(0, 2) != "24")
                {
                    return false;
                }

                {
                    int cont = 0;
                    int peso = 9;
                    for (var i = 1; i <= 8; i++)
                    {
                        var num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                        cont = cont + (num * (peso));
                        peso = peso - 1;
                    }

                    // The sum is multiplied by 10 before taking the remainder, and a remainder of
                    // 10 gives 0: a sum of 97 gives 970 % 11 = 2, so the ninth digit must be 2,
                    // and a sum of 100 gives 1000 % 11 = 10, so it must be 0.
                    cont = cont * 10;
                    var int_DV = cont % 11;
                    var digitoCalculado = int_DV == 10 ? "0" : Convert.ToString(int_DV);
                    var codDigito = digitoCalculado.Substring(digitoCalculado.Length - 1);
                    return (inscrRetirada.Substring(0, 8) + codDigito == value);
                }
            }
        }

        private static bool IsIE_AM(string value)
        {
            // Only 9-character values; the first eight digits are weighed 9 down to 2.
            if (value.Length != 9)
                return false;
            var inscrRetirada = (value.Trim() + "000000000").Substring(0, 9);
            var cont = 0;
            var peso = 9;
            for (var i = 1; i <= 8; i++)
            {
                var num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                cont += num * peso;
                peso = peso - 1;
            }

            var int_DV = cont % 11;
            // A weighted sum under 11 gives 11 minus the sum directly, so 7 gives 4. Otherwise
            // remainders 0 and 1 give 0 and others give 11 minus the remainder, so a sum of 152
            // leaves 9 and the digit is 2.
            var codDigito = cont < 11 ? (11 - cont).ToString() : (int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV)).Substring((int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV)).Length - 1);
            return (inscrRetirada.Substring(0, 8) + codDigito == value);
        }

        private static bool IsIE_AP(string value)
        {
            if (value.Length != 9)
            {
                return false;
            }

            var inscrRetirada = (value.Trim() + "000000000").Substring(0, 9);
            var peso = 9;
            // The first two digits must be 03; the first eight digits are then weighed 9 down to
            // 2.
            if (inscrRetirada.Substring(0, 2) != "03")
            {
                return false;
            }

            inscrRetirada = (value.Trim() + "000000000").Substring(0, 9);
            var cont = 0;
            for (var i = 1; i <= 8; i++)
            {
                var num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                cont += num * peso;
                peso = peso - 1;
            }

            var int_DV = cont % 11;
            // 11 minus the remainder can be 10 or 11, and only the last character is kept: a
            // remainder of 0 gives "11" and digit 1, a remainder of 1 gives "10" and digit 0, a
            // remainder of 4 gives 7.
            var digitoCalculado = Convert.ToString(11 - int_DV);
            var codDigito = (digitoCalculado).Substring(digitoCalculado.Length - 1);
            return (inscrRetirada.Substring(0, 8) + codDigito == value);
        }

        private static bool IsIE_BA(string value)
        {
            int cont, num, peso;
            string inscrRetirada;
            // Both 8- and 9-character values are handled; the two lengths place their two check
            // digits at the last two positions and compute the last one first.
            if ((value.Length != 9) && (value.Length != 8))
            {
                return false;
            }

            inscrRetirada = "";
            // The padding is cut back to the value's own length, so inscrRetirada holds the same
            // characters as value.
            switch (value.Length)
            {
                case 8:
                    inscrRetirada = (value.Trim() + "00000000").Substring(0, 8);
                    break;
                case 9:
                    inscrRetirada = (value.Trim() + "00000000").Substring(0, 9);
                    break;
            }

            cont = 0;
            peso = 0;
            int intDv;
            string primeiroDigito = "";
            string codDigito = "";
            if (inscrRetirada.Length == 8)
            {
                // For 8 characters the first digit picks the modulus: 0, 1, 2, 3, 4, 5 or 8 select
                // modulus 10 in this branch. IndexOf(...) + 1 > 0 is a containment test.
                if ("0123458".IndexOf(inscrRetirada.Substring(0, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                {
                    // Digits 1 to 6 are weighed 7 down to 2; a remainder of 0 gives 0, otherwise
                    // 10 minus the remainder. For 12345663 the sum is 77, the remainder 7, and the
                    // eighth digit must be 3.
                    for (var i = 1; i <= 6; i++)
                    {
                        num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                        if (i == 1)
                            peso = 7;
                        cont += num * peso;
                        peso = peso - 1;
                    }

                    intDv = cont % 10;
                    codDigito = (intDv == 0 ? "0" : Convert.ToString(10 - intDv)).Substring(((intDv == 0 ? "0" : Convert.ToString(10 - intDv))).Length - 1);
                    // The seventh-position digit is only computed after the eighth matches.
                    if (inscrRetirada.Substring(0, 7) + codDigito == value)
                    {
                        cont = 0;
                        peso = 0;
                        // This pass weighs digits 1 to 6 and, in place of the seventh, the already
                        // verified eighth digit, with weights 8 down to 2. For 12345663 the sum is
                        // 104, the remainder 4, and the seventh digit must be 6.
                        for (var i = 1; i <= 7; i++)
                        {
                            num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                            if (i == 7)
                                num = int.Parse(inscrRetirada.Substring(i, 1));
                            if (i == 1)
                                peso = 8;
                            cont += num * peso;
                            peso = peso - 1;
                        }

                        intDv = cont % 10;
                        primeiroDigito = (intDv == 0 ? "0" : Convert.ToString(10 - intDv)).Substring((intDv == 0 ? "0" : Convert.ToString(10 - intDv)).Length - 1);
                        // Six base digits, the computed seventh-position digit and the computed
                        // eighth-position digit are rebuilt and compared with the input.
                        return inscrRetirada.Substring(0, 6) + primeiroDigito + codDigito == value;
                    }

                    return false;
                }

                // First digits 6, 7 and 9 use the same two passes with modulus 11, where a
                // remainder of 0 gives 0 and any other gives 11 minus it; a remainder of 1 makes
                // "10", whose last character 0 is kept.
                if ("679".IndexOf(inscrRetirada.Substring(0, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                {
                    cont = 0;
                    for (var i = 1; i <= 6; i++)
                    {
                        num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                        if (i == 1)
                            peso = 7;
                        cont += num * peso;
                        peso = peso - 1;
                    }

                    intDv = cont % 11;
                    codDigito = (intDv == 0 ? "0" : Convert.ToString(11 - intDv)).Substring((intDv == 0 ? "0" : Convert.ToString(11 - intDv)).Length - 1);
                    if (inscrRetirada.Substring(0, 7) + codDigito == value)
                    {
                        cont = 0;
                        peso = 0;
                        for (var i = 1; i <= 7; i++)
                        {
                            num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                            if (i == 7)
                                num = int.Parse(inscrRetirada.Substring(i, 1));
                            if (i == 1)
                                peso = 8;
                            cont += num * peso;
                            peso = peso - 1;
                        }

                        intDv = cont % 11;
                        primeiroDigito = (intDv == 0 ? "0" : Convert.ToString(11 - intDv)).Substring((intDv == 0 ? "0" : Convert.ToString(11 - intDv)).Length - 1);
                        return inscrRetirada.Substring(0, 6) + primeiroDigito + codDigito == value;
                    }

                    return false;
                }
            }

            if (inscrRetirada.Length == 9)
            {
                int modulo;
                // For 9 characters the second digit, not the first, picks the modulus from the
                // same 0123458 set; other digits select modulus 11.
                if ("0123458".IndexOf(inscrRetirada.Substring(1, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                {
                    modulo = 10;
                }
                else
                {
                    modulo = 11;
                }

                {
                    cont = 0;
                    // The ninth digit is computed first from digits 1 to 7 weighed 8 down to 2;
                    // with modulus 11 remainders 0 and 1 give 0, with modulus 10 only 0 does.
                    for (var i = 1; i <= 7; i++)
                    {
                        num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                        if (i == 1)
                        {
                            peso = 8;
                        }

                        cont += num * peso;
                        peso = peso - 1;
                    }

                    intDv = cont % modulo;
                    if (modulo == 11)
                    {
                        codDigito = (intDv == 0 || intDv == 1 ? "0" : Convert.ToString(modulo - intDv)).Substring(((intDv == 0 || intDv == 1 ? "0" : Convert.ToString(modulo - intDv))).Length - 1);
                    }
                    else
                    {
                        codDigito = (intDv == 0 ? "0" : Convert.ToString(modulo - intDv)).Substring(((intDv == 0 ? "0" : Convert.ToString(modulo - intDv))).Length - 1);
                    }

                    if (inscrRetirada.Substring(0, 8) + codDigito == value)
                    {
                        cont = 0;
                        peso = 0;
                        // The eighth-position digit is then computed from digits 1 to 7 and the
                        // verified ninth digit, weighed 9 down to 2.
                        for (var i = 1; i <= 8; i++)
                        {
                            num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                            if (i == 8)
                                num = int.Parse(inscrRetirada.Substring(i, 1));
                            if (i == 1)
                                peso = 9;
                            cont += num * peso;
                            peso = peso - 1;
                        }

                        intDv = cont % modulo;
                        if (modulo == 11)
                        {
                            primeiroDigito = (intDv == 0 || intDv == 1 ? "0" : Convert.ToString(modulo - intDv)).Substring(((intDv == 0 || intDv == 1 ? "0" : Convert.ToString(modulo - intDv))).Length - 1);
                        }
                        else
                        {
                            primeiroDigito = (intDv == 0 ? "0" : Convert.ToString(modulo - intDv)).Substring(((intDv == 0 ? "0" : Convert.ToString(modulo - intDv))).Length - 1);
                        }

                        return inscrRetirada.Substring(0, 7) + primeiroDigito + codDigito == value;
                    }

                    return false;
                }
            }

            // An 8-character value whose first character is outside both digit sets reaches this
            // false.
            return false;
        }

        private static bool IsIE_CE(string value)
        {
            // Values shorter than nine characters are left-padded with zeros, so "1234567" is
            // checked as "001234567", and the comparison below uses the padded text.
            while (value.Length <= 8)
                value = "0" + value;
            if (value.Length > 9)
                return false;
            var inscricao = (value.Trim() + "000000000").Substring(0, 9);
            var cont = 0;
            var aux = 0;
            for (var i = 1; i <= 8; i++)
            {
                aux = int.Parse(inscricao.Substring(i - 1, 1));
                // Weights are 10 minus the position, so 9 down to 2 across the first eight digits.
                aux = aux * (10 - i);
                cont = cont + aux;
            }

            var intDv = cont % 11;
            aux = 11 - intDv;
            // Remainders 0 and 1 make 11 minus the remainder 11 or 10, and both become 0.
            if (aux > 9)
                aux = 0;
            var codDigito = (Convert.ToString(aux)).Substring((Convert.ToString(aux)).Length - 1);
            return (inscricao.Substring(0, 8) + codDigito == value);
        }

        private static bool IsIE_DF(string value)
        {
            string numeroPeso, segundoDigVer;
            int cont, num, peso;
            int intDv;
            string primeiroDigVer;
            // Only 13-character values starting with 073 are checked.
            if ((value.Length != 13) || value.Substring(0, 3) != "073")
            {
                return false;
            }
            else
            {
                string inscricao = (value.Trim() + "0000000000000").Substring(0, 13);
                numeroPeso = "";
                cont = 0;
                num = 0;
                peso = 2;
                // The first check digit weighs the first 11 digits from right to left with weights
                // 2 to 9, then 2, 3 and 4 for the three leftmost digits.
                for (var i = 11; i >= 1; i += -1)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 9)
                        peso = 2;
                }

                intDv = cont % 11;
                // Remainders 0 and 1 give 0, others 11 minus the remainder; the second pass uses
                // the same rule.
                string numDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                primeiroDigVer = inscricao.Substring(0, 11) + numDigito;
                cont = 0;
                num = 0;
                peso = 2;
                // Weights again start at 2 on the right and run to 9, then 2, 3, 4 and 5 for the
                // four leftmost of the 12 digits.
                for (var i = 12; i >= 1; i += -1)
                {
                    num = int.Parse(primeiroDigVer.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 9)
                        peso = 2;
                }

                intDv = cont % 11;
                numDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                segundoDigVer = primeiroDigVer + numDigito;
                // The second pass weighs the computed twelfth digit, and the result is compared
                // with the full 13 characters.
                string inscrValida = segundoDigVer;
                return inscrValida == value;
            }
        }

        private static bool IsIE_ES(string value)
        {
            // Only nine characters; the first eight digits are weighed 9 down to 2.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscrRetirada = value.Trim();
                var cont = 0;
                for (var i = 1; i <= 8; i++)
                {
                    var num = int.Parse(inscrRetirada.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                var int_DV = cont % 11;
                // Remainders 0 and 1 give 0, others 11 minus the remainder: a sum of 200 leaves 2,
                // so the ninth digit must be 9.
                var digitoCalculado = int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV);
                var codDigito = (digitoCalculado).Substring(digitoCalculado.Length - 1);
                return (inscrRetirada.Substring(0, 8) + codDigito == value);
            }
        }

        private static bool IsIE_GO(string value)
        {
            int cont, num, peso, intDv;
            string inscrValida, digitoCalculado, codDigito;
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscF = (value.Trim() + "000000000").Substring(0, 9);
                // The first two digits must be 10, 11 or 15; IndexOf + 1 > 0 tests that the pair
                // appears in the list text.
                if ("10,11,15".IndexOf(inscF.Substring(0, 2), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                {
                    cont = 0;
                    // Weights 9 down to 2 over the first eight digits.
                    for (var i = 1; i <= 8; i++)
                    {
                        num = int.Parse(inscF.Substring(i - 1, 1));
                        num = num * (10 - i);
                        cont = cont + num;
                    }

                    intDv = cont % 11;
                    switch (intDv)
                    {
                        // Remainder 0 gives 0. Remainder 1 gives 1 only when the first eight
                        // digits, read as a number, lie between 10103105 and 10119997 inclusive,
                        // and 0 otherwise. Any other remainder gives 11 minus it, so 3 gives 8.
                        case 0:
                            digitoCalculado = "0";
                            break;
                        case 1:
                            int aux = int.Parse(inscF.Substring(0, 8));
                            digitoCalculado = (aux >= 10103105 && aux <= 10119997 ? "1" : "0").Substring((aux >= 10103105 && aux <= 10119997 ? "1" : "0").Length - 1);
                            break;
                        default:
                            digitoCalculado = System.Convert.ToString(11 - intDv).Substring(System.Convert.ToString(11 - intDv).Length - 1);
                            break;
                    }

                    codDigito = digitoCalculado;
                    inscrValida = inscF.Substring(0, 8) + codDigito;
                    return inscrValida == value;
                }
                else
                {
                    return false;
                }
            }
        }

        private static bool IsIE_MA(string value)
        {
            int cont, num, intDv;
            string numDigito;
            // Nine characters starting with 12 only.
            if ((value.Length != 9) || (value.Substring(0, 2) != "12"))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                // The first eight digits are weighed 9 down to 2; remainders below 2 give 0,
                // others 11 minus the remainder.
                numDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                return inscricao.Substring(0, 8) + numDigito == value;
            }
        }

        private static bool IsIE_MT(string value)
        {
            int cont, num, peso, intDv;
            string numDigito, inscrF;
            // Values shorter than nine characters are rejected, and those shorter than eleven are
            // left-padded with zeros, so "123456789" is checked as "00123456789".
            if (value.Length < 9)
                return false;
            while (value.Length <= 10)
                value = "0" + value;
            var inscricao = (value.Trim() + "0000000000").Substring(0, 10);
            cont = 0;
            num = 0;
            peso = 2;
            // The first ten digits are weighed from the right with 2 to 9, then 2 and 3 for the
            // two leftmost.
            for (var i = 10; i >= 1; i += -1)
            {
                num = int.Parse(inscricao.Substring(i - 1, 1));
                num = num * peso;
                cont = cont + num;
                peso = peso + 1;
                if (peso > 9)
                    peso = 2;
            }

            intDv = cont % 11;
            numDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
            inscrF = inscricao.Substring(0, 10) + numDigito;
            // The rebuilt 11 characters are compared with the padded value, so a value longer than
            // 11 characters never matches.
            return inscrF == value;
        }

        private static bool IsIE_MS(string value)
        {
            int cont, num;
            string codDigito;
            // Nine characters starting with 28 only.
            if ((value.Length != 9) || (value.Substring(0, 2) != "28"))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                var int_DV = cont % 11;
                // Weights 9 down to 2 over the first eight digits; remainders 0 and 1 give 0,
                // others 11 minus the remainder.
                codDigito = (int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV)).Substring(((int_DV < 2 ? "0" : System.Convert.ToString(11 - int_DV))).Length - 1);
                return (inscricao.Substring(0, 8) + codDigito == value);
            }
        }

        private static bool IsIE_MG(string value)
        {
            int cont, num, peso;
            string numDigito, inscricao, inscricaoComZero;
            // Only 13 characters are checked.
            if ((value.Length != 13))
            {
                return false;
            }
            else
            {
                // A value whose first two characters are PR, in any case, is accepted without any
                // digit check.
                if (value.Substring(0, 2).ToUpper() == "PR")
                {
                    return true;
                }

                inscricao = (value.Trim() + "0000000000000").Substring(0, 13);
                // The first check digit is computed over the first three digits, an inserted "0",
                // then digits 4 to 12, so inscricaoComZero holds 13 characters of which only the first 12
                // are weighed.
                inscricaoComZero = inscricao.Substring(0, 3) + "0" + inscricao.Substring(3, 9);
                cont = 0;
                num = 0;
                peso = 1;
                // Weights alternate 1, 2 over the 12 characters; a product of 10 or more has 9
                // taken off, which equals its digit sum, so 7 × 2 = 14 counts as 5.
                for (var i = 0; i < 12; i++)
                {
                    if (int.Parse(inscricaoComZero.Substring(i, 1)) * peso >= 10)
                    {
                        num = num + int.Parse(inscricaoComZero.Substring(i, 1)) * peso - 9;
                    }
                    else
                    {
                        num = num + int.Parse(inscricaoComZero.Substring(i, 1)) * peso;
                    }

                    peso = peso + 1;
                    if (peso == 3)
                        peso = 1;
                }

                // This is the distance from the sum up to the next multiple of ten: a sum of 47
                // gives 50 - 47 = 3, and a sum of 50 gives 60 - 50 = 10, which becomes 0.
                cont = System.Convert.ToInt32(Math.Floor(System.Convert.ToDecimal(num + 10) / 10) * 10 - num);
                if (cont % 10 == 0)
                    cont = 0;
                // The first check digit is the twelfth input character; a mismatch stops here.
                if (cont != System.Convert.ToInt32(inscricao.Substring(11, 1)))
                {
                    return false;
                }

                cont = 3;
                num = 0;
                // The second digit weighs the first 12 input characters, including the verified
                // twelfth, with weights 3, 2, then 11 down to 2.
                for (var int_PesoDV = 0; int_PesoDV < 12; int_PesoDV++)
                {
                    num = num + int.Parse(inscricao.Substring(int_PesoDV, 1)) * cont;
                    cont = cont - 1;
                    if (cont == 1)
                        cont = 11;
                }

                // 11 minus the remainder, with 10 and 11 becoming 0, must equal the 13th
                // character.
                cont = 11 - num % 11;
                if (cont >= 10)
                    cont = 0;
                return cont == System.Convert.ToInt32(inscricao.Substring(12, 1));
            }
        }

        private static bool IsIE_PA(string value)
        {
            int cont, num, intDv;
            string codDigito;
            // Nine characters starting with 15 only.
            if ((value.Length != 9) || (value.Substring(0, 2) != "15"))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                // Weights 9 down to 2; remainders 0 and 1 give 0, others 11 minus the remainder.
                codDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }
        }

        private static bool IsIE_PB(string value)
        {
            int cont, num, intDv;
            string codDigito;
            // Nine characters, with the first eight weighed 9 down to 2.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                cont = 11 - intDv;
                // 11 minus the remainder is 11 or 10 for remainders 0 and 1, and both become 0.
                if (cont > 9)
                    cont = 0;
                codDigito = System.Convert.ToString(cont).Substring(System.Convert.ToString(cont).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }
        }

        private static bool IsIE_PE(string value)
        {
            int cont, num, peso, intDv;
            string segDigVerific, primDigVerificador;
            // Only nine characters, with check digits at the eighth and ninth positions.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                // Zeros are appended up to 14 characters; only the first eight are read.
                var inscricao = (value.Trim() + "00000000000000").Substring(0, 14);
                cont = 0;
                num = 0;
                peso = 2;
                // The first seven digits are weighed from the right with 2 to 8.
                for (var i = 7; i >= 1; i += -1)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 9)
                        peso = 2;
                }

                intDv = cont % 11;
                num = 11 - intDv;
                // 11 minus the remainder, with 10 and 11 becoming 0, must equal the eighth
                // character; Convert.ToInt32 on a non-digit there throws, which IsIE reports as
                // false.
                if (num >= 10)
                    num = 0;
                if (num != System.Convert.ToInt32(value.Substring(7, 1)))
                {
                    return false;
                }

                primDigVerificador = System.Convert.ToString(num).Substring((System.Convert.ToString(num)).Length - 1);
                if (inscricao.Substring(0, 7) + primDigVerificador != value.Substring(0, 8))
                {
                    return false;
                }

                cont = 0;
                num = 0;
                peso = 2;
                // The second digit weighs the first eight input digits, including the checked
                // eighth, from the right with 2 to 9, and must equal the ninth character.
                for (var i = 8; i >= 1; i += -1)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 9)
                        peso = 2;
                }

                intDv = cont % 11;
                num = 11 - intDv;
                if (num >= 10)
                    num = 0;
                return num.ToString() == value.Substring(8, 1);
            }
        }

        private static bool IsIE_PI(string value)
        {
            int cont, num, intDv;
            string codDigito;
            // Nine characters; the first eight are weighed 9 down to 2, and remainders below 2
            // give 0.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                codDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }
        }

        private static bool IsIE_PR(string value)
        {
            int cont, num, peso, intDv;
            string prim, seg, codDigito;
            // Ten characters, with check digits at the ninth and tenth positions.
            if ((value.Length != 10))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "0000000000").Substring(0, 10);
                prim = "";
                seg = "";
                cont = 0;
                num = 0;
                peso = 2;
                // The first eight digits are weighed from the right with 2 to 7, then 2 and 3 for
                // the two leftmost.
                for (var i = 8; i >= 1; i += -1)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 7)
                        peso = 2;
                }

                intDv = cont % 11;
                // Remainders below 2 give 0, others 11 minus the remainder; the digit is appended
                // to the eight base digits.
                prim = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                prim = inscricao.Substring(0, 8) + prim;
                cont = 0;
                num = 0;
                peso = 2;
                // The second pass weighs those nine digits, including the computed ninth, from the
                // right with 2 to 7, then 2, 3 and 4; the rebuilt ten characters must equal the
                // input.
                for (var i = 9; i >= 1; i += -1)
                {
                    num = int.Parse(prim.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 7)
                        peso = 2;
                }

                intDv = cont % 11;
                seg = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                prim = prim + seg;
                return prim == value;
            }
        }

        private static bool IsIE_RJ(string value)
        {
            int cont, num, peso, intDv;
            string codDigito;
            // Eight characters; the first seven are weighed from the right with 2 to 7, then 2 for
            // the leftmost.
            if ((value.Length != 8))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "00000000").Substring(0, 8);
                cont = 0;
                num = 0;
                peso = 2;
                for (var i = 7; i >= 1; i += -1)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * peso;
                    cont = cont + num;
                    peso = peso + 1;
                    if (peso > 7)
                        peso = 2;
                }

                intDv = cont % 11;
                // Remainders below 2 give 0, others 11 minus the remainder, checked against the
                // eighth character.
                codDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                return inscricao.Substring(0, 7) + codDigito == value;
            }
        }

        private static bool IsIE_RN(string value)
        {
            int cont, num, intDv;
            string codDigito, inscricao = "";
            // Only lengths 9 and 10 fill inscricao; for any other length it stays empty,
            // Substring(0, 2) below throws, and IsIE's catch returns false.
            switch (value.Length)
            {
                case 9:
                    inscricao = (value.Trim() + "000000000").Substring(0, 9);
                    break;
                case 10:
                    inscricao = (value.Trim() + "000000000").Substring(0, 10);
                    break;
            }

            cont = 0;
            // A 9-character value must start with 20. Its first eight digits are weighed 9 down to
            // 2, the sum is multiplied by 10, and the remainder mod 11 is the digit, with 10
            // becoming 0: a sum of 120 gives 1200 % 11 = 1.
            if (inscricao.Substring(0, 2) == "20" && inscricao.Length == 9)
            {
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                cont = cont * 10;
                intDv = cont % 11;
                codDigito = (intDv > 9 ? "0" : System.Convert.ToString(intDv)).Substring((intDv > 9 ? "0" : System.Convert.ToString(intDv)).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }

            // A 10-character value has no prefix test; its first nine digits are weighed 10 down
            // to 2 with the same times-10 rule, and a remainder of 10 becomes "10", whose last
            // character 0 is kept. A 9-character value not starting with 20 falls to the final
            // false.
            if (inscricao.Length == 10)
            {
                cont = 0;
                for (var i = 1; i <= 9; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (11 - i);
                    cont = cont + num;
                }

                cont = cont * 10;
                intDv = cont % 11;
                codDigito = (intDv > 10 ? "0" : System.Convert.ToString(intDv)).Substring((intDv > 10 ? "0" : System.Convert.ToString(intDv)).Length - 1);
                return inscricao.Substring(0, 9) + codDigito == value;
            }

            return false;
        }

        private static bool IsIE_RO(string value)
        {
            int Cont, Num, intDv;
            string codDigito;
            // Only 14 characters are checked.
            if ((value.Length != 14))
            {
                return false;
            }
            else
            {
                // All 14 characters are used, and the rebuilt 14-character result is compared
                // with the value.
                var inscricao = (value.Trim() + "00000000000000").Substring(0, 14);
                // The weighed part is the first 13 digits, with weights 6 down to 2, then 9 down
                // to 2.
                var inscrF = inscricao.Substring(0, 13);
                Cont = 0;
                Num = 0;
                for (var i = 1; i <= 13; i++)
                {
                    Num = int.Parse(inscrF.Substring(i - 1, 1));
                    Num = Num * (i <= 5 ? 7 - i : 15 - i);
                    Cont = Cont + Num;
                }

                // 11 minus the remainder, with 10 and 11 reduced by 10: a remainder of 0 gives
                // digit 1 and a remainder of 1 gives 0.
                intDv = Cont % 11;
                Num = 11 - intDv;
                if (Num > 9)
                    Num = Num - 10;
                codDigito = System.Convert.ToString(Num).Substring(System.Convert.ToString(Num).Length - 1);
                inscrF = inscricao.Substring(0, 13) + codDigito;
                return inscrF == value;
            }
        }

        private static bool IsIE_RR(string value)
        {
            int Cont, Num, intDv;
            string inscrValida, codDigito;
            // Nine characters starting with 24 only.
            if ((value.Length != 9) || (value.Substring(0, 2) != "24"))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                Cont = 0;
                Num = 0;
                // Weights rise 1 to 8, and the check digit is the sum modulo 9 with no further
                // mapping, so a sum of 100 gives 1.
                for (var i = 1; i <= 8; i++)
                {
                    Num = int.Parse(inscricao.Substring(i - 1, 1));
                    Num = Num * i;
                    Cont = Cont + Num;
                }

                intDv = Cont % 9;
                codDigito = Convert.ToString(intDv).Substring(Convert.ToString(intDv).Length - 1);
                inscrValida = inscricao.Substring(0, 8) + codDigito;
                return inscrValida == value;
            }
        }

        private static bool IsIE_RS(string value)
        {
            var Cont = 0;
            var Num = 0;
            var Peso = 2;
            int intDv;
            // Ten characters whose first three, read as a number, are at most 467; Convert.ToInt32
            // throws on non-digits, which IsIE turns into false.
            if ((value.Length != 10) || ((System.Convert.ToInt32(value.Substring(0, 3))) > 467))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "0000000000").Substring(0, 10);
                // The first nine digits are weighed from the right with 2 to 9, then 2 for the
                // leftmost.
                for (var i = 9; i >= 1; i += -1)
                {
                    Num = int.Parse(inscricao.Substring(i - 1, 1));
                    Num = Num * Peso;
                    Cont = Cont + Num;
                    Peso = Peso + 1;
                    if (Peso > 9)
                        Peso = 2;
                }

                intDv = Cont % 11;
                // 11 minus the remainder, with 10 and 11 becoming 0, is compared with the tenth
                // character.
                Num = 11 - intDv;
                if (Num > 9)
                    Num = 0;
                string codDigito = Convert.ToString(Num).Substring((Convert.ToString(Num)).Length - 1);
                return inscricao.Substring(0, 9) + codDigito == value;
            }
        }

        private static bool IsIE_SC(string value)
        {
            int cont, num, intDv;
            string codDigito;
            // Nine characters; the first eight are weighed 9 down to 2, and remainders below 2
            // give 0.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                codDigito = (intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Substring((intDv < 2 ? "0" : System.Convert.ToString(11 - intDv)).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }
        }

        private static bool IsIE_SE(string value)
        {
            int cont, num, intDv;
            string codDigito;
            // Nine characters, with the first eight weighed 9 down to 2.
            if ((value.Length != 9))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "000000000").Substring(0, 9);
                cont = 0;
                num = 0;
                for (var i = 1; i <= 8; i++)
                {
                    num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                intDv = cont % 11;
                cont = 11 - intDv;
                // Results above 9, which come from remainders 0 and 1, become 0.
                if (cont > 9)
                    cont = 0;
                codDigito = System.Convert.ToString(cont).Substring((System.Convert.ToString(cont)).Length - 1);
                return inscricao.Substring(0, 8) + codDigito == value;
            }
        }

        private static bool IsIE_SP(string value)
        {
            string inscricao, inscrF;
            int cont, Peso;
            int intDv;
            // A value starting with P takes the first branch, and any other takes the all-digit
            // branch; value is non-empty here because IsIE rejects blank input.
            if (value.Substring(0, 1) == "P")
            {
                // The P form is padded to 13 characters, and because the rebuilt inscrF always has
                // 13 characters, only a 13-character value can match.
                inscricao = (value.Trim() + "0000000000000").Substring(0, 13);
                cont = 0;
                Peso = 1;
                // The eight digits after P get weights 1, 3, 4, 5, 6, 7, 8, 10, because the
                // increment skips 2 and 9.
                for (var i = 1; i <= 8; i++)
                {
                    var num = int.Parse(inscricao.Substring(i, 1));
                    num = num * Peso;
                    cont = cont + num;
                    Peso = Peso + 1;
                    if (Peso == 2)
                        Peso = 3;
                    if (Peso == 9)
                        Peso = 10;
                }

                // The digit is the remainder mod 11 with only its last character kept, so a
                // remainder of 10 gives 0 and one of 2 gives 2.
                intDv = cont % 11;
                string codDigito = (Convert.ToString(intDv)).Substring((Convert.ToString(intDv)).Length - 1);
                // The computed digit takes the tenth position; the P, the next eight characters
                // and the last three come from the input.
                inscrF = inscricao.Substring(0, 9) + codDigito + inscricao.Substring(10, 3);
            }
            else
            {
                // The all-digit form has 12 characters; its first eight digits use the same 1, 3,
                // 4 ... 10 weights, and the result must sit at the ninth position.
                inscricao = (value.Trim() + "000000000000").Substring(0, 12);
                cont = 0;
                Peso = 1;
                for (var i = 1; i <= 8; i++)
                {
                    var num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * Peso;
                    cont = cont + num;
                    Peso = Peso + 1;
                    if (Peso == 2)
                        Peso = 3;

                    if (Peso == 9)
                        Peso = 10;
                }

                intDv = cont % 11;
                string codDigito = (Convert.ToString(intDv)).Substring((Convert.ToString(intDv)).Length - 1);
                // inscrF keeps the tenth and eleventh input characters after the computed ninth
                // digit.
                inscrF = inscricao.Substring(0, 8) + codDigito + inscricao.Substring(9, 2);
                cont = 0;
                Peso = 2;
                // The second digit weighs the first 11 input characters from the right with 2 to
                // 10, then 2 and 3 for the two leftmost; the last character of the remainder mod
                // 11 must be the 12th character.
                for (var i = 11; i >= 1; i += -1)
                {
                    var num = int.Parse(inscricao.Substring(i - 1, 1));
                    num = num * Peso;
                    cont = cont + num;
                    Peso = Peso + 1;
                    if (Peso > 10)
                        Peso = 2;
                }

                intDv = cont % 11;
                codDigito = (Convert.ToString(intDv)).Substring((Convert.ToString(intDv)).Length - 1);
                inscrF = inscrF + codDigito;
            }

            return inscrF == value;
        }

        private static bool IsIE_TO(string value)
        {
            // Eleven characters whose third and fourth are 01, 02, 03 or 99.
            if ((value.Length != 11) || (value.Substring(2, 2) != "01" && value.Substring(2, 2) != "02" && value.Substring(2, 2) != "03" && value.Substring(2, 2) != "99"))
            {
                return false;
            }
            else
            {
                var inscricao = (value.Trim() + "00000000000").Substring(0, 11);
                // Those two characters are left out of the weighing: the first two and the next
                // six digits form the eight digits weighed 9 down to 2.
                var inscrF = inscricao.Substring(0, 2) + inscricao.Substring(4, 6);
                var cont = 0;
                for (var i = 1; i <= 8; i++)
                {
                    var num = int.Parse(inscrF.Substring(i - 1, 1));
                    num = num * (10 - i);
                    cont = cont + num;
                }

                var int_DV = cont % 11;
                // Remainders below 2 give 0, others 11 minus the remainder, compared with the 11th
                // character.
                var codDigito = (int_DV < 2 ? "0" : Convert.ToString(11 - int_DV)).Substring((int_DV < 2 ? "0" : Convert.ToString(11 - int_DV)).Length - 1);
                inscrF = inscricao.Substring(0, 10) + codDigito;
                return inscrF == value;
            }
        }
        #endregion
    }
}
