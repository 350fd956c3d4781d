/*
 * Computes FEBRABAN check digits and assembles the 44-digit bar code and the 47-digit linha
 * digitável from a bank's 25-digit campo livre. Monta drives the rest: it asks the slip's bank for
 * the campo livre, prefixes bank code, currency 9, due-date factor and value, and inserts the
 * general digit. It then splits the campo livre into three fields, each with a modulo-10 digit.
 */
using System;
using System.Linq;

namespace FenteDex.Framework.BoletoStandard
{
    /// <summary>The FEBRABAN bar code (44 digits) and linha digitável (47 digits) of a slip.</summary>
    public static class CodigoBarras
    {
        private static readonly DateTime DataBase = new DateTime(1997, 10, 7);

        /// <summary>Days from 07/10/1997; after 9999 (21/02/2025) the factor starts again at 1000.</summary>
        public static int FatorVencimento(DateTime vencimento)
        {
            var dias = (vencimento.Date - DataBase).Days;
            // 10000 days gives 1000, and 19000 days gives 1000 again, so the factor repeats every
            // 9000 days.
            return dias > 9999 ? (dias - 10000) % 9000 + 1000 : dias;
        }

        /// <summary>Modulo 10 with weights 2,1 from the right; products over 9 add their digits.</summary>
        public static int Mod10(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                var p = (numero[i] - '0') * peso;
                // For 7: 7 × 2 = 14 adds as 1 + 4 = 5, and (10 - 5) % 10 = 5. The outer % 10 turns
                // a sum ending in 0 into digit 0.
                soma += p / 10 + p % 10;
                peso = peso == 2 ? 1 : 2;
            }
            return (10 - soma % 10) % 10;
        }

        /// <summary>Weighted sum with weights 2..9 from the right, as modulo 11 uses it.</summary>
        public static int Soma11(string numero, int pesoMaximo = 9)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == pesoMaximo ? 2 : peso + 1;
            }
            return soma;
        }

        /// <summary>The general check digit of the bar code: 0, 10 and 11 become 1.</summary>
        public static int DigitoCodigoBarras(string codigo43)
        {
            var dv = 11 - Soma11(codigo43) % 11;
            return dv == 0 || dv == 10 || dv == 11 ? 1 : dv;
        }

        public static void Monta(Boleto boleto)
        {
            var campoLivre = boleto.Banco.FormataCampoLivre(boleto);
            if (campoLivre.Length != 25 || !campoLivre.All(char.IsDigit))
                throw new BoletoStandardException("Campo livre do código de barras inválido: " + campoLivre);
            var banco = boleto.Banco.Codigo.ToString("000");
            var fator = FatorVencimento(boleto.DataVencimento).ToString("0000");
            // The value in cents over 10 digits, so 150.75 becomes 0000015075.
            var valor = ((long)Math.Round(boleto.ValorTitulo * 100)).ToString("0000000000");
            var semDv = banco + "9" + fator + valor + campoLivre;
            var dv = DigitoCodigoBarras(semDv);
            // 3 + 1 + 4 + 10 + 25 = 43 digits; the general digit goes in at index 4, giving 44.
            var codigo = semDv.Substring(0, 4) + dv + semDv.Substring(4);

            string c1 = banco + "9" + campoLivre.Substring(0, 5), c2 = campoLivre.Substring(5, 10), c3 = campoLivre.Substring(15, 10);
            c1 += Mod10(c1); c2 += Mod10(c2); c3 += Mod10(c3);
            boleto.CodigoBarra.CampoLivre = campoLivre;
            boleto.CodigoBarra.CodigoDeBarras = codigo;
            // Fields of 10, 11 and 11 digits, the general digit and the 14 digits of factor and
            // value make 47 digits.
            boleto.CodigoBarra.LinhaDigitavel =
                $"{c1.Substring(0, 5)}.{c1.Substring(5)} {c2.Substring(0, 5)}.{c2.Substring(5)} {c3.Substring(0, 5)}.{c3.Substring(5)} {dv} {fator}{valor}";
        }
    }
}
