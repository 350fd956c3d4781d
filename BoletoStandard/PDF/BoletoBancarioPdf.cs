/*
 * Renders one slip into a single-page PDF with PdfSharp and returns its bytes. MontaBytesPDF
 * installs the font resolver, then writes text lines top to bottom from the Boleto property, which
 * must already hold its bar code and linha digitável. It finishes by drawing the bar code as
 * rectangles below the last line. Fontes answers every font request by searching fixed folders for
 * TrueType files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace FenteDex.Framework.BoletoStandard.PDF
{
    /// <summary>Draws a slip on an A4 page: payee, payer, amounts, instructions, linha digitável and the interleaved 2 of 5 bar code.</summary>
    public class BoletoBancarioPdf
    {
        public Boleto Boleto { get; set; }
        public bool ExibirDemonstrativo { get; set; }
        public bool MostrarComprovanteEntrega { get; set; }
        public bool MostrarEnderecoBeneficiario { get; set; }
        public bool OcultarInstrucoes { get; set; }

        public byte[] MontaBytesPDF(bool convertLinhaDigitavelToImage, string urlImagemLogo)
        {
            // Must run before the first XFont is created, since PdfSharp resolves fonts through
            // the global resolver.
            Fontes.Instala();
            var b = Boleto;
            var doc = new PdfDocument();
            var page = doc.AddPage();
            using (var g = XGraphics.FromPdfPage(page))
            {
                var f = new XFont("Helvetica", 9);
                var fb = new XFont("Helvetica", 11, XFontStyleEx.Bold);
                double y = 40;
                // Each call draws at the current y and moves down 14 points, so the order of calls
                // is the order on the page.
                void Linha(string texto, XFont fonte = null) { g.DrawString(texto, fonte ?? f, XBrushes.Black, 40, y); y += 14; }
                Linha($"{b.Banco.Nome} | {b.Banco.Codigo:000}-9 | {b.CodigoBarra.LinhaDigitavel}", fb);
                var ben = b.Banco.Beneficiario;
                Linha($"Beneficiário: {ben?.Nome}  CNPJ/CPF: {ben?.CPFCNPJ}  Agência/Código: {ben?.CodigoFormatado}");
                if (MostrarEnderecoBeneficiario && ben != null)
                    Linha($"{ben.Endereco.FormataLogradouro(60)} - {ben.Endereco.Bairro} - {ben.Endereco.Cidade}/{ben.Endereco.UF} - CEP {ben.Endereco.CEP}");
                Linha($"Vencimento: {b.DataVencimento:dd/MM/yyyy}   Valor: {b.ValorTitulo:N2}   Nosso número: {b.NossoNumeroFormatado}");
                Linha($"Documento: {b.NumeroDocumento}   Espécie: {b.EspecieDocumento}   Aceite: {b.Aceite}   Emissão: {b.DataEmissao:dd/MM/yyyy}   Parcela: {b.ParcelaInformativo}");
                Linha($"Pagador: {b.Pagador.Nome}  CNPJ/CPF: {b.Pagador.CPFCNPJ}");
                Linha($"{b.Pagador.Endereco.FormataLogradouro(60)} - {b.Pagador.Endereco.Bairro} - {b.Pagador.Endereco.Cidade}/{b.Pagador.Endereco.UF} - CEP {b.Pagador.Endereco.CEP}");
                if (!OcultarInstrucoes)
                {
                    if (b.ImprimirMensagemInstrucao) Linha(b.MensagemInstrucoesCaixa);
                    if (b.ImprimirValoresAuxiliares && (b.ValorMulta > 0 || b.PercentualMulta > 0))
                        Linha(b.ValorMulta > 0 ? $"Multa de R$ {b.ValorMulta:N2} após o vencimento." : $"Multa de {b.PercentualMulta:N2}% após o vencimento.");
                    if (b.ImprimirValoresAuxiliares && (b.ValorJuros > 0 || b.PercentualJuros > 0))
                        Linha(b.ValorJuros > 0 ? $"Juros de R$ {b.ValorJuros:N2} ao dia." : $"Juros de {b.PercentualJuros:N2}% ao mês.");
                }
                // The bar code starts 10 points below the next free line and is 50 points tall.
                DesenhaCodigoBarras(g, b.CodigoBarra.CodigoDeBarras, 40, y + 10, 50);
            }
            using (var ms = new MemoryStream())
            {
                doc.Save(ms, false);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Narrow/wide pattern of each digit 0-9: five elements, two of them wide.
        /// </summary>
        private static readonly string[] Padroes = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };

        /// <summary>Interleaved 2 of 5: start nnnn, pairs of digits as bar/space widths, stop wnn.</summary>
        private static void DesenhaCodigoBarras(XGraphics g, string codigo, double x, double y, double altura)
        {
            // Wide elements are three times the narrow width.
            const double fino = 0.8, grosso = 2.4;
            var elementos = new List<char> { 'n', 'n', 'n', 'n' };
            // Digits are taken in pairs, the first setting five bars and the second the five
            // spaces between them; an odd last digit is not drawn.
            for (int i = 0; i + 1 < codigo.Length; i += 2)
            {
                string barras = Padroes[codigo[i] - '0'], espacos = Padroes[codigo[i + 1] - '0'];
                for (int k = 0; k < 5; k++) { elementos.Add(barras[k]); elementos.Add(espacos[k]); }
            }
            elementos.AddRange(new[] { 'w', 'n', 'n' });
            // Elements alternate bar and space starting with a bar, so even indexes are drawn and
            // odd ones only advance x. A 44-digit code gives 4 + 220 + 3 = 227 elements.
            for (int i = 0; i < elementos.Count; i++)
            {
                var w = elementos[i] == 'w' ? grosso : fino;
                if (i % 2 == 0) g.DrawRectangle(XBrushes.Black, x, y, w, altura);
                x += w;
            }
        }

        /// <summary>Helvetica from the DejaVu or Liberation TrueType files (FONTS_DIR may name another folder).</summary>
        private class Fontes : IFontResolver
        {
            private static readonly string[] Regular = { "LiberationSans-Regular.ttf", "DejaVuSans.ttf", "arial.ttf" };
            private static readonly string[] Negrito = { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf", "arialbd.ttf" };
            private static readonly string[] Pastas =
            {
                Environment.GetEnvironmentVariable("FONTS_DIR") ?? "", "/usr/share/fonts/truetype/liberation", "/usr/share/fonts/truetype/dejavu",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts"),
            };

            public static void Instala()
            {
                // The lock on the static array stops two threads from both installing a resolver;
                // any resolver already present is kept.
                lock (Pastas)
                    if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new Fontes();
            }

            /// <summary>
            /// Every family maps to one of two face names: bold picks the -B face, and italic is
            /// only simulated.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                new FontResolverInfo(isBold ? "Helvetica-B" : "Helvetica", false, isItalic);

            public byte[] GetFont(string faceName)
            {
                // Names are tried in order, each across all folders, so a Liberation file wins
                // over DejaVu in any folder; an empty FONTS_DIR entry is skipped.
                foreach (var nome in faceName.EndsWith("-B") ? Negrito : Regular)
                    foreach (var pasta in Pastas)
                        if (pasta.Length > 0 && File.Exists(Path.Combine(pasta, nome)))
                            return File.ReadAllBytes(Path.Combine(pasta, nome));
                throw new FileNotFoundException("No TrueType file found for the font " + faceName + " (install fonts-dejavu-core).");
            }
        }
    }
}
