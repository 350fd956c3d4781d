/*
 * Draws text, images, rectangles and lines on one PDF page through a PDF Clown PrimitiveComposer.
 * Callers give every position and size in millimetres, and these are scaled to points by the K
 * factor just before each composer call. DrawString relies on the static QuebrarLinhas to wrap
 * text to the box width, then aligns the block of lines vertically and each line horizontally. The
 * stroking calls set the composer's line width and dash pattern themselves. Flush passes on to the
 * composer's own Flush once drawing is done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using org.pdfclown.documents.contents.composition;
using org.pdfclown.documents.contents.xObjects;

namespace FenteDex.Framework.DFe.Graphics
{
    /// <summary>
    /// Drawing surface of one page. Every coordinate is in millimetres from the top-left corner;
    /// the composer below works in points.
    /// </summary>
    public class Gfx
    {
        /// <summary>
        /// Points per millimetre, about 2.835, so a 10 mm length becomes 28.35 pt.
        /// </summary>
        private const float K = 72f / 25.4f;

        public Gfx(PrimitiveComposer composer)
        {
            // A null composer fails here at construction rather than at the first drawing call.
            PrimitiveComposer = composer ?? throw new ArgumentNullException(nameof(composer));
        }

        public PrimitiveComposer PrimitiveComposer { get; }

        /// <summary>
        /// Only scales both coordinates by K; there is no translation or axis change here.
        /// </summary>
        private static PointF Pt(float x, float y) => new PointF(x * K, y * K);

        private static RectangleF Pt(RectangleF r) => new RectangleF(r.X * K, r.Y * K, r.Width * K, r.Height * K);

        /// <summary>
        /// Writes text in the rectangle, breaking it into lines that fit the width. Lines past the
        /// rectangle's height are still written, so a caller sizes the box for its text.
        /// </summary>
        public void DrawString(string str, RectangleF rect, Fonte fonte, AlinhamentoHorizontal horizontalAlign = AlinhamentoHorizontal.Esquerda, AlinhamentoVertical verticalAlign = AlinhamentoVertical.Topo)
        {
            // Nothing is drawn for null or empty text or a null font, and the composer's current
            // font is then left as it was.
            if (string.IsNullOrEmpty(str) || fonte == null)
                return;

            var linhas = QuebrarLinhas(str, fonte, rect.Width);
            float altura = linhas.Count * fonte.AlturaLinha;
            // Worked example for centred text: a 20 mm box holding two lines of an 8 pt font
            // (2.822 mm each, 5.644 mm in all) starts at Top + (20 - 5.644) / 2 = Top + 7.178 mm.
            float y = verticalAlign == AlinhamentoVertical.Topo ? rect.Top
                : verticalAlign == AlinhamentoVertical.Base ? rect.Bottom - altura
                : rect.Top + (rect.Height - altura) / 2f;

            // The font is set once for all lines and stays the composer's current font after this
            // call returns.
            PrimitiveComposer.SetFont(fonte.FonteInterna, fonte.Tamanho);
            foreach (var linha in linhas)
            {
                float largura = fonte.MedirLarguraTexto(linha);
                // Each line is aligned on its own measured width, so with unequal lines every line
                // is centred or right-aligned on its own.
                float x = horizontalAlign == AlinhamentoHorizontal.Esquerda ? rect.Left
                    : horizontalAlign == AlinhamentoHorizontal.Direita ? rect.Right - largura
                    : rect.Left + (rect.Width - largura) / 2f;
                PrimitiveComposer.ShowText(linha, Pt(x, y));
                // Lines step down by the font size alone, because AlturaLinha has no leading; an 8
                // pt font advances 2.822 mm per line.
                y += fonte.AlturaLinha;
            }
        }

        /// <summary>
        /// Splits on line breaks and then on spaces so that each line fits the width; a single word
        /// wider than the width is cut by characters.
        /// </summary>
        public static List<string> QuebrarLinhas(string str, Fonte fonte, float largura)
        {
            var result = new List<string>();
            // Carriage returns are removed first, so both \r\n and \n break paragraphs. An empty
            // paragraph still adds one empty line, which keeps blank lines in the output.
            foreach (var paragrafo in (str ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                string atual = string.Empty;
                foreach (var palavra in paragrafo.Split(' '))
                {
                    string tentativa = atual.Length == 0 ? palavra : atual + " " + palavra;
                    // A width of zero or less turns wrapping off: every word is appended, and each
                    // paragraph becomes a single line.
                    if (largura <= 0 || fonte.MedirLarguraTexto(tentativa) <= largura)
                    {
                        atual = tentativa;
                        continue;
                    }
                    // The line built so far is closed, and the word that did not fit starts the
                    // next line.
                    if (atual.Length > 0)
                        result.Add(atual);
                    atual = palavra;
                    // A word that alone is wider than the width is cut: the longest prefix that
                    // fits goes out as a line, and the rest is tried again. Each cut takes at
                    // least one character, so the loop ends even when a single character is too
                    // wide.
                    while (atual.Length > 1 && fonte.MedirLarguraTexto(atual) > largura)
                    {
                        int n = atual.Length - 1;
                        while (n > 1 && fonte.MedirLarguraTexto(atual.Substring(0, n)) > largura) n--;
                        result.Add(atual.Substring(0, n));
                        atual = atual.Substring(n);
                    }
                }
                // What is left, possibly the tail of a cut word, becomes the paragraph's last
                // line.
                result.Add(atual);
            }
            return result;
        }

        public void ShowXObject(XObject xobj, RectangleF r)
        {
            if (xobj == null)
                return;
            // The image keeps its aspect ratio inside the rectangle and is centred in it.
            var size = xobj.Size;
            // The 0.001 floor keeps a zero-size object from dividing by zero. Worked example: a
            // 200 x 100 object in a 50 x 40 mm box gives scale min(0.25, 0.4) = 0.25. The drawn
            // image is then 50 x 25 mm, placed 7.5 mm below the box top.
            float escala = Math.Min(r.Width / Math.Max(size.Width, 0.001f), r.Height / Math.Max(size.Height, 0.001f));
            float w = size.Width * escala, h = size.Height * escala;
            var destino = new RectangleF(r.X + (r.Width - w) / 2f, r.Y + (r.Height - h) / 2f, w, h);
            // Both the corner and the size of the centred box are converted to points.
            PrimitiveComposer.ShowXObject(xobj, Pt(destino).Location, Pt(destino).Size);
        }

        public void StrokeRectangle(RectangleF rect, float larguraLinha)
        {
            // Width and dash are reset before stroking, so the rectangle is solid whatever dash an
            // earlier call left.
            PrimitiveComposer.SetLineWidth(larguraLinha * K);
            PrimitiveComposer.SetLineDash(null);
            PrimitiveComposer.DrawRectangle(Pt(rect));
            PrimitiveComposer.Stroke();
        }

        public void FillRectangle(RectangleF rect)
        {
            // No colour is set here; the fill uses the composer's current fill state.
            PrimitiveComposer.DrawRectangle(Pt(rect));
            PrimitiveComposer.Fill();
        }

        public void DrawLine(float x1, float y1, float x2, float y2, float larguraLinha, float[] tracejado = null)
        {
            PrimitiveComposer.SetLineWidth(larguraLinha * K);
            // Dash lengths are in millimetres like every other value and are converted to points;
            // null means a solid line.
            PrimitiveComposer.SetLineDash(tracejado == null ? null : Array.ConvertAll(tracejado, d => (double)(d * K)));
            PrimitiveComposer.DrawLine(Pt(x1, y1), Pt(x2, y2));
            PrimitiveComposer.Stroke();
            // The dash is cleared after stroking, so later strokes on this composer come out
            // solid.
            PrimitiveComposer.SetLineDash(null);
        }

        public void Flush() => PrimitiveComposer.Flush();
    }
}
