/*
 * Holds the three base Type 1 fonts and derives every sized font from them through the Criar
 * methods. The field, block-heading and page-number fonts are built once in the constructor, and
 * other sizes are made on demand. The paddings can be changed later, but the prebuilt fonts
 * cannot.
 */
using org.pdfclown.documents.contents.fonts;
using FenteDex.Framework.DFe.Graphics;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Fonts and paddings shared by the elements of one document. Sizes are in points, paddings in
    /// millimetres.
    /// </summary>
    public class Estilo
    {
        public Estilo(StandardType1Font fonteRegular, StandardType1Font fonteNegrito, StandardType1Font fonteItalico, float tamanhoFonteCampoCabecalho = 6f, float tamanhoFonteCampoConteudo = 8f)
        {
            FonteRegular = fonteRegular;
            FonteNegrito = fonteNegrito;
            FonteItalico = fonteItalico;
            // These are the insets the fields use around their drawable area: top and bottom
            // vertically, and the horizontal one on each side.
            PaddingSuperior = 0.25f;
            PaddingInferior = 0.15f;
            PaddingHorizontal = 0.5f;
            // The heading and content fonts follow the sizes passed in, 6 and 8 by default. Block
            // headings are 7 bold and page numbers 10 bold whatever is passed.
            FonteCampoCabecalho = CriarFonteRegular(tamanhoFonteCampoCabecalho);
            FonteCampoCabecalhoNegrito = CriarFonteNegrito(tamanhoFonteCampoCabecalho);
            FonteCampoConteudo = CriarFonteRegular(tamanhoFonteCampoConteudo);
            FonteCampoConteudoNegrito = CriarFonteNegrito(tamanhoFonteCampoConteudo);
            FonteBlocoCabecalho = CriarFonteNegrito(7f);
            FonteNumeroFolhas = CriarFonteNegrito(10f);
        }

        public StandardType1Font FonteRegular { get; }
        public StandardType1Font FonteNegrito { get; }
        public StandardType1Font FonteItalico { get; }

        public float PaddingSuperior { get; set; }
        public float PaddingInferior { get; set; }
        public float PaddingHorizontal { get; set; }

        public Fonte FonteCampoCabecalho { get; }
        public Fonte FonteCampoCabecalhoNegrito { get; }
        public Fonte FonteCampoConteudo { get; }
        public Fonte FonteCampoConteudoNegrito { get; }
        public Fonte FonteBlocoCabecalho { get; }
        public Fonte FonteNumeroFolhas { get; }

        /// <summary>
        /// Each call makes a new Fonte, so callers such as TextoSimples create one on every draw.
        /// </summary>
        public Fonte CriarFonteRegular(float tamanho) => new Fonte(FonteRegular, tamanho);
        public Fonte CriarFonteNegrito(float tamanho) => new Fonte(FonteNegrito, tamanho);
        public Fonte CriarFonteItalico(float tamanho) => new Fonte(FonteItalico, tamanho);
    }
}
