/*
 * Spells a numeric string out as a money amount in reais and centavos. ValorExtenso splits off the
 * cents, ValorExtenso_Milhar names the integer part group by group, and ValorExtenso_Centena
 * spells each 1–999 group and the cents. The slicing relies on "{0:N}" using ',' for decimals and
 * '.' for groups, so 1234,50 becomes "um mil e duzentos e trinta e quatro reais e cinqüenta
 * centavos".
 */
using System;
using System.Data.SqlClient;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public class Extenso
    {

        public static string ValorExtenso(string valor)
        {

            if (FenteDex.Framework.InfraStandard.Commons.Extensions.strings.IsNumeric(valor))
            {
                // Formatting to "1.234,50" leaves the cents as the two digits after the comma;
                // when they are not zero, the integer part is reformatted alone, so the code below
                // sees "1.234,00".
                valor = string.Format("{0:N}", Convert.ToDecimal(valor));
                string centavos = valor.Substring(valor.IndexOf(",") + 1);
                if (centavos != "00")
                {
                    valor = valor.Substring(0, valor.IndexOf(","));
                    valor = string.Format("{0:N}", Convert.ToDecimal(valor));
                }

                // Non-numeric input and values at or above this limit fall through to the
                // exception at the end.
                if (Convert.ToDecimal(valor) < 999999999999999999)
                {
                    string milhar = ValorExtenso_Milhar(valor).Trim();
                    string centena = "";

                    // A value of a million or more whose groups after the first are all zero gets
                    // " de", so 2.000.000 gives "dois milhões de reais".
                    if (Convert.ToDecimal(valor.Replace(".", "").Replace(",", ".")) >= 1000000)
                    {
                        if (Convert.ToDecimal(valor.Substring(valor.IndexOf(".")).Replace(".", "").Replace(",", ".")) == 0)
                            milhar += " de";
                    }

                    if (Convert.ToDecimal(centavos) > 0)
                    {
                        centena = ValorExtenso_Centena(Convert.ToInt64(centavos)).Trim();

                        if (centena != "")
                        {
                            centena = ((milhar != "") ? " e " : "") + centena + " centavo" + ((Convert.ToDecimal(centavos) > 1) ? "s" : "");
                        }
                    }

                    // With no integer words, as for 0,50, the result is "cinqüenta centavos de
                    // real"; otherwise "real" is used only when the value is at most 1.
                    return ((milhar != "") ? milhar + ((Convert.ToDecimal(valor) > 1) ? " reais" : " real") : "") + centena + ((milhar != "") ? "" : " de real");
                }
            }

            throw new Exception("Número inválido passado como parâmetro em ValorExtenso( )");
        }

        /// <summary>
        /// Spells 1–999 by walking the digits from the left, with casa as the digits left to read.
        /// 0 gives an empty string and 100 gives "cento", so the caller handles "cem" itself.
        /// </summary>
        private static string ValorExtenso_Centena(long valor)
        {
            string[] unidade = { "um", "dois", "tres", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "quatorze", "quinze", "dezesseis", "dezessete", "dezoito", "dezenove" };
            string[] dezena = { "vinte", "trinta", "quarenta", "cinqüenta", "sessenta", "setenta", "oitenta", "noventa" };
            string[] centena = { "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };

            string retorno = "";
            int casa = valor.ToString().Length;

            while (casa > 0)
            {
                if (casa == 3)
                {
                    retorno += centena[Convert.ToInt32(valor.ToString().Substring(0, 1)) - 1] + " ";

                    if (valor.ToString().Substring(valor.ToString().Length - 2) == "00")
                    {
                        break;
                    }
                    else
                    {
                        // Dropping the leading digit also drops zeros, so 105 continues as 5 with
                        // casa 2, and the two-digit branch spells it from unidade.
                        valor = Convert.ToInt64(valor.ToString().Substring(1));
                        if (valor > 0) retorno += "e ";
                    }
                }
                else if (casa == 2)
                {
                    if (valor > 19)
                    {
                        retorno += dezena[Convert.ToInt32(valor.ToString().Substring(0, 1)) - 2] + " ";
                        valor = Convert.ToInt64(valor.ToString().Substring(1));
                        if (valor > 0) retorno += "e ";
                    }
                    else
                    {
                        retorno += unidade[valor - 1] + " ";
                        break;
                    }

                }
                else if (casa == 1)
                {
                    if (valor != 0)
                        retorno += unidade[valor - 1] + " ";
                }

                casa -= 1;
            }

            return retorno;
        }

        /// <summary>
        /// Names the first thousand group with its scale word and recurses on the rest; casa counts
        /// the groups, so "1.234,00" gives casa 2, milhar 1 and "um mil", then recurses on
        /// "234,00".
        /// </summary>
        private static string ValorExtenso_Milhar(string valor)
        {
            if (FenteDex.Framework.InfraStandard.Commons.Extensions.strings.IsNumeric(valor))
            {
                int casa = 0;
                int milhar = 0;

                string retorno = "";
                string[] escala = { "", "mil", "milhão", "bilhão", "trilhão", "quatrilhão" };
                string[] escalaPlural = { "", "mil", "milhões", "bilhões", "trilhões", "quatrilhões" };
                valor = string.Format("{0:N}", Convert.ToDecimal(valor));
                casa = Convert.ToInt32(Math.Ceiling(valor.Substring(0, valor.IndexOf(",")).Replace(".", "").Replace(",", "").Length / 3.0));

                if (valor.IndexOf(".") > 0)
                {
                    milhar = Convert.ToInt32(valor.Substring(0, valor.IndexOf(".")));
                    valor = valor.Substring(valor.IndexOf(".") + 1);
                }
                else if (valor.IndexOf(",") > 0)
                {
                    milhar = Convert.ToInt32(valor.Substring(0, valor.IndexOf(",")));
                    valor = valor.Substring(valor.IndexOf(",") + 1);
                }

                // A remainder without separators holds only the cents digits, so it is emptied
                // rather than read as another group.
                if (valor.IndexOf(".") == -1 && valor.IndexOf(",") == -1) valor = "";
                if (milhar == 100)
                    retorno = "cem ";
                else
                    retorno += ValorExtenso_Centena(milhar);

                // The singular scale is used only when the group reads exactly "um", as in "um
                // milhão" against "dois milhões".
                if (retorno.Trim() == "um")
                    retorno += escala[casa - 1];
                else
                    retorno += escalaPlural[casa - 1];

                if (FenteDex.Framework.InfraStandard.Commons.Extensions.strings.IsNumeric(valor) && Convert.ToDecimal(valor) > 0)
                    retorno += (valor.Substring(0, 1) != "0" && casa != 2) ? "," : " e";

                return retorno.Trim() + " " + ValorExtenso_Milhar(valor);
            }
            return "";
        }
    }
}
