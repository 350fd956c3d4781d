/*
 * Declares what a bank implementation must supply for boleto slips and CNAB remittance and return
 * files, a factory that picks an implementation from the Bancos enum, and fixed-width field
 * helpers for those files. Banco.Instancia maps only BancoDoBrasil and throws for any other value.
 * Cnab writes numbers zero-padded on the left, money in cents, dates as ddMMyyyy and text in upper
 * case without accents, padded with spaces, while its readers take 1-based inclusive column
 * ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FenteDex.Framework.BoletoStandard
{
    /// <summary>What a bank knows of its slips: nosso número, campo livre and the CNAB records.</summary>
    public interface IBanco
    {
        int Codigo { get; }
        string Nome { get; }
        Beneficiario Beneficiario { get; set; }
        void FormataBeneficiario();
        void ValidaBoleto(Boleto boleto);
        void FormataNossoNumero(Boleto boleto);
        string FormataCampoLivre(Boleto boleto);
        string FormataNomeArquivoRemessa(int numeroRemessa);
        void GerarArquivoRemessa(TipoArquivo tipo, Boletos boletos, int numeroRemessa, TextWriter saida);
        List<Boleto> LerArquivoRetorno(TipoArquivo tipo, IList<string> linhas);
    }

    public static class Banco
    {
        /// <summary>Throws BoletoStandardException for a bank whose slips and files are not written here.</summary>
        public static IBanco Instancia(Bancos banco)
        {
            switch (banco)
            {
                case Bancos.BancoDoBrasil: return new BancoBrasil();
                // The bank code is shown with three digits, so code 1 appears as "001".
                default: throw new BoletoStandardException($"Banco {(int)banco:000} não implementado.");
            }
        }
    }

    /// <summary>Fixed-width CNAB field helpers (positions are 1-based and inclusive, as the layouts print them).</summary>
    internal static class Cnab
    {
        public static string Num(long valor, int tamanho) => valor.ToString(new string('0', tamanho));
        public static string Num(string valor, int tamanho)
        {
            var s = (valor ?? "").Trim();
            s = System.Text.RegularExpressions.Regex.Replace(s, "[^0-9]", "");
            // An overlong value keeps its rightmost digits: "123456" at size 4 gives "3456", while
            // "12" gives "0012".
            return s.Length > tamanho ? s.Substring(s.Length - tamanho) : s.PadLeft(tamanho, '0');
        }
        /// <summary>
        /// The amount is turned into cents, and midpoints round to even: 12.50 at size 6 gives
        /// "001250", but 0.125 gives 12 cents.
        /// </summary>
        public static string Valor(decimal valor, int tamanho) => Num((long)Math.Round(valor * 100), tamanho);
        /// <summary>
        /// A default DateTime is written as eight zeros, which LerData reads back as default.
        /// </summary>
        public static string Data(DateTime data) => data == default ? "00000000" : data.ToString("ddMMyyyy");
        public static string Alfa(string valor, int tamanho)
        {
            var s = SemAcento(valor ?? "").ToUpperInvariant();
            // Overlong text is cut on the right, unlike Num, which keeps the right end.
            return s.Length > tamanho ? s.Substring(0, tamanho) : s.PadRight(tamanho, ' ');
        }
        public static string Brancos(int tamanho) => new string(' ', tamanho);
        /// <summary>
        /// A line shorter than the end column yields an empty string instead of throwing, so
        /// LerValor then returns 0.
        /// </summary>
        public static string Campo(string linha, int de, int ate) => linha.Length >= ate ? linha.Substring(de - 1, ate - de + 1) : "";
        public static decimal LerValor(string linha, int de, int ate)
        {
            var s = Campo(linha, de, ate).Trim();
            // "000000012345" gives 123.45. Any non-digit text in the field makes long.Parse throw.
            return s.Length == 0 ? 0 : long.Parse(s) / 100m;
        }
        public static DateTime LerData(string linha, int de, int ate)
        {
            var s = Campo(linha, de, ate);
            return DateTime.TryParseExact(s, "ddMMyyyy", null, System.Globalization.DateTimeStyles.None, out var d) ? d : default;
        }
        private static string SemAcento(string texto)
        {
            // FormD splits accented letters into a base letter plus a combining mark, and the loop
            // drops the marks, so Alfa turns "São" into "SAO".
            var normal = texto.Normalize(System.Text.NormalizationForm.FormD);
            var sb = new System.Text.StringBuilder();
            foreach (var c in normal)
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            return sb.ToString();
        }
    }
}
